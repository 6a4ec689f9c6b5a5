using System;
using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// The windows below this object, inactive ones included. A window is open while its object is
	/// active, however it was closed; one is open at a time.
	/// </summary>
	public class Windows : MonoBehaviour
	{
		Window[] windows = new Window[0];

		void Awake()
		{
			windows = GetComponentsInChildren<Window>(true);
		}

		// Opens the window of that type, closing another open one first.
		public void ShowWindow(WindowType type, Action onShown = null, Action onHidden = null)
		{
			Window window = Find(type);
			if (window == null)
			{
				Debug.LogWarning("No window " + type);
				return;
			}
			if (!window.gameObject.activeSelf)
				CloseWindow();
			window.onHidden = onHidden;
			window.ShowWindow(true, onShown);
		}

		// Closes the open window; the windows' close buttons send this.
		public void CloseWindow()
		{
			foreach (Window window in windows)
			{
				if (IsOpen(window))
					window.ShowWindow(false, null);
			}
		}

		public bool WindowOpened()
		{
			foreach (Window window in windows)
			{
				if (IsOpen(window))
					return true;
			}
			return false;
		}

		public bool WindowOpened(WindowType type)
		{
			return IsOpen(Find(type));
		}

		// A window of that type exists and none is open.
		public bool WindowAvailable(WindowType type)
		{
			return Find(type) != null && !WindowOpened();
		}

		Window Find(WindowType type)
		{
			foreach (Window window in windows)
			{
				if (window != null && window.windowType == type)
					return window;
			}
			return null;
		}

		static bool IsOpen(Window window)
		{
			return window != null && window.gameObject.activeSelf;
		}
	}
}
