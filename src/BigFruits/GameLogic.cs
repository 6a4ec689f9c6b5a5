/*
 * Holds the game's win-probability settings and tunes them from the player's state, which it reads
 * through gm. LoadGame fills the values from XML, and LoadMachine can then override win.
 * RefreshValues later replaces the global and weak-symbol values based on level, credits and
 * maximum bet, and calls gm.SetWeakSymbolsProbs after each change. Free drops the gm reference,
 * after which RefreshValues and the Actual getters cannot be used.
 */
using UnityEngine;
using System.Xml.Linq;

namespace BigFruits
{
	public class GameLogic: ProbabilityReader, IXmlInfo
	{
		private GameManager gm;

		public GameLogic (GameManager gam)
		{
			gm = gam;
		}

		public float globalWin { get; private set; }	// globalne prawdopodobienstwo jako kazdy symbol ma takie samo prawdpodobienstwo wystapienia za wyjatkiem weakCoeficient jaki jest...
		public float globalWinSpin { get; private set; }	// globalne prawdopodobienstwo zblizone do globalWin i taki sam bez przypisywania specjalnych wartosci na sztywno
		public float globalWinSpecial { get; private set; }	// globalna prawdopodobienstwo wygrania niektorych specjalnych bonusow lub darmowych gier
		public float weakCoefficient { get; private set; }	// stosunek prawdopodobienstwa kazdego symboli do wystepujacych slabych symboli
		public int weakSymbolsNumber { get; private set; }	// liczba slabych symboli
		public float win { get; private set; }		// prawdopodobienstwo wygranej
		/// <summary>
		/// Example: a win of 0.25 gives 0.75.
		/// </summary>
		public float lostProbability { get { return 1f - win; } }	// prawdopodobienstwo przegranej

		/// <summary>
		/// These read from gm on every access, so they reflect the state at the moment of the call.
		/// </summary>
		private int ActualBet 		{ get { return gm.ActualBet; } }
		private int ActualMaxBet 	{ get { return gm.ActualMaxBet; } }
		private int ActualLevel 	{ get { return gm.ActualLevel; } }
		private int ActualCredits 	{ get { return gm.ActualCredits; } }
		private int ActualExperience{ get { return gm.ActualExperience; } }


		public void Load(XElement xel){
		}

		private float LoadFromPrefs(string prefName, float def){
			return PlayerPrefs.GetFloat (prefName, def);
		}

		private int LoadFromPrefsInt(string prefName, int def){
			return PlayerPrefs.GetInt (prefName, def);
		}

		public void LoadGame(XElement xel){
			if (xel == null)
				return;

			XElement prob = xel.Element ("probabilites");
			if (prob == null)
				return;
			
			globalWin 			= LoadValue(prob, "globalWin", 100f, 0.01f);
			globalWinSpin 		= LoadValue(prob, "globalWinSpin", 100f, 0.01f);
			globalWinSpecial 	= LoadValue(prob, "globalWinSpecial", 100f, 0.01f);
			weakCoefficient 	= LoadValue(prob, "weakCoefficient", 10, 1f);
			weakSymbolsNumber 	= (int) LoadValue(prob, "weakSymbolsNumber", 4, 1f);
			win                 = LoadValue(prob, "win",10,0.01f);
		}

		public void LoadMachine(XElement xel) {
			if (xel == null)
				return;

			XElement prob = xel.Element ("probabilites");
			if (prob == null)
				return;
			
			// Only a value above zero replaces win, and it is scaled by 0.01, so a read of 25
			// gives 0.25; the -1 default or zero keeps the earlier win.
			float winp  = LoadValue (prob, "win", -1f, 1f);
			if (winp > 0)
				win = winp * 0.01f;
		}


		public void RefreshValues() {
			// Baseline values that stay in place when none of the rules below match.
			globalWin = 0.95f;
			globalWinSpin = 0.95f;
			globalWinSpecial = 0.95f;
			weakCoefficient = 1f;
			weakSymbolsNumber = 3;
			RefreshWeakSymbols ();

			// Integer division gives how many maximum bets the credits cover; for example, 4500
			// credits at a maximum bet of 100 gives 45.
			int count = ActualCredits/ActualMaxBet;
			// The tiers are not exclusive, because each later matching block overwrites the
			// earlier one, so the highest threshold passed wins. With count 45 at level 10, the
			// blocks for more than 30 and more than 40 both run, ending at globalWin 0.9 and
			// weakCoefficient 1.5.
			if(ActualLevel <= 15)
			{
				if(count > 30)
				{
					globalWin = 0.95f;globalWinSpin = 0.95f;globalWinSpecial = 0.95f;
					weakCoefficient = 1.2f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 40)
				{
					globalWin = 0.9f;globalWinSpin = 0.95f;globalWinSpecial = 0.9f;
					weakCoefficient = 1.5f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 50)
				{
					globalWin = 0.8f;globalWinSpin = 0.9f;	globalWinSpecial = 0.8f;
					weakCoefficient = 3f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 60)
				{
					globalWin = 0.7f;globalWinSpin = 0.85f; globalWinSpecial = 0.7f;
					weakCoefficient = 4f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
			
				if(count > 70)
				{
					globalWin = 0.6f;globalWinSpin = 0.8f; globalWinSpecial = 0.6f;
					weakCoefficient = 4.5f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 80)
				{
					globalWin = 0.6f;globalWinSpin = 0.8f; globalWinSpecial = 0.5f;
					weakCoefficient = 5f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
			}
			else
			{
				// Above level 15 the same tiers start ten maximum bets lower, so a count of 45
				// already reaches globalWin 0.8 with weakCoefficient 3.
				if(count > 20)
				{
					globalWin = 0.95f;globalWinSpin = 0.95f; globalWinSpecial = 0.95f;
					weakCoefficient = 1.2f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 30)
				{
					globalWin = 0.9f;globalWinSpin = 0.95f; globalWinSpecial = 0.9f;
					weakCoefficient = 1.5f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 40)
				{
					globalWin = 0.8f;globalWinSpin = 0.9f; globalWinSpecial = 0.8f;
					weakCoefficient = 3f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 50)
				{
					globalWin = 0.7f;globalWinSpin = 0.85f; globalWinSpecial = 0.7f;
					weakCoefficient = 4f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 60)
				{
					globalWin = 0.6f;globalWinSpin = 0.8f; globalWinSpecial = 0.6f;
					weakCoefficient = 4.5f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
				
				if(count > 70)
				{
					globalWin = 0.6f;globalWinSpin = 0.8f; globalWinSpecial = 0.5f;
					weakCoefficient = 5f;
					weakSymbolsNumber = 3;
					RefreshWeakSymbols ();
				}
			}

			// These low-balance overrides run last and so replace any tier set above; level 3 with
			// 150 credits ends at globalWin 1, globalWinSpin 1.3 and globalWinSpecial 1.1.
			if(ActualLevel <= 4 && ActualCredits < 200)
			{
				globalWin = 1f;globalWinSpin = 1.3f;globalWinSpecial = 1.1f;
				weakCoefficient = 1f;
				weakSymbolsNumber = 3;
				RefreshWeakSymbols ();
			}
			
			
			// This check also applies on its own, for example at level 12 with 350 credits against
			// a maximum bet of 100, which is below four maximum bets.
			if(ActualLevel <= 19 && ActualCredits < ActualMaxBet*4)
			{
				globalWin = 1f;globalWinSpin = 1.3f;globalWinSpecial = 1.1f;
				weakCoefficient = 1f;
				weakSymbolsNumber = 3;
				RefreshWeakSymbols ();
			}
		}

		/// <summary>
		/// RefreshValues can call this several times in one run, once for the baseline and once for
		/// each matching block.
		/// </summary>
		private void RefreshWeakSymbols(){
			gm.SetWeakSymbolsProbs ();
		}

		public void Free ()
		{
			// After this, every Actual property and RefreshValues would dereference a null gm, so
			// call it only when the object is no longer used.
			gm = null;
		}
	}
}
