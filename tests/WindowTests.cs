/*
 * Drives the home and game scenes to check the machine info, settings and store windows, and the
 * game screen's saving and return home. Windows open under the windows object and are found by
 * path after a click. Prefs and debug mode are set before the scene loads, since the screen reads
 * them on start, and shared settings are restored in finally blocks.
 */
using BigFruits;
using Example;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests
{
	/// <summary>
	/// The windows and the game screen (jobs 8-11) through the example's scenes.
	/// </summary>
	public class WindowTests
	{
		public WindowTests()
		{
			// Runs before every test, giving each one a first-run state.
			Game.Start();
		}

		[Fact]
		public void MachineInfoShowsTheMachinesOddsAndFeatures()
		{
			Game.Home();
			// Machine 3's info button fills the window from that machine's data: the title, the
			// banner and five feature rows, the last with the scatter icon, and no sixth row.
			Program.Click("machines/mach3/infoButton");
			Assert.Equal("ROYAL CHERRIES", Game.Text("windows/machineInfo/infoText"));
			Assert.Equal("banner3", GameObject.Find("windows/machineInfo/banner").GetComponent<tk2dSprite>().spriteName);
			string[] rows = { "3.5% Bonus Game", "1.5% Diamonds", "10 Pay Lines", "Mystery Symbol", "Special Game" };
			for (int i = 0; i < rows.Length; i++)
				Assert.Equal(rows[i], Game.Text("windows/machineInfo/item" + i + "/text"));
			Assert.Equal("scatter", GameObject.Find("windows/machineInfo/item4/icon").GetComponent<tk2dSprite>().spriteName);
			Assert.Null(GameObject.Find("windows/machineInfo/item5"));
		}

		[Fact]
		public void SettingsOpensItsLinksAndTheSoundSettingMutes()
		{
			// Sound off in prefs mutes the listener when the scene starts.
			PlayerPrefs.SetInt("settings_sounds", 0);
			Game.Home();
			Assert.Equal(0f, AudioListener.volume);
			Program.Click("homeController/settingsButton");
			// Outside debug mode the reset button is absent.
			Assert.Null(GameObject.Find("windows/settings/resetButton"));
			string log = Game.Log(delegate
			{
				Program.Click("windows/settings/help");
				Program.Click("windows/settings/rate");
				Program.Click("windows/settings/stonehenge");
			});
			Assert.Contains("OpenURL: https://example.com/help", log);
			Assert.Contains("OpenURL: https://example.com/rate", log);
			Assert.Contains("OpenURL: https://example.com/stonehenge", log);
		}

		[Fact]
		public void ResetInDebugClearsProgress()
		{
			PlayerPrefs.SetInt("ActualCredits", 5);
			PlayerPrefs.SetInt("settings_sounds", 0);
			bool was = ConfigDebug.Asset.debugMode;
			// Debug mode adds the reset button; the flag is restored in finally.
			ConfigDebug.Asset.debugMode = true;
			try
			{
				Game.Home();
				Program.Click("homeController/settingsButton");
				Program.Click("windows/settings/resetButton");
				Program.Frames(3);
			}
			finally
			{
				ConfigDebug.Asset.debugMode = was;
			}
			// Reset brings back the first-run credits of 1,000 and sound on at volume 1.
			Assert.Equal("1,000", Game.Text("homeController/creditsText"));
			Assert.Equal(1f, AudioListener.volume);
		}

		[Fact]
		public void StoreOpensFromHomeAndFromTheGame()
		{
			Game.Home();
			Program.Click("homeController/storeButton");
			// The store opens and closes from home, then opens again from the game scene's own
			// button.
			Assert.NotNull(GameObject.Find("windows/store"));
			Program.Click("windows/store/close");
			Assert.Null(GameObject.Find("windows/store"));
			Game.Scene("game");
			Program.Click("game/storeButton");
			Assert.NotNull(GameObject.Find("windows/store"));
		}

		[Fact]
		public void GameScreenSavesAndGoesHomeWithThePendingWin()
		{
			Game.Scene("game");
			GameManager gm = Game.Gm;
			// Credits are saved on pause (1000 + 50) and again on quit (+50 more).
			gm.IncActualCredits(50);
			Engine.Pause(true);
			Assert.Equal(1050, PlayerPrefs.GetInt("ActualCredits"));
			gm.IncActualCredits(50);
			Engine.Quit();
			Assert.Equal(1100, PlayerPrefs.GetInt("ActualCredits"));
			// A pending win of 250 is added and saved on the home click, before any frame runs:
			// 1100 + 250 = 1350, which home then shows.
			gm.ActualWin = 250;
			GameObject.Find("game/homeButton").GetComponent<tk2dUIItem>().SimulateClick();
			Assert.NotNull(GameObject.Find("loadingController/cover"));
			Assert.Equal(1350, PlayerPrefs.GetInt("ActualCredits"));
			Program.Frames(3);
			Assert.Equal("home", Application.loadedLevelName);
			Assert.Equal("1,350", Game.Text("homeController/creditsText"));
		}
	}
}
