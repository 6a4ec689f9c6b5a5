/*
 * Window for the daily bonus. Claiming pays the current day's credits and diamonds through
 * homeController and restarts the sequence. Rolling over only saves PlayerPrefs and closes the
 * window.
 */
using System;
using UnityEngine;
using WelsarioEngine;

namespace BigFruits
{
	public class DailyBonus : Window
	{
		public HomeController homeController;

		public tk2dUIItem claimButton;
		public tk2dUIItem rolloverButton;

		void Start()
		{
			Assert.IsAssigned(homeController);
			Assert.IsAssigned(claimButton);
			Assert.IsAssigned(rolloverButton);
		}

		private void Claim()
		{
			int actDay = gm.DailyBonusActDay;
			int credAm = gm.GetDailyBonus(gm.DailyBonusStartLevel, actDay);
			int diamAm = gm.GetDailyBonusDiamonds(actDay);
			homeController.AddDailyBonus(credAm, diamAm);

			//reset sequence
			gm.DailyBonusStartDate = DateTime.Now;
			// Claim passes DailyBonusStartLevel to GetDailyBonus, so the level stored here sets
			// the credit amount of the next claim.
			gm.DailyBonusStartLevel = gm.ActualLevel;
			gm.DailyBonusLastVisitDay = 0;
			PlayerPrefs.Save();
			ShowWindow(false);
		}

		private void Rollover()
		{
			PlayerPrefs.Save();
			ShowWindow(false);
		}

		private void EnableButtons(bool en)
		{
			claimButton.enabled = en;
			rolloverButton.enabled = en;
		}
	}
}
