using System;
using System.Collections.Generic;
using System.Xml.Linq;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// A machine file: its slots, its normal symbols (in file order, the weak ones first) and its
	/// special symbols, and the features the info window lists.
	/// </summary>
	public class MachineConfig
	{
		public int MachineNumber { get; set; }
		public int NumberOfSlots { get; private set; }

		private List<MachineItem> normalItems = new List<MachineItem>();
		public List<MachineItem> NormalItems { get { return normalItems; } }
		public Dictionary<Symbols, MachineItem> specialItems = new Dictionary<Symbols, MachineItem>();

		public bool HasBigWin2x { get; private set; }
		public bool HasSuperWild { get; private set; }
		public bool HasMystery { get { return specialItems.ContainsKey(Symbols.mystery); } }
		public bool HasSpecialScatter { get { return specialItems.ContainsKey(Symbols.specGame); } }

		public void Load(XElement root)
		{
			NumberOfSlots = root.IntAttribute("slots", 5);
			HasBigWin2x = root.IntAttribute("bigWin2x", 0) != 0;

			XElement normalEl = root.Element("normal");
			if (normalEl != null)
			{
				foreach (XElement symEl in normalEl.Elements("sym"))
				{
					normalItems.Add(new MachineItem(symEl.StringAttribute("sprite", string.Empty), 0f));
				}
			}
			// Equal odds until the game logic picks the weak symbols.
			SetWeakSymbolsProbs(1f, 0);

			XElement specialEl = root.Element("special");
			if (specialEl != null)
			{
				foreach (XElement symEl in specialEl.Elements("sym"))
				{
					// An unknown type throws; LoadMachineConfig logs it.
					Symbols type = (Symbols)Enum.Parse(typeof(Symbols), symEl.StringAttribute("type", string.Empty));
					specialItems[type] = new MachineItem(symEl.StringAttribute("sprite", string.Empty),
														symEl.FloatAttribute("prob", 0f) * 0.01f);
					if (type == Symbols.wild)
					{
						HasSuperWild = symEl.IntAttribute("super", 0) != 0;
					}
				}
			}
		}

		/// <summary>
		/// The first weakSymbolsNumber normal symbols are each weakCoefficient times as likely as
		/// each other one, and the odds sum to one: 6 symbols, 3 weak, coefficient 3 give 0.25
		/// for each weak one and 1/12 for the others.
		/// </summary>
		public void SetWeakSymbolsProbs(float weakCoefficient, int weakSymbolsNumber)
		{
			int count = normalItems.Count;
			if (count == 0)
			{
				return;
			}
			int weak = Math.Max(0, Math.Min(weakSymbolsNumber, count));
			float total = weak * weakCoefficient + (count - weak);
			if (total <= 0f)
			{
				// A coefficient of zero with every symbol weak: fall back to equal odds.
				weak = 0;
				total = count;
			}
			float otherProb = 1f / total;
			for (int i = 0; i < count; ++i)
			{
				normalItems[i].probability = i < weak ? otherProb * weakCoefficient : otherProb;
			}
		}
	}
}
