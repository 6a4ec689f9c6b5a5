using System;
using System.Xml.Linq;
using UnityEngine;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// One machines/mch entry of game.xml: how the machine shows on the home strip, when it
	/// unlocks, its bet cap, its asset file (machine + assetNum) and its bonus game.
	/// </summary>
	public class MachineInfo
	{
		public int machineNumber;
		public string name;
		public string banner;
		public string homeSpriteName;
		public int unlockLevel;
		public int maxBet;
		public int assetNum;
		public WindowType windowType;
		public string bonusGame;
		public bool comingSoon;
		// A level bonus tile before the machine when above zero, claimable from bonusUnlockLevel.
		public int bonus;
		public int bonusUnlockLevel;
		public bool specialGame;

		public MachineInfo(int num, XElement el)
		{
			machineNumber = num;
			name = el.StringAttribute("name", string.Empty);
			banner = el.StringAttribute("banner", string.Empty);
			homeSpriteName = el.StringAttribute("homeSprite", string.Empty);
			unlockLevel = el.IntAttribute("unlockLevel", 1);
			maxBet = el.IntAttribute("maxBet", 1);
			assetNum = el.IntAttribute("assetNum", num);
			bonusGame = el.StringAttribute("bonusGame", string.Empty);
			comingSoon = el.IntAttribute("comingSoon", 0) != 0;
			bonus = el.IntAttribute("bonus", 0);
			bonusUnlockLevel = el.IntAttribute("bonusUnlockLevel", unlockLevel);
			specialGame = el.IntAttribute("specialGame", 0) != 0;

			string type = el.StringAttribute("windowType", "none");
			if (Enum.IsDefined(typeof(WindowType), type))
			{
				windowType = (WindowType)Enum.Parse(typeof(WindowType), type);
			}
			else
			{
				Debug.LogError("MachineInfo: unknown window type " + type + " for machine " + num);
				windowType = WindowType.none;
			}
		}
	}
}
