// Stand-in for LeanTween's tween description: one tween, set up by chained calls.
using System;
using UnityEngine;

public class LTDescr
{
	internal enum Kind
	{
		scale,
		rotateZ,
		move,
		value
	}

	internal GameObject target;
	internal Action<float> onUpdate;
	internal bool done;
	private Kind kind;
	private Vector3 from;
	private Vector3 to;
	private float time;
	private float passed;
	private LeanTweenType ease = LeanTweenType.linear;
	private int plays = 1;
	private bool pingPong;
	private bool backwards;
	private Action onComplete;

	internal LTDescr(GameObject target, Kind kind, Vector3 from, Vector3 to, float time)
	{
		this.target = target;
		this.kind = kind;
		this.from = from;
		this.to = to;
		this.time = time;
	}

	public LTDescr setEase(LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}

	// Plays the tween this many times; -1 forever.
	public LTDescr setRepeat(int repeat)
	{
		plays = repeat;
		return this;
	}

	// Goes to the end value and back, forever.
	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	internal void Advance(float dt)
	{
		passed += dt;
		while (time > 0f && passed >= time && Loops())
		{
			passed -= time;
			if (pingPong)
				backwards = !backwards;
			else if (plays > 1)
				plays--;
		}
		if (time > 0f && passed < time)
		{
			float ratio = passed / time;
			Apply(Sample(backwards ? 1f - ratio : ratio));
			return;
		}
		// The end: exactly on the to value (a punch back on its start), then the callback.
		done = true;
		Apply(ease == LeanTweenType.punch ? from : to);
		if (onComplete != null)
			onComplete();
	}

	private bool Loops()
	{
		return pingPong || plays < 0 || plays > 1;
	}

	private Vector3 Sample(float ratio)
	{
		if (ease == LeanTweenType.punch)
		{
			// A shake around the start, as large as the to value, dying out by the end.
			float shake = Mathf.Sin(ratio * 3f * Mathf.PI) * (1f - ratio);
			return from + to * shake;
		}
		if (ease == LeanTweenType.easeInOutQuad)
			ratio = ratio < 0.5f ? 2f * ratio * ratio : 1f - 2f * (1f - ratio) * (1f - ratio);
		return from + (to - from) * ratio;
	}

	private void Apply(Vector3 v)
	{
		Transform t = target.transform;
		if (kind == Kind.scale)
			t.localScale = v;
		else if (kind == Kind.move)
			t.position = v;
		else if (kind == Kind.rotateZ)
			t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, v.x);
		else if (onUpdate != null)
			onUpdate(v.x);
	}
}
