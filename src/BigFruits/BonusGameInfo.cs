using System.Xml.Linq;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// One bonusGames/bg entry of game.xml; machines name it in their bonusGame attribute.
	/// </summary>
	public class BonusGameInfo
	{
		public string name;

		public BonusGameInfo(XElement el)
		{
			name = el.StringAttribute("name", string.Empty);
		}
	}
}
