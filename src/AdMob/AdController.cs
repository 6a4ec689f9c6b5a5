/*
 * Keeps one persistent list of the banner ads that exist and exposes the build-wide switch that
 * gates them. Each Ad adds itself through AddAd when it is built and takes its id from the last
 * entry, so list order decides ids. AllAdsVisible reads and writes through each ad's Visible flag,
 * and RemoveAllAds unregisters every ad.
 */
using UnityEngine;
using System.Collections.Generic;
using AdMob;
using GaldaLin.Analytics;

namespace AdMob
{
	public class AdController : MonoSingletonPersistent<AdController> {
		
		#region Inspector properties
		public string iPadAdmobID = "YOUR_IPAD_ADMOB_ID";
		public string iPhoneAdMobID = "YOUR_IPHONE_ADMOB_ID";
		public string androidAdMobID = "YOUR_ANDROID_ADMOB_ID";
		public string windowsPhone8AdMobId = "YOUR_WP8_ADMOB_UNIT_ID";
		#endregion
		
		#region Public static
		/// <summary>
		/// Read from the build settings asset on every access, so a change to AdMobEnabled affects
		/// the next Show, Translate, Resize or new-ad request.
		/// </summary>
		public static bool adSenseEnabled
		{
			get { return AGBuildSettings.Asset.AdMobEnabled; }
		}
		
		public static bool isTabletSize
		{
			get
			{
				// Screen size in inches. For example, 2048 pixels at 264 dpi is about 7.76, which
				// is above 5.5, so the screen counts as tablet size.
				var width = Screen.width / Screen.dpi;
				var height = Screen.height / Screen.dpi;
				return (width > 5.5f || height > 5.5f);
			}
		}
		#endregion
		
		#region Private fields
		private List<Ad> _adList = new List<Ad>();
		private bool _allAdsVisible = true;
		#endregion
		
		#region Public methods
		public bool AllAdsVisible
		{
			get {
				// Returns true on an empty list and false at the first hidden ad; the stored
				// _allAdsVisible is not consulted.
				foreach (Ad _ad in _adList)
				{
					if(!_ad.Visible)
						return false;
				}
				return true;
			}
			set {
				_allAdsVisible = value;
				// Each assignment runs Show or Hide on that ad.
				_adList.ForEach(delegate(Ad _ad) {
					_ad.Visible = _allAdsVisible;
				});
			}
		}
		
		public List<Ad> AdList {
			get { return _adList; }
		}
		
		protected override void Awake () {
			
			if(iPadAdmobID == null) UnityEngine.Debug.LogWarning("iPadAdmobID not specified!");
			if(iPhoneAdMobID == null) UnityEngine.Debug.LogWarning("iPhoneAdMobID not specified!");
		}
		
		public void AddAd(Ad _ad)
		{
			if(_ad == null)
				return;
			
			// Ad does not override Equals, so this is a reference check.
			if(!_adList.Contains(_ad))
				_adList.Add(_ad);
		}
		
		public void RemoveAllAds()
		{
			// Walks a copy, because Ad.Destroy removes the ad from _adList while the loop is
			// running.
			new List<Ad>(_adList).ForEach(delegate(Ad _ad) {
				_ad.Destroy();
			});
		}
		
		public Ad GetLastAd()
		{
			// A null result makes a new Ad start at id 0.
			if (_adList.Count > 0) {
				return _adList[AdList.Count - 1];
			}
			return null;
		}
		#endregion

	}
}
