/*
 * Holds the game's shared state as a singleton: game-wide settings from the "game" XML resource,
 * per-machine settings from a "machine" resource, and the player's level, credits, bet and
 * experience in PlayerPrefs. Init runs LoadGame once, and LoadGame loads the config before the
 * stats, so StartCredits and defaultBet are set before saved stats fall back to them.
 * LoadMachineConfig needs that config first because it reads machinesInfo and gameLogic. Bets step
 * through a ladder built from the config.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using WelsarioEngine;
using GaldaLin.Analytics;
using GaldaLin.Analytics.Implementation;
using UnityEngine;

namespace BigFruits
{
	public class GameManager : MonoSingleton<GameManager>
	{
		#region Constants
		public const float TEXTURE_WIDTH = 1268.0f;
		public const float TEXTURE_WIDTH_HALF = 634.0f;
		public const float TEXTURE_HEIGHT = 768.0f;
		public const float TEXTURE_HEIGHT_HALF = 384.0f;
		public const int SCATTER_BONUS_GAME = -66;
		public const int WIN_MYSTERY_SYMBOL = -666;
		public const int WIN_5_OF_A_KIND = -777;
		#endregion
		#region Fields
		private bool inited;

		//static fields
		public static float? homeMachinesPosition = null;
		public static int machineToLoad = 1;

		public Dictionary<string, BonusGameInfo> bonusGames = new Dictionary<string, BonusGameInfo>();
		
		public int WinMultiplier = 1;
		/// <summary>
		/// Extra factor on the spin chance in WinActionWanted; the other action types ignore it.
		/// </summary>
		public float ProbMultiplier = 1f;
		public int lastBonusGameScatterNum;
		public int lastSpinBet;
		public bool QuickSpin { get; private set; }
		public int MinimalBet { get; private set; }
		public int SpinCoefficient { get; private set; }
		public int DiamondCoefficient { get; private set; }
		/// <summary>
		/// Recomputed on each read, e.g. a bet of 3 with a coefficient of 10 gives 30.
		/// </summary>
		public int DiamondValue { get { return ActualBet * DiamondCoefficient; } }
		/// <summary>
		/// Keyed by reel count 3 to 5 from the bigWin slotsN attributes; GetBigWinCoefficient
		/// returns 2 for counts not listed.
		/// </summary>
		private Dictionary<int, int> bigWinCoeffiecients = new Dictionary<int, int>();
        /// <summary>
        /// Pairs of (unlock level, bet) in config order; ActualMaxBet's scan stops at the first
        /// larger level, so it relies on levels rising through the list.
        /// </summary>
        private List<KeyValuePair<int, int>> levelBets = new List<KeyValuePair<int, int>>();
        public ILookup<int, int> BetsByLevel;
		/// <summary>
		/// Maps each bet to its unlock level and also holds the generated advanced bets, while
		/// betsHelpList holds only configured bets; index lookups pair a betsHelpList position with
		/// bets.ElementAt at the same position.
		/// </summary>
		private Dictionary<int, int> bets = new Dictionary<int, int>();
		private List<int> betsHelpList = new List<int>();
		private int lastMaxBet = 50;

		public int GetLevelByBet(int bet)
		{
			if (bets.ContainsKey(bet))
			{
				return bets[bet];
			}

			return 0;
		}

        public int ActualMaxBet
        {
            get
            {
                // Finds the highest bet level reached, e.g. with levels 1, 5, 10 and ActualLevel 7
                // this ends at 5, then takes the last bet listed for that level.
                var lvlNum = 0;
                foreach(var bet in levelBets)
                {
                    if (ActualLevel >= bet.Key)
                    {
                        lvlNum = bet.Key;
                    }
                    else
                    {
                        break;
                    }
                }


                var betsAvalible = BetsByLevel[lvlNum].ToList();
                lastMaxBet = betsAvalible[betsAvalible.Count - 1];
                
                // Once a machine is loaded, its maxBet caps the result and MinimalBet keeps it
                // from falling below the first bet.
                if (machine != null)
                {
					MachineInfo maxMI = GetMachineInfo(machine.MachineNumber);
					if (maxMI != null)
					{
						lastMaxBet = Mathf.Clamp(lastMaxBet, MinimalBet, maxMI.maxBet);
					}
                }
                
                return lastMaxBet;
            }
        }

		/// <summary>
		/// Extends the ladder past the configured bets: multiplier counts 5-level steps from the
		/// last configured bet's level, e.g. target level 30 against a last bet of 100 at level 20
		/// gives (30 - 20) / 5 = 2 and a bet of 200; at or below that level it yields 0 or less,
		/// which SetBetToNext's clamp lifts.
		/// </summary>
		private int GetNext()
		{
			int nextLevel = Utils.RoundToNumber(ActualLevel, 5) + 5;
			int lastBetValue = betsHelpList.Last();
			int lastBetLevel = bets[lastBetValue];
			int multiplier = (nextLevel - lastBetLevel) / 5;
			int newValue = multiplier * lastBetValue;

			return newValue;
		}

		public int NextBet
		{
			get
			{
				// A bet missing from betsHelpList gives index -1, so the step lands on the first
				// bet; indexes past the configured bets reach the generated ones in bets, and past
				// all of them GetNext is used.
				int myindex = betsHelpList.IndexOf(ActualBet);
				int nextindex = myindex + 1;

				return nextindex > bets.Count - 1 ? GetNext() : bets.ElementAt(nextindex).Key;
			}
		}

		/// <summary>
		/// The result is clamped by SetBetToPrev, so any value returned here stays within the
		/// allowed range. From the first bet, or a bet not in the list, the step lands on the
		/// first bet.
		/// </summary>
		public int PrevBet
		{
			get
			{
				int myindex = betsHelpList.IndexOf(ActualBet);
				int previndex = myindex - 1;

				return previndex < 0 ? bets.ElementAt(0).Key : bets.ElementAt(previndex).Key;
			}
		}

		/// <summary>
		/// Returns the bets key at the bet's position in betsHelpList, or the bet unchanged when it
		/// is not configured.
		/// </summary>
		private int CheckBet(int bet)
		{
			int bIndex = betsHelpList.IndexOf(bet);

			if (bIndex != -1)
			{
				return bets.ElementAt(bIndex).Key;
			}

			return bet;
		}

		/// <summary>
		/// Uses the first-time interval until the hasLevelBonusFirstTime pref is set, then the
		/// regular one.
		/// </summary>
		public int LevelSelectBonusTime
		{
			get
			{
				bool hasFirstTime = Utils.GetBoolPref("hasLevelBonusFirstTime", false);
				return hasFirstTime ? LevelSelectBonusTimeNext : LevelSelectBonusTimeFirst;
			}
		}
		public int LevelSelectBonusTimeFirst { get; private set; }
		public int LevelSelectBonusTimeNext { get; private set; }
		public DateTime LastLevelSelectBonusTime
		{
			get { return Utils.LoadDateTime("lastLevelSelectBonusTime"); }
			set
			{
				Utils.SaveDateTime("lastLevelSelectBonusTime", value);
			}
		}
		public int JackpotUnlockLevel { get; private set; }
		public int QuestUnlockLevel { get; private set; }
		public float MegaWinTime { get; private set; }
		public float MegaWinProbMultiplier { get; private set; }
		public int MaxLevel { get; private set; }
		public bool IsLastLevel() { return ActualLevel == MaxLevel; }

		private Dictionary<int, int> machineLevels = new Dictionary<int, int>();
		/// <summary>
		/// machineLevels maps an unlock level to the machine it opens, so this is true only on that
		/// exact level; machineNumber is -1 otherwise.
		/// </summary>
		public bool IsLevelOpeningNewMachine(out int machineNumber)
		{
			bool res = machineLevels.ContainsKey(ActualLevel);
			machineNumber = res ? machineLevels[ActualLevel] : -1;

			return res;
		}

		public Dictionary<int, MachineInfo> machinesInfo = new Dictionary<int, MachineInfo>();
		public string GetMachineName(int num)
		{
			MachineInfo mi = null;
			if (machinesInfo.TryGetValue(num, out mi))
			{
				return mi.name;
			}

			return string.Empty;
		}

		private MachineInfo mi = null;
		/// <summary>
		/// Looked up once and cached in mi; LoadMachineConfig clears mi before replacing machine so
		/// the cache follows the current machine. Requires machine to be set.
		/// </summary>
		public MachineInfo machineInfo
		{
			get 
			{
				if (mi == null)
				{
					mi = GetMachineInfo(machine.MachineNumber);
				}
				return mi;
			}
		}

		public WindowType ActualBonusGame
		{
			get
			{
				return machinesInfo[machine.MachineNumber].windowType;
			}
		}
		public string ActualBonusGameName
		{
			get
			{
				return machinesInfo[machine.MachineNumber].bonusGame;
			}
		}

		public MachineInfo GetMachineInfo(int machNumber)
		{
			MachineInfo mi = null;
			machinesInfo.TryGetValue(machNumber, out mi);

			return mi;
		}

		/// <summary>
		/// Walks machinesInfo in machine-number order, as sorted in LoadGameConfig, keeping the
		/// last machine whose unlockLevel is reached and stopping at the first locked one; -1 when
		/// even the first is locked.
		/// </summary>
		public int GetMachineByLevel(int lvl)
		{
			int num = -1;
			foreach(KeyValuePair<int, MachineInfo> mp in machinesInfo)
			{
				if (mp.Value.unlockLevel <= lvl)
				{
					num = mp.Key;
				}
				else
				{
					break;
				}
			}

			return num;
		}

		public int ActualWin { get; set; }
		public int ActualCredits { get; private set; }
		private int StartCredits { get; set; }
		public int ActualLevel { get; private set; }
		public int ActualBet { get; private set; }
		public int ActualExperience { get; private set; }

		private int defaultBet = 3;

		#region Levels
		public int ActualLevelExperienceSize
		{
			get
			{
				return GetLevelExperienceSize(ActualLevel);
			}
		}
		private Dictionary<int, LevelInfo> levelsInfo = new Dictionary<int, LevelInfo>();
		/// <summary>
		/// Without a configured entry the size is 140 * ((lvl + 1)^2 - 1) / 2 in integer maths,
		/// rounded to 10: level 1 gives 140 * 3 / 2 = 210 and level 2 gives 560.
		/// </summary>
		public int GetLevelExperienceSize(int lvl)
		{
			if (levelsInfo.ContainsKey(lvl))
			{
				return levelsInfo[lvl].experienceSize;
			}

			int realLvl = lvl + 1;
			return Utils.RoundToNumber(140 * (realLvl * realLvl - 1) / 2, 10);
		}

		/// <summary>
		/// Falls back to a tenth of the level's experience size, truncated, e.g. 56 for level 2;
		/// GetTimeBonus uses the same fallback.
		/// </summary>
		public int GetNewLevelBonus(int lvl)
		{
			if (levelsInfo.ContainsKey(lvl))
			{
				return levelsInfo[lvl].GetNewLevelBonus();
			}

			return (int)(GetLevelExperienceSize(lvl) * 0.1f);
		}

		public int GetTimeBonus(int lvl)
		{
			if (levelsInfo.ContainsKey(lvl))
			{
				return levelsInfo[lvl].GetTimeBonus();
			}

			return (int)(GetLevelExperienceSize(lvl) * 0.1f);
		}
		#endregion

		#region DailyBonus
		public int DailyBonusStartLevel 
		{
			get
			{
				return PlayerPrefs.GetInt("dailyBonusStartLevel", 1);
			}
			set
			{
				PlayerPrefs.SetInt("dailyBonusStartLevel", value);
			}
		}
		public int DailyBonusLastVisitDay
		{
			get
			{
				return PlayerPrefs.GetInt("dailyBonusLastVisitDay", 0);
			}
			set
			{
				PlayerPrefs.SetInt("dailyBonusLastVisitDay", value);
			}
		}
		/// <summary>
		/// TimeSpan.Days counts whole days and drops the rest, so 1 day 23 hours since the start
		/// date gives 1; a start date in the future gives 0 or less.
		/// </summary>
		public int DailyBonusActDay
		{
			get
			{
				var diff = DateTime.Now.Subtract(DailyBonusStartDate);
				return diff.Days;
			}
		}
		public DateTime DailyBonusStartDate 
		{
			get
			{
				return Utils.LoadDateTime("dailyBonusStartDate");
			}
			set
			{
				Utils.SaveDateTime("dailyBonusStartDate", value);
			}
		}

		/// <summary>
		/// Days 1 to 5 read dailyBonuses[0] to [4]; other days, including 0, pay nothing.
		/// </summary>
		public int GetDailyBonus(int lvl, int day)
		{
			if (day < 1 || day > 5)
				return 0;

			// Scales the experience size of the given level, e.g. a size of 560 with a factor of 0.5
			// gives 280 before rounding.
			int val = (int)(GetLevelExperienceSize(lvl) * dailyBonuses[day - 1]);
			return Utils.RoundToNumber(val, 10);
		}
		/// <summary>
		/// Days 3 to 5 read dailyBonusesDiamonds[0] to [2]; unlike the credit bonus, this scales
		/// the current level's experience size rather than a passed level.
		/// </summary>
		public int GetDailyBonusDiamonds(int day)
		{
			if (day < 3 || day > 5)
				return 0;

			int val = (int)(ActualLevelExperienceSize * dailyBonusesDiamonds[day - 3]);
			return Utils.RoundToNumber(val, 10);
		}

		private float[] dailyBonuses = new float[5];
		private float[] dailyBonusesDiamonds = new float[3];
		#endregion

		public float GetDiamondsProbability()
		{
			return probabilities.diamonds;
		}

		public int ForcedWins
		{
			get
			{
				return PlayerPrefs.GetInt("forcedWins", 0);
			}
			set
			{
				PlayerPrefs.SetInt("forcedWins", value);
			}
		}
		#endregion
		#region Containers
		public Probabilities probabilities = new Probabilities();
		public Store store = new Store();
		public GlobalStats globalStats;
		public GameLogic gameLogic = null;
		public NearMiss nearMiss = null;
		public PayLines payLines = new PayLines();
		public UrlsInfo urls = null;
		public MachineConfig machine = null;
		#endregion

		/// <summary>
		/// Only the first call loads; LoadGameConfig adds to dictionaries without clearing them, so
		/// loading twice would hit duplicate keys.
		/// </summary>
		public void Init()
		{
			if (inited)
			{
				return;
			}
			inited = true;
			LoadGame();
		}

		/// <summary>
		/// Applied first so settings the config leaves out keep these values.
		/// </summary>
		private void SetDefaults()
		{
			MaxLevel = 999;
			DiamondCoefficient = 1;
			SpinCoefficient = 1;
		}

		private ulong GetNextLevelBoundary(int level)
		{
			return (ulong)(level * level * 100) * 2u;
		}

		public void LoadMachineConfig(int machineNumber)
		{
			// Clearing mi makes machineInfo look up the new machine number below.
			mi = null;

			machine = new MachineConfig();
			machine.MachineNumber = machineNumber;

			try
			{
				string machineConfig = "machine" + machineInfo.assetNum;
				TextAsset machineTextAsset = Resources.Load<TextAsset>(machineConfig);
				XDocument doc = XDocument.Parse(machineTextAsset.text);
				XElement root = doc.Root;
				if (root != null)
				{
					// Must come first: probabilities reads machine.NumberOfSlots and NearMiss
					// reads machine.NormalItems.
					machine.Load(root);

					XElement payLinesXEl = root.Element("payLines");
					if (payLinesXEl != null)
					{
						payLines.Load(payLinesXEl);
					}

					gameLogic.LoadMachine(root);
					probabilities.LoadMachine(root, machine.NumberOfSlots);
					XElement appearXEl = root.Element("appearance");
					if (appearXEl != null)
					{
						nearMiss = new NearMiss(machine.NormalItems, appearXEl);
					}
				}
				CheckActualBet();
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing resource, is logged rather than thrown; steps
				// that already ran stay applied and CheckActualBet is skipped.
				Debug.LogError("MachineConfig LoadConfig error: \n" + ex);
			}

		}

		public void LoadGameConfig()
		{
			try
			{
				TextAsset gameTextAsset = Resources.Load<TextAsset>("game");
				var doc = XDocument.Parse(gameTextAsset.text);
				var gameEl = doc.Element("game");
				if (gameEl != null)
				{
					urls = new UrlsInfo();
					urls.Load(gameEl);

					// gameLogic exists only from here on; LoadMachineConfig, WinActionWanted and
					// OnDestroy call into it.
					gameLogic = new GameLogic(this);
					gameLogic.LoadGame(gameEl);

					probabilities.LoadGame(gameEl);
					store.Load(gameEl);

					LevelSelectBonusTimeFirst = gameEl.IntAttribute("levelSelectBonusTimeFirst", 4);
					LevelSelectBonusTimeNext = gameEl.IntAttribute("levelSelectBonusTime", 180);
					JackpotUnlockLevel = gameEl.IntAttribute("jackpotUnlockLevel", 20);
					QuestUnlockLevel = gameEl.IntAttribute("questUnlockLevel", 30);
					MegaWinTime = gameEl.IntAttribute("megaWinTime", 20);
					MegaWinProbMultiplier = gameEl.FloatAttribute("megaWinProbMultiplier", 2.0f);
					MaxLevel = gameEl.IntAttribute("maxLevel", 999);

					defaultBet = gameEl.IntAttribute("defaultBet", 3);

					//credits info
					XElement creditsInfoEl = gameEl.Element("credits");
					if (creditsInfoEl != null)
					{
						StartCredits = creditsInfoEl.IntAttribute("startAmount", 500);
					}

					XElement betCoefficientsEl = gameEl.Element("betCoefficients");
					if (betCoefficientsEl != null)
					{
						DiamondCoefficient = betCoefficientsEl.IntAttribute("diamond", 10);
						SpinCoefficient = betCoefficientsEl.IntAttribute("spin", 2);
					}

					XElement bonusGamesEl = gameEl.Element("bonusGames");
					if (bonusGamesEl != null)
					{
						var bonuses = bonusGamesEl.Elements("bg");
						foreach (var b in bonuses)
						{
							string bonusName = b.StringAttribute("name", string.Empty);
							BonusGameInfo bi = null;

							// Only the bonus named royal gets the BonusGameRoyalInfo subtype; a
							// repeated name makes Add throw.
							if (bonusName == "royal")
							{
								bi = new BonusGameRoyalInfo(b);
							}
							else
							{
								bi = new BonusGameInfo(b);
							}
							bonusGames.Add(bi.name, bi);
						}
					}

					XElement bigWinEl = gameEl.Element("bigWin");
					if (bigWinEl != null)
					{
						for (int i = 3; i <= 5; ++i)
						{
							XAttribute xa = bigWinEl.Attribute("slots" + i);
							if (xa != null)
							{
								bigWinCoeffiecients.Add(i, (int)xa);
							}
						}
					}

					XElement machinesEl = gameEl.Element("machines");
					if (machinesEl != null)
					{
						var allmachinesE = machinesEl.Elements("mch");
						
						List<KeyValuePair<int, MachineInfo>> list = new List<KeyValuePair<int, MachineInfo>>();
						
						foreach (var machEl in allmachinesE)
						{
							int mn = machEl.IntAttribute("num", 0);
							var mi = new MachineInfo(mn, machEl);
							list.Add(new KeyValuePair<int, MachineInfo>(mn, mi));
							// Two machines sharing an unlock level make this Add throw, and the
							// catch logs it and skips the remaining sections.
							machineLevels.Add(mi.unlockLevel, mn);
						}

						list.Sort(delegate(KeyValuePair<int, MachineInfo> firstPair, KeyValuePair<int, MachineInfo> nextPair)
							{
								return firstPair.Key.CompareTo(nextPair.Key);
							}
						);
						machinesInfo = list.ToDictionary(x => x.Key, x => x.Value);
					}

					XElement levelsEl = gameEl.Element("levels");
					if (levelsEl != null)
					{

						// Index i holds day i + 1, so day1Bonus to day5Bonus fill dailyBonuses and
						// only days 3 to 5 also read a diamonds factor.
						for(int i = 0 ; i < 5 ; ++i)
						{
							dailyBonuses[i] = levelsEl.FloatAttribute("day" + (i + 1) + "Bonus", 0);
							if (i >= 2)
							{
								dailyBonusesDiamonds[i - 2] = levelsEl.FloatAttribute("day" + (i + 1) + "Diamonds", 0);
							}
						}

						var levelsXEl = levelsEl.Elements("lvl");
						foreach (var le in levelsXEl)
						{
							int levelNum = le.IntAttribute("num", 0);
							LevelInfo li = new LevelInfo(le);
							levelsInfo.Add(levelNum, li);
						}
					}

					XElement betsXEl = gameEl.Element("bets");
					if (betsXEl != null)
					{

						var btLvlsEls = betsXEl.Elements("btLvl");
						int maxbet = 0;
						int maxLvl = 0;
						foreach (var el in btLvlsEls)
						{
							int lvl = el.IntAttribute("lvl", 0);

							var betsE = el.Elements("bet");
							foreach (var b in betsE)
							{
								int betV = b.IntAttribute("value", 0);
                                levelBets.Add(new KeyValuePair<int, int>(lvl, betV));
								bets.Add(betV, lvl);
								betsHelpList.Add(betV);
								// After the loop these hold the last bet and its level in document
								// order, not necessarily the largest.
								maxbet = betV;
								maxLvl = lvl;
							}
						}
						BetsByLevel = levelBets.ToLookup(x => x.Key, x => x.Value);

						// The first configured bet becomes the floor for every bet clamp.
						MinimalBet = bets.ElementAt(0).Key;

						#region Advanced Bet
						// Adds one bet every 10 levels up to MaxLevel, each a further multiple of
						// twice maxbet: with maxLvl 45, maxbet 500 and MaxLevel 999, startBet is
						// 50, count is (999 - 50) / 10 = 94, giving 1000 at level 50, 2000 at 60,
						// and so on. They go only into bets, so ActualMaxBet never returns them.
						int perStep = 10;
						int startBet = Utils.RoundToNumber(maxLvl + 5, perStep);
						int count = (MaxLevel - startBet) / perStep;

						for (int i = 0; i < count; i++)
						{
							bets.Add((i + 1) * 2 * maxbet, startBet + i * perStep);
						}
						#endregion
					}
				}
			}
			catch (Exception ex)
			{
				Debug.LogError("MachineConfig LoadGameConfig error: \n" + ex);
			}
		}

		/// <summary>
		/// Must follow LoadGameConfig so StartCredits and defaultBet are configured; StartCredits
		/// stays 0 when the config has no credits element. globalStats is created only here, so
		/// SaveStats needs this to run first.
		/// </summary>
		public void LoadStats()
		{
			ActualLevel = PlayerPrefs.GetInt("ActualLevel", 1);
			ActualCredits = PlayerPrefs.GetInt("ActualCredits", StartCredits);
			ActualBet = PlayerPrefs.GetInt("ActualBet", defaultBet);
			ActualExperience = PlayerPrefs.GetInt("ActualExperience", 0);

			globalStats = new GlobalStats();
			globalStats.LoadStats();
		}

		public void SaveStats(bool saveToDisk = true)
		{
			PlayerPrefs.SetInt("ActualLevel", ActualLevel);
			PlayerPrefs.SetInt("ActualCredits", ActualCredits);
			PlayerPrefs.SetInt("ActualBet", ActualBet);
			PlayerPrefs.SetInt("ActualExperience", ActualExperience);

			globalStats.SaveStats(false);

			if (saveToDisk)
			{
				PlayerPrefs.Save();
			}
		}

		public void LoadGame()
		{
			SetDefaults();
			LoadSettings();
			LoadGameConfig();

			LoadStats();

			AfterLoadGame();
		}

		public void LoadSettings()
		{
			QuickSpin = Utils.GetBoolPref("settings_quickspin", false);
		}

		public void AfterLoadGame()
		{
			
		}

		public void AddExperience(int exp)
		{
			ActualExperience += exp;
		}

		/// <summary>
		/// Moves up at most one level per call and carries the excess, e.g. at level 1 (size 210)
		/// with 250 experience this leaves 40 at level 2; at MaxLevel the clamp keeps the level but
		/// experience is still reduced.
		/// </summary>
		public bool CheckActualLevel()
		{
			if (ActualExperience >= ActualLevelExperienceSize)
			{
				ActualExperience -= ActualLevelExperienceSize;
				ActualLevel++;

				ActualLevel = Mathf.Clamp(ActualLevel, 1, MaxLevel);
				SaveStats();
				return true;
			}
			return false;
		}

		public int IncActualCredits(int amount)
		{
			// Negative amounts spend credits, but the balance never goes below 0.
			ActualCredits += amount;
			if (ActualCredits < 0)
			{
				ActualCredits = 0;
			}
			return ActualCredits;
		}

		public void SetBetToNext()
		{
			// NextBet can run past the allowed range through GetNext or generated bets, so the
			// clamp caps it at ActualMaxBet.
			ActualBet = Mathf.Clamp(NextBet, MinimalBet, ActualMaxBet);
		}

		public void SetBetToPrev()
		{
			ActualBet = Mathf.Clamp(PrevBet, MinimalBet, ActualMaxBet);
		}

		public void CheckActualBet()
		{
			MachineInfo mi = GetMachineInfo(machine.MachineNumber);
			if (mi != null)
			{
				ActualBet = Mathf.Clamp(ActualBet, MinimalBet, mi.maxBet);
			}
		}

		public int GetBigWinCoefficient()
		{
			if (bigWinCoeffiecients.ContainsKey(machine.NumberOfSlots))
			{
				return bigWinCoeffiecients[machine.NumberOfSlots];
			}

			return 2;
		}

		public void UnloadAssets()
		{
			StartCoroutine(UnloadUnusedAssets());
		}

		private IEnumerator UnloadUnusedAssets()
		{
			yield return new WaitForSeconds(2.0f);
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Random.value is compared against the chance scaled by gameLogic's factor for the action
		/// type; force always succeeds and any other value returns false.
		/// </summary>
		public bool WinActionWanted(WinAction actionType, float prob)
		{
			bool res = false;
			switch (actionType)
			{
				case WinAction.global: res = UnityEngine.Random.value <= prob * gameLogic.globalWin; break;
				case WinAction.spin: res = UnityEngine.Random.value <= ProbMultiplier * prob * gameLogic.globalWinSpin; break;
				case WinAction.special: res = UnityEngine.Random.value <= prob * gameLogic.globalWinSpecial; break;
				case WinAction.force: res = true; break;
			}
			return res;
		}

		public bool ActionWanted(float prob)
		{
			return UnityEngine.Random.value <= prob;
		}

		public void SetWeakSymbolsProbs()
		{
			machine.SetWeakSymbolsProbs(gameLogic.weakCoefficient, gameLogic.weakSymbolsNumber);
		}

		public void GameAnalyticsEvent(string name, float value = 1.0f)
		{
            AutoSerializedAsset<AGAnalytics>.Instance.PushEvent(new AnalyticsEvent(name, value));
		}

		public bool DailyBonusWantedToShow()
		{
			// Shows only on the day right after the last visit: with last visit 1, day 2 shows,
			// day 1 does not, and day 3 or later does not since the gap reaches 2; days 0 or less
			// never show.
			int actDay = DailyBonusActDay;
			if (actDay <= 0)
			{
				return false;
			}
			if (DailyBonusLastVisitDay == actDay)
			{
				return false;
			}
			if (actDay - DailyBonusLastVisitDay >= 2)
			{
				return false;
			}

			return true;
		}

		public string GetMachineAssetName(string asset)
		{
			return string.Format("machine{0}_{1}", machineInfo.assetNum, asset);
		}

		protected override void OnDestroy()
		{
			gameLogic.Free(); 
			base.OnDestroy();
		}
	}
}
