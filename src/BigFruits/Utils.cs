using System;
using System.Globalization;
using UnityEngine;

namespace BigFruits
{
	public static class Utils
	{
		// How dates are kept in the prefs, e.g. "2026-12-13 15:04:05".
		private const string dateFormat = "yyyy-MM-dd HH:mm:ss";

		public static bool GetBoolPref(string key, bool defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public static void SetBoolPref(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		// A missing or unreadable date reads as DateTime.MinValue.
		public static DateTime LoadDateTime(string key)
		{
			DateTime result;
			if (DateTime.TryParse(PlayerPrefs.GetString(key, ""), CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
				return result;
			return DateTime.MinValue;
		}

		public static void SaveDateTime(string key, DateTime value)
		{
			PlayerPrefs.SetString(key, value.ToString(dateFormat, CultureInfo.InvariantCulture));
		}

		// The nearest multiple of step, a midpoint away from zero: (25, 10) gives 30.
		public static int RoundToNumber(int value, int step)
		{
			if (step == 0)
				return value;
			return (int)Math.Round((double)value / step, MidpointRounding.AwayFromZero) * step;
		}

		// Plain digits: 12 reads "12".
		public static string GetNumber(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		// Digits in groups of three: 1500 reads "1,500".
		public static string GetNumberWithSign(int value)
		{
			return value.ToString("#,0", CultureInfo.InvariantCulture);
		}

		// The component on the active object of that name, or null.
		public static T FindObjectByComponent<T>(string name) where T : Component
		{
			GameObject go = GameObject.Find(name);
			if (go == null)
				return null;
			return go.GetComponent<T>();
		}
	}
}
