using UnityEngine;
using GaldaLin.Analytics.Interfaces;

namespace GaldaLin.Analytics.Implementation.NONE
{
	/// <summary>
	/// No back end: the event is only logged.
	/// </summary>
	public class NONEAPIImpl : IAGAnalyticsAPI
	{
		public void PushEvent(IAGAnalyticsEvent _event)
		{
			Debug.Log("Analytics event (no backend): " + _event.name + " = " + _event.value);
		}
	}
}
