/*
 * Settings asset that picks an analytics backend from _prefferedAPI and forwards events to it.
 * OnEnable starts MAT when EnableMAT is set and then builds the backend. The API getter also
 * builds the backend lazily if PushEvent runs before that. PushEvent sends an event only when the
 * build settings allow submission.
 */
using UnityEngine;
using GaldaLin.Analytics.Interfaces;
using GaldaLin.Analytics.Implementation.NONE;
using GaldaLin.Analytics.Implementation.GameAnalytics;
using Analytics.API.Flurry;
using System;

namespace GaldaLin.Analytics{	
	public class AGAnalytics : AutoSerializedAsset<AGAnalytics>  {
		
		#region inspector variables
		[SerializeField]
		public AGAnalyticsAPITypes _prefferedAPI = AGAnalyticsAPITypes.NONE;
		
		[SerializeField]
		public string GoogleAnalyticsId = string.Empty;
		[SerializeField]
		public string AdwordsAnalyticsId = string.Empty;
		[SerializeField]
		public string AdwordsLabel = string.Empty;
		[SerializeField]
		public string AdwordsValue = string.Empty;
		[SerializeField]
		public bool EnableMAT = true;
		[SerializeField]
		public string MAT_ADV_ID = string.Empty;
		[SerializeField]
		public string MAT_CONVERSION_KEY = string.Empty;
		
		#endregion inspector variables
		
		#region private or protected variables
		private IAGAnalyticsAPI _api;
		#endregion private or protected variables
		
		/// <summary>
		/// Gets the AG analytics API.
		/// </summary>
		/// <value>The API.</value>
		IAGAnalyticsAPI API
		{
			get {
				// Lazy creation covers a PushEvent that arrives before OnEnable.
				if (_api==null)
					InitializeAPI();
				return _api;
			}
			set 
			{
				// Replacing a backend is allowed, but it is logged as an error. This happens when
				// OnEnable runs after the getter has already built one.
				if (_api != null) 
				{
					Debug.LogError("Warning: " + _api.GetType().Name + " Analytics API was already in use, but now it was changed to: " + value.GetType().Name + ".");	
				}
				
				_api=value;
			}
		}
		
		public string FlurryAPIKey;

		#region inspector & unity functions
		/// <summary>
		/// Pushs the event to analytics
		/// </summary>
		public void PushEvent( IAGAnalyticsEvent _event)
		{
			try
			{
				// Null events are logged and never reach the backend.
				if (_event!=null)
				{
					// The flag is checked on every push, not cached.
					if (AGBuildSettings.Asset.submitAnalyticsEvents)
					{
						API.PushEvent(_event);
					}
				}
				else
				{
						Debug.LogError("ERROR ! AGAnalytics -> pushing null event.");
				}
			}
			catch (System.InvalidCastException ex)
			{
				// Only InvalidCastException is handled here. Other exceptions from the backend
				// reach the caller.
				Debug.LogError("Error while pushing analytics event: "+ex);
			}
		}
		
		void OnEnable()
		{
			if(!string.IsNullOrEmpty(GoogleAnalyticsId))
			{
				Debug.Log("Starting GoogleAnalytics...");
			}
			
			if(EnableMAT)
			{
				// A failure in MAT setup is logged and does not stop the backend setup below.
				try
				{
					Debug.Log("Initializing MAT started");
					MATBinding.Init(MAT_ADV_ID, MAT_CONVERSION_KEY);
					MATBinding.SetUserId(GA.API.GenericInfo.UserID);
					MATBinding.MeasureSession();
					Debug.Log("Initializing MAT finished.");
				} catch(Exception ex)
				{
					Debug.LogException(ex);
				}
			}
			
			// Runs on every enable, so re-enabling builds a fresh backend through the logging
			// setter.
			InitializeAPI();
			
		}
		
		private void InitializeAPI()
		{
			switch (_prefferedAPI) 
			{
			case AGAnalyticsAPITypes.NONE:
				API = new NONEAPIImpl();
				break;
				
			case AGAnalyticsAPITypes.Flurry:
				API = new FlurryAPIImpl();
				break;
				
			case AGAnalyticsAPITypes.GameAnalytics:
				API = new GameAnalyticsAPIImpl();
				break;
			}
		}		
		#endregion inspector & unity functions
	}
}
