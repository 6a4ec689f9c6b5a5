/*
 * Lists window kinds; none is zero, so an unset WindowType is none.
 */
using UnityEngine;

namespace BigFruits
{
	public enum WindowType
	{
		none,
		levelGongrats,
		winTable,
		riskGamePro,
		dailyBonus,
		store,
		machineInfo,
		settings,
		megaWin,
		chests,
		wheel,
		cards,  
		pots,   
		tip,    
		rock,   
		tomb,   
		faraon, 
		royal
	}
}
