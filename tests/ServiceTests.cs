/*
 * Checks the purchase manager, ad spaces, the ad controller, interstitials and analytics through
 * their public calls. Outcomes are read from the PlatformStore and AdMobBanner counters and lists,
 * and from console output captured by Game.Log. Game.Start resets those counters and lists before
 * each test. Tests that change the shared build settings asset restore it in a finally block, so
 * later tests see the original values.
 */
using System.Collections.Generic;
using System.Reflection;
using AdMob;
using com.galdalin.android.google.admob;
using Example;
using GaldaLin.Analytics;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests
{
	/// <summary>
	/// Purchases, ads and analytics (jobs 16-19) through their public calls and the stand-in services.
	/// </summary>
	public class ServiceTests
	{
		public ServiceTests()
		{
			Game.Start();
		}

		[Fact]
		public void PurchaseAndRestoreAreAnsweredAndProIsKept()
		{
			InAppPurchaseManager iap = InAppPurchaseManager.Instance;
			List<string> heard = new List<string>();
			bool startedWhenHeard = false;
			iap.OnPurchaseCanceled = delegate(string id)
			{
				heard.Add(id);
				// Records whether the purchase was still marked as started when the cancel
				// arrived.
				startedWhenHeard = iap.purchaseStarted;
			};
			iap.PurchaseProduct("coins_small");
			iap.RestorePurchase("pro");
			// The store answers unpaid.
			Assert.Equal(new string[] { "coins_small", "pro" }, heard);
			Assert.True(startedWhenHeard);
			// By the time the calls return, both have been answered as canceled and the started
			// flag is clear.
			Assert.False(iap.purchaseStarted);
			Assert.False(iap.HasProPurchased());
			iap.SetProPurchased();
			// Reassigning FilePath reloads prefs from the file, so pro only reads true if it was
			// saved.
			PlayerPrefs.FilePath = PlayerPrefs.FilePath;
			Assert.True(iap.HasProPurchased());
		}

		[Fact]
		public void NullProductIdIsRefused()
		{
			InAppPurchaseManager iap = InAppPurchaseManager.Instance;
			string log = Game.Log(delegate
			{
				// Null ids print an error and never reach the store: both request counters stay at
				// 0 and no purchase starts.
				iap.PurchaseProduct(null);
				iap.RestorePurchase(null);
			});
			Assert.Contains("Error, invalid product id!", log);
			Assert.Equal(0, PlatformStore.purchaseRequests + PlatformStore.restoreRequests);
			Assert.False(iap.purchaseStarted);
		}

		[Fact]
		public void AdSpacesShowMoveResizeAndRenewTheirBanners()
		{
			GameObject cam = new GameObject("camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			AdSpace space = new GameObject("ad").AddComponent<AdSpace>();
			new GameObject("ad2").AddComponent<AdSpace>();
			// After one frame each space has shown its banner, in order of creation; the first has
			// the size 0.75 by 0.16.
			Program.Frames(1);
			Banner banner = AdMobBanner.banners[0];
			Assert.True(banner.shown && AdMobBanner.banners[1].shown);
			Assert.Equal(new Vector2(0.75f, 0.16f), banner.size);
			space.position = new Vector3(0.5f, 0.9f, 0f);
			space.size = new Vector3(0.5f, 0.1f, 0f);
			// One frame later the banner follows the space's new position and size.
			Program.Frames(1);
			Assert.Equal(new Vector2(0.5f, 0.9f), banner.position);
			Assert.Equal(new Vector2(0.5f, 0.1f), banner.size);
			// After a 31-second wait the banner has loaded a second time.
			Program.Run("wait 31");
			Assert.Equal(2, banner.loads);
			// Disabling the space hides its banner at once, with no frame needed.
			space.enabled = false;
			Assert.False(banner.shown);

			AdController ads = AdController.Instance;
			Assert.Equal(2, ads.AdList.Count);
			ads.AllAdsVisible = false;
			Assert.False(AdMobBanner.banners[1].shown);
			ads.AllAdsVisible = true;
			Assert.True(banner.shown && AdMobBanner.banners[1].shown);
			ads.RemoveAllAds();
			Assert.Empty(ads.AdList);
		}

		[Fact]
		public void AdsOffInTheBuildMakeNoBanner()
		{
			// The flag is shared, so its old value is restored in finally even if the frame
			// throws.
			bool was = AGBuildSettings.Asset.AdMobEnabled;
			AGBuildSettings.Asset.AdMobEnabled = false;
			try
			{
				new GameObject("ad").AddComponent<AdSpace>();
				Program.Frames(1);
			}
			finally
			{
				AGBuildSettings.Asset.AdMobEnabled = was;
			}
			Assert.Empty(AdMobBanner.banners);
		}

		[Fact]
		public void InterstitialShows()
		{
			IntestitialAd.Show();
			Assert.Equal(1, AdMobBanner.interstitialsShown);
		}

		[Fact]
		public void AnalyticsEventReachesGameAnalyticsAndMatStartsWithTheUser()
		{
			string log = Game.Log(delegate
			{
				// The resource is loaded inside the captured block so that its start-up output,
				// including the MAT user id, appears in the log.
				Resources.Load<AGAnalytics>("AGAnalytics");
				Game.Gm.GameAnalyticsEvent("spin", 2f);
			});
			Assert.Contains("MAT SetUserId: " + GA.API.GenericInfo.UserID, log);
			Assert.Contains("GA design event: spin = 2", log);
		}

		[Fact]
		public void AnalyticsDroppedWhenTheBuildSaysSoAndANullEventRefused()
		{
			// The private flag is set by reflection and restored in finally; while it is off, the
			// event prints nothing.
			FieldInfo submit = typeof(AGBuildSettings).GetField("_submitAnalyticsEvents", BindingFlags.Instance | BindingFlags.NonPublic);
			object was = submit.GetValue(AGBuildSettings.Asset);
			submit.SetValue(AGBuildSettings.Asset, false);
			string log;
			try
			{
				log = Game.Log(delegate { Game.Gm.GameAnalyticsEvent("spin"); });
			}
			finally
			{
				submit.SetValue(AGBuildSettings.Asset, was);
			}
			Assert.DoesNotContain("spin", log);
			// A null event is refused with a printed error.
			log = Game.Log(delegate { AGAnalytics.Instance.PushEvent(null); });
			Assert.Contains("ERROR ! AGAnalytics -> pushing null event.", log);
		}
	}
}
