using System;
using System.Collections;
using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// The loading screen of a scene (object "loadingController", always active): its cover child
	/// hides the screen while the old scene is cleared and the next one loads.
	/// </summary>
	public class LoadingController : MonoBehaviour
	{
		// The child that covers the screen; hidden when the scene starts.
		public GameObject cover;

		// True from Show(true) until the next scene's loading controller starts.
		public static bool LoadingVisible { get; private set; }

		void Start()
		{
			LoadingVisible = false;
			if (cover != null)
				cover.SetActive(false);
		}

		/// <summary>
		/// Shows or hides the cover; a frame later (the cover drawn) runs clearScene, then loadScene.
		/// </summary>
		public void Show(bool show, Action clearScene, Action loadScene)
		{
			if (cover != null)
				cover.SetActive(show);
			LoadingVisible = show;
			StartCoroutine(RunNextFrame(clearScene, loadScene));
		}

		IEnumerator RunNextFrame(Action clearScene, Action loadScene)
		{
			yield return null;
			if (clearScene != null)
				clearScene();
			if (loadScene != null)
				loadScene();
		}
	}
}
