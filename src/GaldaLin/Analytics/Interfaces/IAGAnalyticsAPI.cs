namespace GaldaLin.Analytics.Interfaces
{
	/// <summary>
	/// An analytics back end that AGAnalytics pushes events to.
	/// </summary>
	public interface IAGAnalyticsAPI
	{
		void PushEvent(IAGAnalyticsEvent _event);
	}
}
