namespace BigFruits
{
	/// <summary>
	/// Values are implicit and consecutive from 0, so inserting or reordering a member shifts the
	/// number of every counter after it.
	/// </summary>
	public enum GlobalStatsConstants
	{
		//main stats
		SPINS,
		WINS,
		
		//global spins or wins
		LAST_WIN_SPIN,
		
		//double click
		DOUBLE_CLICK,
		
		//special bets
		BET_MAX_SPINS,
		BET_MAX_SPINS_ROUGH,
		BET_MIN_SPINS_ROUGH,
		
		//global credits
		CREDITS_NO_CREDITS,
		CREDITS_BUY,
		
		//scatter symbols
		SCATTERS_WILD_LAST_SPIN,
		SCATTERS_DIAMOND_LAST_SPIN,
		SCATTERS_SPECIAL_LAST_SPIN,
		
		SCATTERS_DIAMONDS,
		SCATTERS_SPECIAL,
		
		//risk game stats
		RISK_GAME_SHOWN,
		RISK_GAME_PLAYED,
		RISK_GAME_WINS,
		
		RISK_GAME_LOW_RISK,
		RISK_GAME_MED_RISK,
		RISK_GAME_HIGH_RISK,
		
		//bonus game stats
		BONUS_GAME_SHOWN,
		BONUS_GAME_PLAYED,
		BONUS_GAME_LAST_SPIN,
		
		//mystery
		MYSTERY_WIN,
		
		//machine stats
		MACHINE1_SPINS,
		/// <summary>
		/// The machine counters are consecutive: MACHINE1_SPINS + 1 equals MACHINE2_SPINS, and
		/// MACHINE1_SPINS + 14 equals MACHINE15_SPINS.
		/// </summary>
		MACHINE2_SPINS,
		MACHINE3_SPINS,
		MACHINE4_SPINS,
		MACHINE5_SPINS,
		MACHINE6_SPINS,
		MACHINE7_SPINS,
		MACHINE8_SPINS,
		MACHINE9_SPINS,
		MACHINE10_SPINS,
		MACHINE11_SPINS,
		MACHINE12_SPINS,
		MACHINE13_SPINS,
		MACHINE14_SPINS,
		MACHINE15_SPINS,
	}
}
