/*
 * Holds one win result as a mutable struct; both matrices default to null.
 */
using UnityEngine;

namespace BigFruits
{
	public struct WinInfo
	{
		public string found;
		public int index;
		public int length;
		public bool isWild;
		public float winValue;
		public bool specialCase;
		public int specialCaseType;
		public int[,] matrix;
		public int[,] winPositions;
	}
}
