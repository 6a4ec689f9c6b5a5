// Stand-in for 2D Toolkit's clipped sprite: a sprite showing only part of itself.
using UnityEngine;

public class tk2dClippedSprite : tk2dSprite
{
	// The shown part, in fractions of the sprite (0..1).
	[SerializeField]
	private Rect clipRect = new Rect(0f, 0f, 1f, 1f);

	public Rect ClipRect
	{
		get { return clipRect; }
		set { clipRect = value; }
	}
}
