/*
 * One day tile in the daily bonus window. Each time the tile is enabled, it reads the current
 * streak day from gm and shows this day's coin and diamond rewards. Days before the current day
 * get the done icon and sprite. The current day pulses and is labelled "Today", and the next day
 * is labelled "Tomorrow". Day 5 keeps its own sprite and status text.
 */
using UnityEngine;
using BigFruits;

namespace BigFruits
{
	public class DailyBonusDay : MonoBehaviourGM
	{
		public enum DayType { done, today, tomorrow, none, bigBonus }

		public int day;
		public tk2dTextMesh dayText;
		public tk2dTextMesh coinText;
		public tk2dTextMesh diamondText;
		public GameObject diamondsGroup;
		public GameObject doneIcon;
		public tk2dTextMesh statusText;
		public GameObject nextIcon;

		//icons
		tk2dSprite sprite;
		Highlight highlight;

		//sprite names
		string spriteDone = "day01";
		string spriteToday = "day03";
		string spriteWaiting = "day02";

		void Start()
		{
			Assert.IsAssigned(dayText);
			Assert.IsAssigned(coinText);
			Assert.IsAssigned(diamondText);
			Assert.IsAssigned(diamondsGroup);
			Assert.IsAssigned(doneIcon);
			Assert.IsAssigned(statusText);
		}

		void Awake()
		{
			// Awake runs before Start, so dayText is used here before Start's assertions check it.
			dayText.text = "Day " + day;

			sprite = gameObject.GetComponent<tk2dSprite>();
			Assert.IsAssigned(sprite);

			highlight = gameObject.GetComponent<Highlight>();
			Assert.IsAssigned(highlight);
		}

		void OnEnable()
		{
			int actDay = gm.DailyBonusActDay;
			int coins = gm.GetDailyBonus(gm.DailyBonusStartLevel, day);
			int diamonds = gm.GetDailyBonusDiamonds(day);
			SetDayWinValues(coins, diamonds);
			// Example with actDay 3: day 2 is done, day 3 is today and pulses, day 4 shows
			// "Tomorrow", and day 6 shows no status text.
			doneIcon.SetActive(day < actDay);
			if (nextIcon)
			{
				nextIcon.SetActive(day == actDay);
				// The icon is moved up to the tile's parent, so it becomes a sibling of the tile
				// rather than its child.
				nextIcon.transform.parent = gameObject.transform.parent;
			}

			if (day == actDay)
				highlight.StartEffect(HighlightMode.pulse);
			
			if (day == 5)
				return;

			//status
			if (day == actDay)
				sprite.SetSprite(spriteToday);
			else if (day < actDay)
				sprite.SetSprite(spriteDone);
			else
				sprite.SetSprite(spriteWaiting);
			
			//text
			bool visible = true;
			// Status text is shown only for actDay and actDay + 1.
			if (day < actDay || day >= actDay + 2)
				visible = false;
			statusText.SetActive(visible);
			if (statusText.gameObject.activeSelf)
			{
				if (day == actDay)
					statusText.text = "Today";
				else if (day == (actDay + 1))
					statusText.text = "Tomorrow";
				else
					statusText.text = string.Empty;
			}
		}

		public void SetDayWinValues(int coins, int diamonds)
		{
			coinText.text = "+" + Utils.GetNumberWithSign(coins);
			// The diamond group stays hidden when the day gives no diamonds.
			diamondsGroup.SetActive(diamonds != 0);
			if (diamondsGroup.activeSelf)
				diamondText.text = "+" + Utils.GetNumber(diamonds);
		}
	}
}
