/*
 * Checks GameManager and GameLogic rules directly, without a scene: bet steps and limits, odds
 * tiers, saved stats, machine unlocks, experience sizes, bonuses and level-ups. Game.Gm returns
 * the singleton with its config loaded, so prefs set before that call are what the manager starts
 * from. The expected numbers come from the loaded config, so changing that config changes these
 * results.
 */
using BigFruits;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests
{
	/// <summary>
	/// The game's rules (jobs 12-15) through GameManager and GameLogic, with game.xml's values.
	/// </summary>
	public class RuleTests
	{
		public RuleTests()
		{
			// Runs before every test, giving each one a first-run state.
			Game.Start();
		}

		[Fact]
		public void BetStepsUpAndDown()
		{
			GameManager gm = Game.Gm;
			gm.SetBetToNext();
			Assert.Equal(5, gm.ActualBet);
			gm.SetBetToPrev();
			gm.SetBetToPrev();
			Assert.Equal(2, gm.ActualBet);
		}

		/// <summary>
		/// Each row gives the level, the machine (0 for none), the saved bet, the direction and the
		/// expected bet. At level 1 the bet stops at 5 going up and at 1 going down. At level 12 on
		/// machine 1 a bet of 20 stays at 20 going up, and a saved 100 drops to 15 going down. With
		/// no machine loaded, a saved 30 steps down to 1.
		/// </summary>
		[Theory]
		[InlineData(1, 0, 5, true, 5)]
		[InlineData(1, 0, 1, false, 1)]
		[InlineData(12, 1, 20, true, 20)]
		[InlineData(12, 1, 100, false, 15)]
		[InlineData(12, 0, 30, false, 1)]
		public void BetStopsAtTheLevelsAndTheMachinesLimits(int level, int machine, int bet, bool up, int expected)
		{
			PlayerPrefs.SetInt("ActualLevel", level);
			PlayerPrefs.SetInt("ActualBet", bet);
			GameManager gm = Game.Gm;
			// 0 skips loading a machine config.
			if (machine > 0)
				gm.LoadMachineConfig(machine);
			if (up)
				gm.SetBetToNext();
			else
				gm.SetBetToPrev();
			Assert.Equal(expected, gm.ActualBet);
		}

		[Fact]
		public void RichPlayerGetsTightOddsPushedToTheMachine()
		{
			GameManager gm = Game.Gm;
			gm.LoadMachineConfig(1);
			// 1000 credits at a max bet of 5: 200 max bets, the top tier.
			gm.gameLogic.RefreshValues();
			// The top tier sets win, spin and special odds of 0.6, 0.8 and 0.5 with a weak
			// coefficient of 5, and RefreshValues writes these into the machine's symbols: 0.25
			// for the first and 0.05 for the eighth.
			Assert.Equal(0.6f, gm.gameLogic.globalWin);
			Assert.Equal(0.8f, gm.gameLogic.globalWinSpin);
			Assert.Equal(0.5f, gm.gameLogic.globalWinSpecial);
			Assert.Equal(5f, gm.gameLogic.weakCoefficient);
			Assert.Equal(0.25, gm.machine.NormalItems[0].probability, 5);
			Assert.Equal(0.05, gm.machine.NormalItems[7].probability, 5);
			Assert.True(gm.WinActionWanted(WinAction.force, 0f));
			Assert.True(gm.WinActionWanted(WinAction.special, 2f));
			Assert.False(gm.WinActionWanted(WinAction.global, -1f));
		}

		// Machine 1 (max bet 20), eight symbols of which three are weak.
		[Theory]
		[InlineData(5, 1000, 0.9f, 0.95f, 0.9f, 0.1579)]
		[InlineData(16, 1000, 0.8f, 0.9f, 0.8f, 0.2143)]
		[InlineData(4, 150, 1f, 1.3f, 1.1f, 0.125)]
		[InlineData(5, 150, 0.95f, 0.95f, 0.95f, 0.125)]
		[InlineData(19, 70, 1f, 1.3f, 1.1f, 0.125)]
		[InlineData(20, 70, 0.95f, 0.95f, 0.95f, 0.125)]
		public void OddsFollowTheTiersAndThePoorPlayerOverrides(int level, int credits, float win, float spin, float special, double weakOdds)
		{
			// At 1000 credits the tier follows the level (5 versus 16). At 150 and 70 credits,
			// levels 4 and 19 get the poor-player odds of 1, 1.3 and 1.1, while levels 5 and 20 do
			// not.
			PlayerPrefs.SetInt("ActualLevel", level);
			PlayerPrefs.SetInt("ActualCredits", credits);
			GameManager gm = Game.Gm;
			gm.LoadMachineConfig(1);
			gm.gameLogic.RefreshValues();
			Assert.Equal(win, gm.gameLogic.globalWin);
			Assert.Equal(spin, gm.gameLogic.globalWinSpin);
			Assert.Equal(special, gm.gameLogic.globalWinSpecial);
			// Compared to four places, since the odds are fractions such as 0.1579.
			Assert.Equal(weakOdds, gm.machine.NormalItems[0].probability, 4);
		}

		[Fact]
		public void StatsAndCountersSurviveARestart()
		{
			GameManager gm = Game.Gm;
			gm.IncActualCredits(250);
			gm.AddExperience(120);
			gm.SetBetToNext();
			gm.globalStats.IncStat(GlobalStatsConstants.SPINS, 3);
			gm.SaveStats(true);
			// Engine.Reset drops the singleton, so the manager fetched next is rebuilt from the
			// saved prefs: 1000 + 250 credits, 120 experience (below level 1's 200), bet 5 and 3
			// spins.
			Engine.Reset();
			// Read back from the file.
			PlayerPrefs.FilePath = PlayerPrefs.FilePath;
			gm = Game.Gm;
			Assert.Equal(1250, gm.ActualCredits);
			Assert.Equal(120, gm.ActualExperience);
			Assert.Equal(5, gm.ActualBet);
			Assert.Equal(3, gm.globalStats.GetStat(GlobalStatsConstants.SPINS));
		}

		[Fact]
		public void GlobalStatsRefuseAnUnknownName()
		{
			GlobalStats stats = Game.Gm.globalStats;
			string log = Game.Log(delegate
			{
				// An unknown name reads -1 and cannot be incremented, and the refusal is printed
				// to the console, which Game.Log captures.
				Assert.Equal(-1, stats.GetStat("NO_SUCH_STAT"));
				Assert.False(stats.IncStat("NO_SUCH_STAT"));
			});
			Assert.Contains("'NO_SUCH_STAT' is not a member", log);
			// A known name can be raised by a given amount.
			Assert.True(stats.IncStat("WINS", 2));
			Assert.Equal(2, stats.GetStat("WINS"));
		}

		[Fact]
		public void MachineAndLevelRulesFollowTheConfig()
		{
			PlayerPrefs.SetInt("ActualLevel", 3);
			GameManager gm = Game.Gm;
			int machine;
			// At level 3 machine 2 opens, and level 4 still maps to machine 2; level 1 needs 200
			// experience and level 2 needs 500.
			Assert.True(gm.IsLevelOpeningNewMachine(out machine));
			Assert.Equal(2, machine);
			Assert.Equal(2, gm.GetMachineByLevel(4));
			Assert.Equal(200, gm.GetLevelExperienceSize(1));
			Assert.Equal(500, gm.GetLevelExperienceSize(2));
			Assert.Equal(100, gm.GetNewLevelBonus(2));
			Assert.Equal(200, gm.GetTimeBonus(3));
			// Loading machine 2 switches the big-win coefficient and the asset names to that
			// machine's.
			gm.LoadMachineConfig(2);
			Assert.Equal(3, gm.GetBigWinCoefficient());
			Assert.Equal("machine2_bg", gm.GetMachineAssetName("bg"));
		}

		[Fact]
		public void NoMachineBelowTheFirstAndNoneOpensBetweenUnlockLevels()
		{
			PlayerPrefs.SetInt("ActualLevel", 4);
			GameManager gm = Game.Gm;
			// Level 0 has no machine, and level 99 maps to machine 5; level 4 opens none, so the
			// out value is -1.
			Assert.Equal(-1, gm.GetMachineByLevel(0));
			Assert.Equal(5, gm.GetMachineByLevel(99));
			int machine;
			Assert.False(gm.IsLevelOpeningNewMachine(out machine));
			Assert.Equal(-1, machine);
		}

		[Fact]
		public void LevelsMissingFromTheConfigUseTheFallbackCurve()
		{
			GameManager gm = Game.Gm;
			// Level 4 has no entry in the config, so the fallback curve gives 1680 experience, and
			// 168, a tenth of that, for both bonuses.
			Assert.Equal(1680, gm.GetLevelExperienceSize(4));
			Assert.Equal(168, gm.GetNewLevelBonus(4));
			Assert.Equal(168, gm.GetTimeBonus(4));
		}

		[Fact]
		public void LevelUpCarriesTheSurplusAndStopsAtMaxLevel()
		{
			GameManager gm = Game.Gm;
			// 750 at level 1: the first check spends 200 to reach level 2 with 550 left, the
			// second spends 500 to reach level 3 with 50 left, and the third finds 50 short of 900
			// and returns false. Each check raises at most one level.
			gm.AddExperience(750);
			Assert.True(gm.CheckActualLevel());
			Assert.Equal(2, gm.ActualLevel);
			Assert.Equal(550, gm.ActualExperience);
			Assert.True(gm.CheckActualLevel());
			Assert.False(gm.CheckActualLevel());
			Assert.Equal(3, gm.ActualLevel);
			Assert.Equal(50, gm.ActualExperience);

			Engine.Reset();
			// At 999, the last level, the check still returns true but keeps the level, leaving 70
			// of the 70,000,000.
			PlayerPrefs.SetInt("ActualLevel", 999);
			PlayerPrefs.SetInt("ActualExperience", 70000000);
			gm = Game.Gm;
			Assert.True(gm.CheckActualLevel());
			Assert.Equal(999, gm.ActualLevel);
			Assert.Equal(70, gm.ActualExperience);
			Assert.True(gm.IsLastLevel());
		}
	}
}
