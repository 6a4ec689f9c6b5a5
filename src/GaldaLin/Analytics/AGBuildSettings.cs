using UnityEngine;
using System;

namespace GaldaLin.Analytics{
	/// <summary>
	/// Per-build flags asset. AdMobEnabled drives AdController.adSenseEnabled, and
	/// submitAnalyticsEvents gates AGAnalytics.PushEvent.
	/// </summary>
	public class AGBuildSettings : AutoSerializedAsset<AGBuildSettings> {		
		
		/// <summary>
		/// The targeted app store for this build.
		/// </summary>
		[SerializeField]
		public string targetedAppStore;
		/// <summary>
		/// if false, analytics events are not pushed in this build.
		/// </summary>
		[SerializeField]
		private bool _submitAnalyticsEvents;
		/// <summary>
		/// if false, notification features are disabled in this build.
		/// </summary>
		[SerializeField]
		private bool _enableNotifications;
		/// <summary>
		/// if false, cheats are disabled in this build.
		/// </summary>
		[SerializeField]
		private bool _enableCheats;
		/// <summary>
		/// The review link to be used.
		/// </summary>
		[SerializeField]
		private string _appReviewLink;
		/// <summary>
		/// The last build version.
		/// </summary>
		[SerializeField]
		private int _lastBuildId;
		/// <summary>
		/// The time when last build was released.
		/// </summary>
		[SerializeField]
		private string _lastBuildTime;
		/// <summary>
		/// Is AdMob enabled?
		/// </summary>
		public bool AdMobEnabled = true;
		
		
		#region getters / setters
		/// <summary>
		/// Gets a value indicating whether this <see cref="GaldaLin.Analytics.AGBuildSettings"/> submit analytics events.
		/// </summary>
		/// <value><c>true</c> if submit analytics events; otherwise, <c>false</c>.</value>
		public bool submitAnalyticsEvents {
			get { return _submitAnalyticsEvents; }
		}
		/// <summary>
		/// Gets a value indicating whether this <see cref="GaldaLin.Analytics.AGBuildSettings"/> notifications are enabled.
		/// </summary>
		/// <value><c>true</c> if this notifications enabled; otherwise, <c>false</c>.</value>
		public bool areNotificationsEnabled {
			get { return _enableNotifications; }
		}
		/// <summary>
		/// Gets a value indicating whether this <see cref="GaldaLin.Analytics.AGBuildSettings"/> cheats are enabled.
		/// </summary>
		/// <value><c>true</c> if cheats enabled; otherwise, <c>false</c>.</value>
		public bool areCheatsEnabled {
			get { return _enableCheats; }
		}
		
		/// <summary>
		/// The review link is the only setting with a public setter. The other serialized fields
		/// are read-only from code.
		/// </summary>
		public string appReviewLink {
			get { return _appReviewLink; }
			set { _appReviewLink = value; }
		}
		
		public int lastBuildId {
			get {return _lastBuildId;}
		}
		
		public DateTime lastBuildTime {
			// TryParse uses the current culture. A missing or unparseable value yields the current
			// UTC time, so the result differs on each read.
			get { DateTime _dt; if (!DateTime.TryParse(_lastBuildTime, out _dt)) _dt = DateTime.UtcNow; return _dt; }
		}
		
		#endregion getters / setters
	}
}
