using System.Collections.Generic;
using System.Globalization;
using GaldaLin.Analytics.Interfaces;

namespace Analytics.API.Flurry
{
	/// <summary>
	/// Logs each event to Flurry, its value as the "value" parameter.
	/// </summary>
	public class FlurryAPIImpl : IAGAnalyticsAPI
	{
		public void PushEvent(IAGAnalyticsEvent _event)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters["value"] = _event.value.ToString(CultureInfo.InvariantCulture);
			FlurryAnalytics.LogEvent(_event.name, parameters);
		}
	}
}
