using System;
using System.Globalization;
using System.IO;
using BigFruits;
using com.galdalin.android.google.admob;
using Example;
using UnityEngine;

// The engine, the singletons and the game's statics are shared: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A clean start for every test, and the few reads the tests share.
	/// </summary>
	public static class Game
	{
		static string prefsFile;

		// No objects, no progress, no ads or store requests: a first run.
		public static void Start()
		{
			Engine.Reset();
			if (prefsFile != null)
				File.Delete(prefsFile);
			prefsFile = Path.GetTempFileName();
			PlayerPrefs.FilePath = prefsFile;
			PlayerPrefs.DeleteAll();
			GameManager.homeMachinesPosition = null;
			GameManager.machineToLoad = 1;
			HomeController.slidingMachines = false;
			AdMobBanner.Reset();
			PlatformStore.Reset();
			AudioListener.volume = 1f;
		}

		// The scene built by the example, started and a few frames on.
		public static void Scene(string name)
		{
			Scenes.Register();
			Engine.LoadScene(name);
			Program.Frames(3);
		}

		public static void Home()
		{
			Scene("home");
		}

		// The scene's game manager, its config loaded.
		public static GameManager Gm
		{
			get
			{
				GameManager gm = MonoSingleton<GameManager>.Instance;
				gm.Init();
				return gm;
			}
		}

		// A date the given days back, as the game keeps dates in its prefs.
		public static string DaysAgo(int days)
		{
			return DateTime.Now.AddDays(-days).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static string Text(string path)
		{
			return GameObject.Find(path).GetComponent<tk2dTextMesh>().text;
		}

		public static float X(string path)
		{
			return GameObject.Find(path).transform.position.x;
		}

		// What the game printed while the action ran.
		public static string Log(Action action)
		{
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(console);
			}
			return log.ToString();
		}
	}
}
