using GaldaLin.Analytics.Interfaces;

namespace GaldaLin.Analytics.Implementation.GameAnalytics
{
	/// <summary>
	/// Sends each event to GameAnalytics as a design event.
	/// </summary>
	public class GameAnalyticsAPIImpl : IAGAnalyticsAPI
	{
		public void PushEvent(IAGAnalyticsEvent _event)
		{
			GA.API.Design.NewEvent(_event.name, _event.value);
		}
	}
}
