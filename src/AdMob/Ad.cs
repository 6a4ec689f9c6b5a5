using UnityEngine;
using System.Collections.Generic;
using AdMob;


namespace AdMob
{
	public class Ad {

		private const string _classpath = "com.galdalin.android.google.admob.AdMobBanner";
		
		private AdAnchor _anchor;
		public int adID;
		private bool _adAdded = false;
		private bool _visible = true;
		
		public Ad(AdType _bannerType)
		{
			Setup(_bannerType, 0f, 0f);
		}
		
		public Ad(AdType _bannerType, float x, float y)
		{
			Setup(_bannerType, x, y);
		}
		
		public Vector3 position	{ get; set; }
		public Vector3 size { get; set;	}
		public AdType type { get; set; }
		
		public AdAnchor anchor {
			get { return _anchor; }
			set { _anchor = value; }
		}	
		
		/// <summary>
		/// Rebuilt on every read, with position as the min corner and position + size as the max
		/// corner. For example, position (0,0,0) and size (0.75,0.16,0) give a max of
		/// (0.75,0.16,0).
		/// </summary>
		public Bounds bounds {
			get {
				var bounds = new Bounds();
				bounds.SetMinMax(position, position+size);
				return bounds;
			}
		}
		
		public bool Visible {
			get { return _visible; }
			set
			{
				// The flag is stored before Show or Hide runs, so Visible reports the requested
				// state even when Show falls back to Hide.
				_visible = value;
				if(_visible)
					Show();
				else
					Hide();
			}
		}
		
		private void Setup(AdType _bannerType, float _x, float _y)
		{
			type = _bannerType;
			// The next id after the last listed ad, so no two live ads share a banner.
			Ad _last = AdController.GetInstance().GetLastAd();
			adID = _last != null ? _last.adID + 1 : 0;
			
			if(AdController.adSenseEnabled)
			{
				Show();
			}
			else
			{
				Hide();
			}
			
			
			// Every constructed Ad registers itself, even when ads are disabled. AddAd skips
			// duplicates.
			AdController.GetInstance().AddAd(this);
		}
		
		public void Show()
		{
			// While ads are disabled, a Show request is turned into Hide.
			if(!AdController.adSenseEnabled)
			{
				Hide();
				return;
			}
			
			#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaObject j = new AndroidJavaObject(_classpath);
			// The plug-in's banner is created on the first Show.
			if(!_adAdded)
			{
				j.CallStatic("addBanner", adID, type.ToString());
				_adAdded = true;
			}
			j.CallStatic("showBanner", adID);
			#endif
		}
		
		public void RequestNewAd(AdType _bannerType)
		{
			if(!AdController.adSenseEnabled)
				return;
			
			type = _bannerType;
			#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaObject j = new AndroidJavaObject(_classpath);
			j.CallStatic("requestNewBanner", adID, _bannerType.ToString());
			#endif
		}
		
		public void Translate(float x, float y)
		{
			if(!AdController.adSenseEnabled)
				return;
			
			#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaObject j = new AndroidJavaObject(_classpath);
			j.CallStatic("translateBanner", adID, x, y);
			#endif
			
			// Viewport x and y run from 0 to 1, starting at the bottom-left. This needs a camera
			// tagged MainCamera.
			position = Camera.main.ViewportToWorldPoint(new Vector3(x, y));
		}
		
		public void Resize(float x, float y)
		{
			if(!AdController.adSenseEnabled)
				return;
			
			#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaObject j = new AndroidJavaObject(_classpath);
			j.CallStatic("resizeBanner", adID, x, y);
			#endif
			size = new Vector3(x, y);
		}
		
		public void Hide()
		{
			#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaObject j = new AndroidJavaObject(_classpath);
			if(_adAdded)
				j.CallStatic("hideBanner", adID);
			#endif
		}
		
		/// <summary>
		/// This only unregisters the ad, and does nothing when no controller exists.
		/// </summary>
		public void Destroy()
		{
			if(!AdController.IsNull)
			{
				var adList = AdController.GetInstance().AdList;
				if(adList.Contains(this))
					adList.Remove(this);
			}
		}
	}
}
