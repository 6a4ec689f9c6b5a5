/*
 * Unity controller for the game screen: it sets audio volume from a saved sound setting, saves
 * stats through gm on quit or pause, and returns to the home scene.
 */
using UnityEngine;

namespace BigFruits
{
	public class GameController : MonoBehaviourGM
	{
		// prefab globals
		public Windows windows;

		private LoadingController loading;

		public GameController ()
		{
		}



		void Start ()
		{
			Assert.IsAssigned (windows);
		}
		
		void Awake() {
			// Sounds default to on when the preference was never saved, and volume is either full
			// or silent.
			bool sounds = Utils.GetBoolPref ("settings_sounds", true);
			AudioListener.volume = sounds ? 1 : 0;

			// get loading controller
			GameObject lo = GameObject.Find ("loadingController");
			if (lo)
				loading = lo.GetComponent<LoadingController> ();
		}
		
		void OnApplicationQuit(){
			gm.SaveStats (true);
		}

		void OnApplicationPause(bool pauseStatus) {
			if (pauseStatus) {
				gm.SaveStats (true);
			}
		}

		void GoHome() {
			// Any pending win is added to credits before saving, so the saved stats include it.
			if (gm.ActualWin > 0) {
				gm.IncActualCredits (gm.ActualWin);
			}
			gm.SaveStats (true);

			if (loading)
				loading.Show (true, DoDestroyGame, DoLoadHome);
			else
				Application.LoadLevel ("home");
		}

		void DoDestroyGame(){
			GameObject win = GameObject.Find ("windows");
			if (win)
				Destroy (win);

			GameObject game = GameObject.Find ("game");
			if (game)
				Destroy (game);
			
		}

		void DoLoadHome(){
			Application.LoadLevel ("home");
		}

		void BuyItems() {
			windows.ShowWindow (WindowType.store, null, null);
		}
	}
}
