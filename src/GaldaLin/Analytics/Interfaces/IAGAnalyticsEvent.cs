namespace GaldaLin.Analytics.Interfaces
{
	/// <summary>
	/// What the back ends read from an event: its name and its value.
	/// </summary>
	public interface IAGAnalyticsEvent
	{
		string name { get; }
		float value { get; }
	}
}
