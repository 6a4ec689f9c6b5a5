using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// A window under the "windows" object: open while its object is active.
	/// </summary>
	public class Window : MonoBehaviourGM
	{
		public WindowType windowType;

		// Set by Windows.ShowWindow: runs once when the window next hides.
		internal System.Action onHidden;

		public virtual void ShowWindow(bool show, System.Action OnActionEnd = null)
		{
			gameObject.SetActive(show);
			if (OnActionEnd != null)
				OnActionEnd();
			if (!show && onHidden != null)
			{
				System.Action hidden = onHidden;
				onHidden = null;
				hidden();
			}
		}
	}
}
