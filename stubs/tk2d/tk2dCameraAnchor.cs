// Stand-in for 2D Toolkit's camera anchor: places its object at the anchor (the origin) plus an offset in pixels.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
	[SerializeField]
	private Vector2 anchorOffsetPixels;

	// Setting it moves the object there at once; its depth stays.
	public Vector2 AnchorOffsetPixels
	{
		get { return anchorOffsetPixels; }
		set
		{
			anchorOffsetPixels = value;
			transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z);
		}
	}
}
