// Stand-in for 2D Toolkit's sprite collection: the sprite names only, filled by the scene (no art).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	// The sprite's index in the collection, or the default when it has no such sprite.
	public int GetSpriteIdByName(string name, int defaultValue)
	{
		int id = spriteNames.IndexOf(name);
		return id < 0 ? defaultValue : id;
	}
}
