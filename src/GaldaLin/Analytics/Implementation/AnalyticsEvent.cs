/*
 * Holds one event's name and float value, both fixed at construction, for the analytics back ends
 * to read; its type is always Float1.
 */
using GaldaLin.Analytics.Interfaces;

namespace GaldaLin.Analytics.Implementation
{
	/// <summary>
	/// A named event with one float value.
	/// </summary>
	public class AnalyticsEvent : IAGAnalyticsEvent
	{
		private string _name;
		private float _value;

		public AnalyticsEvent(string name, float value)
		{
			_name = name;
			_value = value;
		}

		public AnalyticsEventType type
		{
			get { return AnalyticsEventType.Float1; }
		}

		public string name
		{
			get { return _name; }
		}

		public float value
		{
			get { return _value; }
		}
	}
}
