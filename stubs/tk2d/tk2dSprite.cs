// Stand-in for 2D Toolkit's sprite: which sprite of which collection it shows.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	[SerializeField]
	private tk2dSpriteCollectionData collection;

	// The current sprite's name.
	public string spriteName;

	public tk2dSpriteCollectionData Collection
	{
		get { return collection; }
		set { collection = value; }
	}

	public bool SetSprite(string name)
	{
		return SetSprite(collection, name);
	}

	// A collection that lacks the name leaves the sprite as it was; with no collection the name is taken as is.
	public bool SetSprite(tk2dSpriteCollectionData newCollection, string name)
	{
		if (newCollection != null && newCollection.GetSpriteIdByName(name, -1) == -1)
		{
			Debug.LogError("tk2dSprite: no sprite '" + name + "' in collection " + newCollection.name + " (" + this.name + ")");
			return false;
		}
		collection = newCollection;
		spriteName = name;
		return true;
	}
}
