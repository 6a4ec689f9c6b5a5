// Stand-in for the MAT (Mobile App Tracking) plug-in's binding: start, user id and session.
// Nothing is tracked; each call is printed.
using UnityEngine;

public static class MATBinding
{
	public static void Init(string advertiserId, string conversionKey)
	{
		Debug.Log("MAT Init: " + advertiserId + ", " + conversionKey);
	}

	public static void SetUserId(string userId)
	{
		Debug.Log("MAT SetUserId: " + userId);
	}

	public static void MeasureSession()
	{
		Debug.Log("MAT MeasureSession");
	}
}
