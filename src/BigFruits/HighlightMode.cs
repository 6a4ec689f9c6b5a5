/*
 * Lists highlight modes; none is zero, so it is the default.
 */
using UnityEngine;

namespace BigFruits
{
	public enum HighlightMode
	{
		none,
		upDown,
		shakeRotate,
		pulse,
		lightUp,
		lightUpFast,
		shake,
	}
}
