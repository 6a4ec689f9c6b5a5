using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// A behaviour that reads the game manager. Not for OnDisable or OnDestroy: during a scene
	/// unload it would make a new manager.
	/// </summary>
	public class MonoBehaviourGM : MonoBehaviour
	{
		// The scene's manager, its config loaded on first use (Init returns at once after that).
		protected GameManager gm
		{
			get
			{
				GameManager manager = MonoSingleton<GameManager>.Instance;
				manager.Init();
				return manager;
			}
		}
	}
}
