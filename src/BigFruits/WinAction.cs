/*
 * Lists four win actions; force is zero, the default.
 */
using UnityEngine;

namespace BigFruits
{
	public enum WinAction
	{
		force,
		spin,
		/// <summary>
		/// The @ prefix lets the keyword global be a member name.
		/// </summary>
		@global,
		special,
	}
}
