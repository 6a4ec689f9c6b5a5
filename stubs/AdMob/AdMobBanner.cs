// Stand-in for the AdMob native ad plug-in (the Java class com.galdalin.android.google.admob.AdMobBanner),
// reached through AndroidJavaObject.CallStatic: the interstitial and the banners the game's Ad
// makes. No ads are fetched; the plug-in keeps each banner's state and prints each call.
using System.Collections.Generic;
using UnityEngine;

namespace com.galdalin.android.google.admob
{
	/// <summary>
	/// One banner as the plug-in holds it; position and size are viewport fractions.
	/// </summary>
	public class Banner
	{
		public string adType { get; internal set; }
		public bool shown { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 size { get; internal set; }
		// Ads loaded into it, the first on creation.
		public int loads { get; internal set; }
	}

	public static class AdMobBanner
	{
		private static Dictionary<int, Banner> bannerTable = new Dictionary<int, Banner>();

		// The banners by id.
		public static IReadOnlyDictionary<int, Banner> banners
		{
			get { return bannerTable; }
		}

		public static int interstitialsShown { get; private set; }

		// host: forget every banner and interstitial
		public static void Reset()
		{
			bannerTable.Clear();
			interstitialsShown = 0;
		}

		public static void showAdmobIntestitialAd()
		{
			interstitialsShown++;
			Debug.Log("AdMob: interstitial shown");
		}

		// Created hidden, with its first ad loaded.
		public static void addBanner(int id, string adType)
		{
			Banner banner = new Banner();
			banner.adType = adType;
			banner.loads = 1;
			bannerTable[id] = banner;
			Debug.Log("AdMob: banner " + id + " added (" + adType + ")");
		}

		public static void showBanner(int id)
		{
			Banner banner = Find(id, "show");
			if (banner != null)
				banner.shown = true;
		}

		public static void hideBanner(int id)
		{
			Banner banner = Find(id, "hide");
			if (banner != null)
				banner.shown = false;
		}

		public static void requestNewBanner(int id, string adType)
		{
			Banner banner = Find(id, "new ad (" + adType + ")");
			if (banner != null)
			{
				banner.adType = adType;
				banner.loads++;
			}
		}

		public static void resizeBanner(int id, float width, float height)
		{
			Banner banner = Find(id, "resize " + width + " x " + height);
			if (banner != null)
				banner.size = new Vector2(width, height);
		}

		public static void translateBanner(int id, float x, float y)
		{
			Banner banner = Find(id, "move to " + x + ", " + y);
			if (banner != null)
				banner.position = new Vector2(x, y);
		}

		// Prints the call; an unknown id is an error and the call does nothing.
		private static Banner Find(int id, string call)
		{
			if (!bannerTable.ContainsKey(id))
			{
				Debug.LogError("AdMob: banner " + id + " " + call + ": no such banner");
				return null;
			}
			Debug.Log("AdMob: banner " + id + " " + call);
			return bannerTable[id];
		}
	}
}
