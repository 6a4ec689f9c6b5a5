using System.Globalization;
using System.Xml.Linq;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// Bonus game and diamond odds (0..1). game.xml gives the defaults, optionally per number of
	/// slots; a machine file's own values win. All are stored in percent.
	/// </summary>
	public class Probabilities : ProbabilityReader
	{
		public float bonusGameWanted;
		public float diamonds;

		private XElement gameProb;

		public void LoadGame(XElement gameEl)
		{
			gameProb = gameEl.Element("probabilites");
			if (gameProb == null)
			{
				return;
			}
			bonusGameWanted = LoadValue(gameProb, "bonusGame", 0f, 0.01f);
			diamonds = LoadValue(gameProb, "diamonds", 0f, 0.01f);
		}

		public void LoadMachine(XElement root, int numberOfSlots)
		{
			// Start from the game's values so one machine's odds never leak into the next.
			if (gameProb != null)
			{
				bonusGameWanted = LoadValue(gameProb, "bonusGame", 0f, 0.01f);
				diamonds = LoadValue(gameProb, "diamonds", 0f, 0.01f);

				foreach (XElement slotsEl in gameProb.Elements("slots"))
				{
					if (slotsEl.IntAttribute("num", 0) == numberOfSlots)
					{
						bonusGameWanted = LoadValue(slotsEl, "bonusGame", bonusGameWanted * 100f, 0.01f);
						diamonds = LoadValue(slotsEl, "diamonds", diamonds * 100f, 0.01f);
					}
				}
			}

			XElement prob = root.Element("probabilites");
			if (prob != null)
			{
				bonusGameWanted = LoadValue(prob, "bonusGame", bonusGameWanted * 100f, 0.01f);
				diamonds = LoadValue(prob, "diamonds", diamonds * 100f, 0.01f);
			}
		}

		/// <summary>
		/// The odds as the info window shows them: 0.05 reads "5%", 0.005 reads "0.5%".
		/// </summary>
		public string GetProbabilityInPercents(float p)
		{
			return (p * 100f).ToString("0.#", CultureInfo.InvariantCulture) + "%";
		}
	}
}
