using System.Runtime.CompilerServices;
using UnityEngine;

namespace BigFruits
{
	public static class Assert
	{
		// Logs an error naming the reference when it is null or destroyed.
		public static void IsAssigned(Object obj, [CallerArgumentExpression("obj")] string what = null)
		{
			if (obj == null)
				Debug.LogError((string.IsNullOrEmpty(what) ? "A reference" : what) + " is not assigned");
		}
	}
}
