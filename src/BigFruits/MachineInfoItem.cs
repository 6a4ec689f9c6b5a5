/*
 * One row of the machine info window: a text label plus an optional icon, taken from a given
 * sprite collection and scaled the same on all axes. A null or empty sprite name hides the icon.
 */
using UnityEngine;

namespace BigFruits
{
	public class MachineInfoItem : MonoBehaviour
	{
		public tk2dSprite icon;
		public tk2dTextMesh text;
		
		
		// Use this for initialization
		void Start ()
		{
			Assert.IsAssigned( icon );
			Assert.IsAssigned( text );
		}
		
		public void Init( tk2dSpriteCollectionData collection, string spriteName, string txt, float scale )
		{
			if( string.IsNullOrEmpty( spriteName ) )
			{
				icon.SetActive( false );
			}
			else
			{
				icon.SetActive( true );
				icon.SetSprite( collection, spriteName );
				icon.transform.localScale = new Vector3( scale, scale, scale );
			}
			
			text.text = txt;
		}
	}
}
