using System.Xml.Linq;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// One levels/lvl entry of game.xml. A bonus left out is a tenth of the experience size, as
	/// for levels without an entry.
	/// </summary>
	public class LevelInfo
	{
		public int experienceSize;
		private int newLevelBonus;
		private int timeBonus;

		public LevelInfo(XElement el)
		{
			experienceSize = el.IntAttribute("exp", 0);
			newLevelBonus = el.IntAttribute("newLevelBonus", (int)(experienceSize * 0.1f));
			timeBonus = el.IntAttribute("timeBonus", (int)(experienceSize * 0.1f));
		}

		public int GetNewLevelBonus()
		{
			return newLevelBonus;
		}

		public int GetTimeBonus()
		{
			return timeBonus;
		}
	}
}
