// Stand-in for the LeanTween plug-in: starts and cancels tweens; an updater object kept across
// scenes advances them every frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInOutQuad,
	punch
}

public static class LeanTween
{
	private static LeanTweenUpdater updater;

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Add(new LTDescr(gameObject, LTDescr.Kind.scale, gameObject.transform.localScale, to, time));
	}

	// Turns the object about z (localEulerAngles.z) to the angle.
	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Vector3 from = new Vector3(gameObject.transform.localEulerAngles.z, 0f, 0f);
		return Add(new LTDescr(gameObject, LTDescr.Kind.rotateZ, from, new Vector3(to, 0f, 0f), time));
	}

	// Moves the object's world position.
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		return Add(new LTDescr(gameObject, LTDescr.Kind.move, gameObject.transform.position, to, time));
	}

	// Calls the callback with the eased value each frame.
	public static LTDescr value(GameObject gameObject, Action<float> callback, float from, float to, float time)
	{
		LTDescr d = new LTDescr(gameObject, LTDescr.Kind.value, new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f), time);
		d.onUpdate = callback;
		return Add(d);
	}

	// Stops every tween of the object where it is, without its end callback.
	public static void cancel(GameObject gameObject)
	{
		if (updater == null)
			return;
		foreach (LTDescr d in updater.tweens)
		{
			if (ReferenceEquals(d.target, gameObject))
				d.done = true;
		}
		updater.tweens.RemoveAll(IsDone);
	}

	private static LTDescr Add(LTDescr d)
	{
		// A new updater when there is none yet or the old one was destroyed.
		if (updater == null)
		{
			GameObject go = new GameObject("LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(go);
			updater = go.AddComponent<LeanTweenUpdater>();
		}
		updater.tweens.Add(d);
		return d;
	}

	internal static bool IsDone(LTDescr d)
	{
		return d.done;
	}
}

// Advances the tweens by the frame's time; those whose object is destroyed are dropped.
internal class LeanTweenUpdater : MonoBehaviour
{
	internal List<LTDescr> tweens = new List<LTDescr>();

	private void Update()
	{
		// A callback may cancel or start tweens, so the list is walked as a copy.
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.done)
				continue;
			if (d.target == null)
				d.done = true;
			else
				d.Advance(Time.deltaTime);
		}
		tweens.RemoveAll(LeanTween.IsDone);
	}
}
