using System.Collections.Generic;
using System.Xml.Linq;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// The machine's near-miss settings from its appearance element: how often a losing spin
	/// shows a near miss, and which normal symbols (by sprite name) it teases with.
	/// </summary>
	public class NearMiss
	{
		public float probability;
		public List<MachineItem> items = new List<MachineItem>();

		public NearMiss(List<MachineItem> normalItems, XElement appearanceEl)
		{
			probability = appearanceEl.FloatAttribute("nearMiss", 0f) * 0.01f;

			string[] names = appearanceEl.StringAttribute("symbols", string.Empty).Split(',');
			foreach (string n in names)
			{
				string spriteName = n.Trim();
				foreach (MachineItem item in normalItems)
				{
					if (item.spriteName == spriteName)
					{
						items.Add(item);
					}
				}
			}
		}
	}
}
