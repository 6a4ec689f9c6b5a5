/*
 * Lists analytics event types; ZERO0 has value zero, the default.
 */
namespace GaldaLin.Analytics.Implementation
{
	public enum AnalyticsEventType
	{
		ZERO0,
		USER_HASH,
		Integer1,
		Float1,
		Float3,
	}
}
