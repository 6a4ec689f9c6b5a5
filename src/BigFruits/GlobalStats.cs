/*
 * Keeps one integer per GlobalStatsConstants name in memory, loaded from and written back to
 * PlayerPrefs under the same names. LoadStats must run before enum-based reads, since values
 * starts empty. SaveStats flushes to disk only when asked, so callers can batch a single Save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BigFruits
{
	public class GlobalStats
	{
		private Dictionary<string, int> values;
		/// <summary>
		/// Enum.GetNames lists names in value order, so names[(int)stat] finds the right name only
		/// while the enum's values run 0, 1, 2 without gaps.
		/// </summary>
		private string[] names = Enum.GetNames(typeof(GlobalStatsConstants));
		
		public GlobalStats()
		{
			values = new Dictionary<string, int>(names.Length);
		}
		
		public void LoadStats()
		{
			values.Clear();
			for (int i = 0; i < names.Length; ++i)
			{
				values.Add(names[i], PlayerPrefs.GetInt(names[i], 0));
			}
		}

		public void SaveStats(bool saveToDisk = false)
		{
			for (int i = 0; i < names.Length; ++i)
			{
				PlayerPrefs.SetInt(names[i], values[names[i]]);
			}

			if (saveToDisk)
			{
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// Unknown names log an error and return -1, which callers must tell apart from a real
		/// count.
		/// </summary>
		public int GetStat(string statName)
		{
			if (values.ContainsKey(statName))
			{
				return values[statName];
			}

			Debug.LogError(string.Format("'{0}' is not a member of the GlobalStatsConstants enumeration.", statName));
			return -1;
		}

		public int GetStat(GlobalStatsConstants stat)
		{
			string statName = names[(int)stat];
			return values[statName];
		}

		public void SetStat(GlobalStatsConstants stat, int val)
		{
			string statName = names[(int)stat];
			if (values.ContainsKey(statName))
			{
				values[statName] = val;
			}
		}

		public void SetStatFromAnother(GlobalStatsConstants stat, GlobalStatsConstants fromStat)
		{
			string statName = names[(int)stat];
			if (values.ContainsKey(statName))
			{
				values[statName] = GetStat(fromStat);
			}
		}

		public void IncStat(GlobalStatsConstants stat, int am = 1)
		{
			string statName = names[(int)stat];
			if (values.ContainsKey(statName))
			{
				values[statName] += am;
			}
		}

		public bool IncStat(string statName, int am = 1)
		{
			if (values.ContainsKey(statName))
			{
				values[statName] += am;
				return true;
			}

			Debug.LogError(string.Format("'{0}' is not a member of the GlobalStatsConstants enumeration.", statName));
			return false;
		}

	}
}
