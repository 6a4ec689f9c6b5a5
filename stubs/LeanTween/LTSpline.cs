// Stand-in for LeanTween's spline: a Catmull-Rom curve through points[1]..points[n-2], the first and
// last points steering its ends only.
using System;
using UnityEngine;

public class LTSpline
{
	// Length samples per segment, for an even pace along the curve.
	private const int samples = 16;

	private Vector3[] pts;
	private int segments;
	private float[] lengths;

	public LTSpline(params Vector3[] pts)
	{
		this.pts = (Vector3[])pts.Clone();
		segments = Math.Max(pts.Length - 3, 0);
		lengths = new float[segments * samples + 1];
		Vector3 prev = Curve(0f);
		for (int i = 1; i < lengths.Length; i++)
		{
			Vector3 p = Curve((float)i / samples);
			lengths[i] = lengths[i - 1] + Vector3.Distance(prev, p);
			prev = p;
		}
	}

	// The point at that share (0..1) of the curve's length: 0 is points[1], 1 is points[n-2].
	public Vector3 point(float ratio)
	{
		if (pts.Length == 0)
			return Vector3.zero;
		float total = lengths[lengths.Length - 1];
		if (segments == 0 || total <= 0f || ratio <= 0f)
			return pts[Math.Min(1, pts.Length - 1)];
		if (ratio >= 1f)
			return pts[pts.Length - 2];
		float at = ratio * total;
		int i = 0;
		while (i < lengths.Length - 2 && lengths[i + 1] <= at)
			i++;
		float part = lengths[i + 1] - lengths[i];
		float f = part > 0f ? (at - lengths[i]) / part : 0f;
		return Curve((i + f) / samples);
	}

	// The curve at u from 0 to the number of segments; segment s runs from pts[s+1] to pts[s+2].
	private Vector3 Curve(float u)
	{
		if (segments == 0)
			return pts.Length > 1 ? pts[1] : Vector3.zero;
		int s = Math.Min((int)u, segments - 1);
		float t = u - s;
		Vector3 p0 = pts[s];
		Vector3 p1 = pts[s + 1];
		Vector3 p2 = pts[s + 2];
		Vector3 p3 = pts[s + 3];
		if (t <= 0f)
			return p1;
		if (t >= 1f)
			return p2;
		float t2 = t * t;
		float t3 = t2 * t;
		Vector3 sum = p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3;
		return sum * 0.5f;
	}
}
