using System;
using System.Collections.Generic;
using UnityEngine;

namespace BigFruits
{
	public static class Extensions
	{
		// The last item, or the default for an empty list.
		public static T LastItem<T>(this List<T> list)
		{
			return list.Count > 0 ? list[list.Count - 1] : default(T);
		}

		// Runs the action on each direct child.
		public static void ActionOnChilds(this GameObject go, Action<GameObject> action)
		{
			foreach (Transform child in go.transform)
				action(child.gameObject);
		}

		public static void SetActive(this Component component, bool active)
		{
			component.gameObject.SetActive(active);
		}

		public static void SetLocalPositionX(this GameObject go, float x)
		{
			Vector3 pos = go.transform.localPosition;
			pos.x = x;
			go.transform.localPosition = pos;
		}

		public static tk2dSprite Get2dSprite(this GameObject go)
		{
			return go.GetComponent<tk2dSprite>();
		}

		/// <summary>
		/// Counts the label from one number to another over the time, in groups of three digits,
		/// then calls onEnd.
		/// </summary>
		public static void AnimateTextMeshWithSign(this tk2dTextMesh textMesh, float time, int from, int to, Action onEnd)
		{
			LeanTween.value(textMesh.gameObject, delegate(float v)
			{
				textMesh.text = Utils.GetNumberWithSign(Mathf.RoundToInt(v));
			}, from, to, time).setOnComplete(delegate
			{
				// Exact, where a float would round a large number.
				textMesh.text = Utils.GetNumberWithSign(to);
				if (onEnd != null)
					onEnd();
			});
		}

		#region camera anchor
		public static void SetOffset(this tk2dCameraAnchor anchor, float x, float y)
		{
			anchor.AnchorOffsetPixels = new Vector2(x, y);
		}

		public static void SetOffsetX(this tk2dCameraAnchor anchor, float x)
		{
			anchor.AnchorOffsetPixels = new Vector2(x, anchor.AnchorOffsetPixels.y);
		}

		public static void Translate(this tk2dCameraAnchor anchor, float dx, float dy)
		{
			anchor.AnchorOffsetPixels = anchor.AnchorOffsetPixels + new Vector2(dx, dy);
		}
		#endregion
	}
}
