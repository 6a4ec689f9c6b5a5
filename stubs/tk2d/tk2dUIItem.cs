// Stand-in for 2D Toolkit's UI item: a button that raises OnClick and sends its method to a target.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	// The object, and the method name, a click is sent to (wired in the scene).
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	// A click, as the UI camera would give one; none while disabled or inactive.
	public void SimulateClick()
	{
		if (!enabled || !gameObject.activeInHierarchy)
			return;
		if (OnClick != null)
			OnClick();
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}
