using System.Collections.Generic;
using System.Xml.Linq;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// The store's products from game.xml: product id to the coins it gives.
	/// </summary>
	public class Store
	{
		public Dictionary<string, int> products = new Dictionary<string, int>();

		public void Load(XElement gameEl)
		{
			XElement storeEl = gameEl.Element("store");
			if (storeEl == null)
			{
				return;
			}
			foreach (XElement productEl in storeEl.Elements("product"))
			{
				products[productEl.StringAttribute("id", string.Empty)] = productEl.IntAttribute("amount", 0);
			}
		}
	}
}
