/*
 * Drives the home scene through the Game and Program helpers and checks the texts, positions and
 * saved prefs it leaves behind. It covers the stats header, dragging and clamping the machine
 * strip, the timed, daily and level bonuses, experience and level-up, and loading a machine. Each
 * test seeds PlayerPrefs before Game.Home, because the screen reads them when it starts. It then
 * runs enough frames for effects and countdowns to settle before asserting. Objects are found by
 * hierarchy path, so renaming or re-parenting one in the scene breaks these lookups.
 */
using BigFruits;
using Example;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests
{
	/// <summary>
	/// The home screen (jobs 1-7) through the example's scene, and the rules under it.
	/// </summary>
	public class HomeTests
	{
		public HomeTests()
		{
			// xUnit builds a new instance for every test, so this runs before each one and gives
			// it a first-run state; any prefs a test needs must be set after it.
			Game.Start();
		}

		[Fact]
		public void HomeScreenOpensOnThePlayersMachine()
		{
			// These prefs must be in place before the scene loads, since the home screen reads
			// them on start.
			PlayerPrefs.SetInt("ActualLevel", 3);
			PlayerPrefs.SetInt("ActualCredits", 1500);
			PlayerPrefs.SetInt("ActualExperience", 225);
			Game.Home();
			Assert.Equal("1,500", Game.Text("homeController/creditsText"));
			Assert.Equal("3", Game.Text("homeController/levelText"));
			Assert.Equal("225 / 900", Game.Text("homeController/experienceText"));
			// 225 of the 900 needed at level 3 is 225 / 900 = 0.25, shown as the clipped width of
			// the bar.
			Assert.Equal(0.25f, GameObject.Find("homeController/experienceProgress").GetComponent<tk2dClippedSprite>().ClipRect.width);
			Assert.Equal("UNLOCK IN LEVEL 20", Game.Text("homeController/jackpotUnlockTextMesh"));
			Assert.Equal("UNLOCK IN LEVEL 30", Game.Text("homeController/questUnlockTextMesh"));
			// Five machines and two bonus tiles; machine 2 (level 3) in the centre.
			Assert.Equal(7, GameObject.Find("machines").transform.childCount);
			// The strip is centred on machine 2, so it sits at 0, and the level bonus tile sits
			// one 300 step to its left at -300.
			Assert.Equal(0f, Game.X("machines/mach2"));
			Assert.Equal(-300f, Game.X("machines/levelBonus(Clone)"));
			// The open first machine carries no level progress, while machine 3, not yet open at
			// level 3, does.
			Assert.Null(GameObject.Find("machines/mach1/levelProgress"));
			Assert.NotNull(GameObject.Find("machines/mach3/levelProgress/point_2"));
		}

		[Fact]
		public void StripDragsAndKeepsItsOffsetForTheNextVisit()
		{
			Game.Home();
			// The first drag moves the strip from 0 to -600; the second adds +300 to that offset,
			// leaving -300.
			Program.Drag(-600f, false);
			Assert.Equal(-600f, Game.X("machines"));
			Program.Drag(300f, true);
			Assert.Equal(-300f, Game.X("machines"));
			// The offset outlives a reload of the scene; Game.Start clears
			// GameManager.homeMachinesPosition between tests.
			Game.Home();
			Assert.Equal(-300f, Game.X("machines"));
		}

		[Fact]
		public void AWindowOpeningMidDragStillLetsTheReleaseEndIt()
		{
			Game.Home();
			// Press at the screen point (640, 384) and hold for a frame, then move 100 to the left
			// over two frames so a drag is under way.
			Input.mousePosition = new Vector3(640f, 384f, 0f);
			Input.SetMouseButton(true);
			Program.Frames(1);
			Input.mousePosition = new Vector3(540f, 384f, 0f);
			Program.Frames(2);
			// The settings window opens while the button is still down; the release two frames
			// later must still end the slide and leave the UI camera's mask at -1, every layer.
			GameObject.Find("windows").GetComponent<Windows>().ShowWindow(WindowType.settings);
			Input.SetMouseButton(false);
			Program.Frames(2);
			Assert.False(HomeController.slidingMachines);
			Assert.Equal(-1, (int)Camera.main.GetComponent<tk2dUICamera>().FilteredMask);
		}

		[Fact]
		public void StripStopsAtBothEnds()
		{
			Game.Home();
			// A drag to the right from the start is clamped, because 0 is the left end.
			Program.Drag(300f, false);
			Assert.Equal(0f, Game.X("machines"));
			// Machine 5 at 1800 stops one step before the centre.
			Program.Drag(-3000f, false);
			// Machine 5 at 1800, less one 300 step, gives 1500, so the strip stops at -1500 rather
			// than -1800.
			Assert.Equal(-1500f, Game.X("machines"));
		}

		[Fact]
		public void TimedBonusPaysAndRestartsTheCountdown()
		{
			Game.Home();
			// On a first run the timed bonus is already due and shows its amount.
			Assert.Equal("+100", Game.Text("homeController/bonusTextMesh"));
			Program.Click("homeController/bonusButton");
			// Forty frames let the coin effect finish before credits are read; the 1000 start plus
			// 100 gives 1,100, both in the label and in prefs.
			Program.Frames(40);
			Assert.Equal("1,100", Game.Text("homeController/creditsText"));
			Assert.Equal(1100, PlayerPrefs.GetInt("ActualCredits"));
			// The next bonus is 180 minutes away.
			Assert.StartsWith("02:59:", Game.Text("homeController/bonusTextMesh"));
			// The button stays disabled while the countdown runs.
			Assert.False(GameObject.Find("homeController/bonusButton").GetComponent<tk2dUIItem>().enabled);
		}

		[Fact]
		public void TimedBonusNotDueCountsDownAndPaysNothing()
		{
			// A last bonus dated now puts the next one in the future.
			PlayerPrefs.SetString("lastLevelSelectBonusTime", Game.DaysAgo(0));
			Game.Home();
			// The first bonus comes 4 minutes after the last.
			Assert.StartsWith("00:03:5", Game.Text("homeController/bonusTextMesh"));
			// A click before the bonus is due leaves the starting 1,000 unchanged.
			Program.Click("homeController/bonusButton");
			Program.Frames(40);
			Assert.Equal("1,000", Game.Text("homeController/creditsText"));
		}

		[Fact]
		public void DailyBonusShowsOnANewDayAndClaimPays()
		{
			// A start date one day back makes today a new day of the streak, and the window
			// appears within twenty frames.
			PlayerPrefs.SetString("dailyBonusStartDate", Game.DaysAgo(1));
			Game.Home();
			Program.Frames(20);
			// Five day tiles are built; day 1 is today and pays 100 coins with no diamonds.
			for (int day = 1; day <= 5; day++)
				Assert.NotNull(GameObject.Find("windows/dailyBonus/day" + day));
			Assert.Equal("Today", Game.Text("windows/dailyBonus/day1/statusText"));
			Assert.Equal("+100", Game.Text("windows/dailyBonus/day1/coinText"));
			Assert.Null(GameObject.Find("windows/dailyBonus/day1/diamondsGroup"));
			// Claiming closes the window and adds 100 to the 1000 start.
			Program.Click("windows/dailyBonus/claim");
			Program.Frames(40);
			Assert.Null(GameObject.Find("windows/dailyBonus"));
			Assert.Equal("1,100", Game.Text("homeController/creditsText"));
			// The streak starts again today.
			Assert.Equal(0, Game.Gm.DailyBonusActDay);
			Assert.Equal(0, PlayerPrefs.GetInt("dailyBonusLastVisitDay"));
		}

		[Fact]
		public void DailyBonusSkippedDayRestartsWithoutTheWindow()
		{
			// The last visit was day 1 and the start is three days back, so day 2 was skipped: no
			// window shows, the streak returns to day 0 and the start level becomes the current
			// level, 3.
			PlayerPrefs.SetInt("ActualLevel", 3);
			PlayerPrefs.SetString("dailyBonusStartDate", Game.DaysAgo(3));
			PlayerPrefs.SetInt("dailyBonusLastVisitDay", 1);
			Game.Home();
			Program.Frames(20);
			Assert.Null(GameObject.Find("windows/dailyBonus"));
			Assert.Equal(0, Game.Gm.DailyBonusActDay);
			Assert.Equal(3, PlayerPrefs.GetInt("dailyBonusStartLevel"));
		}

		[Fact]
		public void DailyBonusVisitedDayStaysClosedAndTheNextDayShowsDay2()
		{
			PlayerPrefs.SetString("dailyBonusStartDate", Game.DaysAgo(1));
			Game.Home();
			Program.Frames(20);
			// Rollover closes the window and records day 1 as visited.
			Program.Click("windows/dailyBonus/rollover");
			Program.Frames(30);
			Assert.Null(GameObject.Find("windows/dailyBonus"));
			Assert.Equal(1, PlayerPrefs.GetInt("dailyBonusLastVisitDay"));
			// A day later.
			PlayerPrefs.SetString("dailyBonusStartDate", Game.DaysAgo(2));
			// The open scene picks up the new day within twenty frames, without a reload; day 1
			// now shows as done.
			Program.Frames(20);
			Assert.Equal("Today", Game.Text("windows/dailyBonus/day2/statusText"));
			Assert.NotNull(GameObject.Find("windows/dailyBonus/day1/doneIcon"));
		}

		[Fact]
		public void DailyBonusLeftOpenIntoTheNextDayRestartsAndCloses()
		{
			PlayerPrefs.SetString("dailyBonusStartDate", Game.DaysAgo(1));
			Game.Home();
			Program.Frames(20);
			// Moving the start a further day back while the window is open lets that day pass
			// unclaimed, so the window closes and the streak restarts at day 0.
			PlayerPrefs.SetString("dailyBonusStartDate", Game.DaysAgo(2));
			Program.Frames(20);
			Assert.Null(GameObject.Find("windows/dailyBonus"));
			Assert.Equal(0, Game.Gm.DailyBonusActDay);
		}

		[Fact]
		public void DailyBonusDay3PaysFromTheStartLevelWithDiamonds()
		{
			// Day 3 pays from the start level 1, not the current level 3: 200 coins and 90
			// diamonds.
			PlayerPrefs.SetInt("ActualLevel", 3);
			PlayerPrefs.SetInt("dailyBonusStartLevel", 1);
			PlayerPrefs.SetString("dailyBonusStartDate", Game.DaysAgo(3));
			PlayerPrefs.SetInt("dailyBonusLastVisitDay", 2);
			Game.Home();
			Program.Frames(20);
			Assert.Equal("+200", Game.Text("windows/dailyBonus/day3/coinText"));
			Assert.Equal("+90", Game.Text("windows/dailyBonus/day3/diamondText"));
			Program.Click("windows/dailyBonus/claim");
			// Right after the click, before any frame, the effect already shows the diamond sprite
			// and the amount.
			Assert.Equal("diamant", GameObject.Find("homeController/diamondsEffect/coin").GetComponent<tk2dSprite>().spriteName);
			Assert.Equal("+90", Game.Text("homeController/diamondsEffect/amountText"));
			Program.Frames(40);
			// After 40 frames credits are 1000 + 200 = 1200, and the experience text reads 90 /
			// 900, so the 90 diamonds were added as experience.
			Assert.Equal(1200, Game.Gm.ActualCredits);
			Assert.Equal("90 / 900", Game.Text("homeController/experienceText"));
			// After the claim, the start level moves up to the current level.
			Assert.Equal(3, PlayerPrefs.GetInt("dailyBonusStartLevel"));
		}

		[Fact]
		public void LevelBonusTilePaysAndTheClaimPersists()
		{
			// Level 2 unlocks the level 2 bonus tile.
			PlayerPrefs.SetInt("ActualLevel", 2);
			Game.Home();
			Program.Click("machines/levelBonus(Clone)/getButton");
			Assert.NotNull(GameObject.Find("homeController/coinsEffect/coin"));
			// Sixty frames let the coin effect finish; the tile pays 500, taking 1,000 to 1,500,
			// and its button is removed.
			Program.Frames(60);
			Assert.Equal("1,500", Game.Text("homeController/creditsText"));
			Assert.Null(GameObject.Find("machines/levelBonus(Clone)/getButton"));
			// The claim is saved, so after a reload the tile shows neither the button nor the
			// lock.
			Game.Home();
			Assert.Null(GameObject.Find("machines/levelBonus(Clone)/getButton"));
			Assert.Null(GameObject.Find("machines/levelBonus(Clone)/lockObj"));
		}

		[Fact]
		public void LevelBonusTileLockedBelowItsLevelAndPaidOnce()
		{
			// At level 1 the tile is locked, has no button and names the level that opens it.
			Game.Home();
			Assert.Null(GameObject.Find("machines/levelBonus(Clone)/getButton"));
			Assert.Equal("LEVEL 2", Game.Text("machines/levelBonus(Clone)/unlockText"));
			PlayerPrefs.SetInt("ActualLevel", 2);
			Game.Home();
			tk2dUIItem getButton = GameObject.Find("machines/levelBonus(Clone)/getButton").GetComponent<tk2dUIItem>();
			// Two clicks in the same frame still pay a single 500: credits end at 1500, not 2000.
			getButton.SimulateClick();
			getButton.SimulateClick();
			Program.Frames(60);
			Assert.Equal(1500, Game.Gm.ActualCredits);
		}

		[Fact]
		public void ExperienceFillsTheBarAndRaisesTheLevel()
		{
			Game.Home();
			// Level 1 needs 200, so 250 experience raises the level to 2 and carries 50 toward
			// level 2's 500.
			GameObject.Find("homeController").GetComponent<HomeController>().AddExperience(250);
			Program.Frames(90);
			Assert.Equal("2", Game.Text("homeController/levelText"));
			Assert.Equal("50 / 500", Game.Text("homeController/experienceText"));
			// The machines refresh: the level 2 bonus tile can be claimed.
			Assert.NotNull(GameObject.Find("machines/levelBonus(Clone)/getButton"));
		}

		[Fact]
		public void LastLevelHidesTheExperienceBar()
		{
			// Level 998 plus 69,860,000 experience reaches 999, the top level, where the
			// experience label and bar are both removed.
			PlayerPrefs.SetInt("ActualLevel", 998);
			Game.Home();
			GameObject.Find("homeController").GetComponent<HomeController>().AddExperience(69860000);
			Program.Frames(60);
			Assert.Equal("999", Game.Text("homeController/levelText"));
			Assert.Null(GameObject.Find("homeController/experienceText"));
			Assert.Null(GameObject.Find("homeController/experienceProgress"));
		}

		[Fact]
		public void UnlockedMachineLoadsTheGameThroughTheLoadingScreen()
		{
			PlayerPrefs.SetInt("ActualLevel", 3);
			Game.Home();
			// Machine 2 is open at level 3: the click shows the loading cover at once, and one
			// frame later the game scene is loaded with machineToLoad set to 2.
			GameObject.Find("machines/mach2").GetComponent<tk2dUIItem>().SimulateClick();
			Assert.NotNull(GameObject.Find("loadingController/cover"));
			Program.Frames(1);
			Assert.Equal("game", Application.loadedLevelName);
			Assert.Equal(2, GameManager.machineToLoad);
		}

		[Fact]
		public void LockedMachineOrAClickWhileSlidingDoesNotLoad()
		{
			Game.Home();
			// At level 1 machine 2 is locked, so neither a click nor a direct LoadMachine call
			// loads it; with slidingMachines set, a load of machine 1 is refused as well.
			Program.Click("machines/mach2");
			GameObject.Find("machines/mach2").GetComponent<MachineIcon>().LoadMachine();
			HomeController.slidingMachines = true;
			GameObject.Find("machines/mach1").GetComponent<MachineIcon>().LoadMachine();
			Program.Frames(3);
			Assert.Equal("home", Application.loadedLevelName);
			Assert.Null(GameObject.Find("loadingController/cover"));
		}

		[Fact]
		public void ComingSoonMachineTakesNoClicks()
		{
			// Even at level 12, machine 5 is disabled and has no play, lock or info parts.
			PlayerPrefs.SetInt("ActualLevel", 12);
			Game.Home();
			Assert.False(GameObject.Find("machines/mach5").GetComponent<tk2dUIItem>().enabled);
			Assert.Null(GameObject.Find("machines/mach5/playButton"));
			Assert.Null(GameObject.Find("machines/mach5/lockBG"));
			Assert.Null(GameObject.Find("machines/mach5/infoButton"));
		}
	}
}
