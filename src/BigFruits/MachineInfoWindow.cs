/*
 * Fills and shows the machine info window for the machine whose number is in
 * GameManager.machineToLoad. On show, InitWindow loads that machine's config through gm and sets
 * the name, icon position and banner. It then fills rows in order from the pre-placed infoItems
 * and leaves unused rows hidden. On hide, the window deactivates itself when the wrapped callback
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;

using Util;

namespace BigFruits
{
	public class MachineInfoWindow : Window 
	{
		//
		// References
		//
		public tk2dTextMesh infoText;
		public GameObject infoIcon;
		public tk2dSprite banner;
		public tk2dSprite symbolIcon;
		
		/// <summary>
		/// Pooled rows used in list order; it must hold at least seven entries, the most InitWindow
		/// can fill: three always plus four optional.
		/// </summary>
		public List<MachineInfoItem> infoItems = new List<MachineInfoItem>();
		
		
		//
		// Private
		//
		private int actItemIndex = 0;
		private int machineNumber = -1;
		
		
		//
		// Init
		//
		void Start()
		{
			Assert.IsAssigned( infoText );
			Assert.IsAssigned( infoIcon );
			Assert.IsAssigned( banner );
			Assert.IsAssigned( symbolIcon );
		}
		

		//
		// Public
		//

		public override void ShowWindow( bool show, System.Action OnActionEnd )
		{
			System.Action onActionEnd = null;
			
			if( show )
			{
				machineNumber = GameManager.machineToLoad;
				InitWindow();
				
				onActionEnd = OnActionEnd;
			}
			else
			{
				// On hide, the caller's callback runs first and the window is deactivated after,
				// whenever base.ShowWindow invokes this delegate.
				onActionEnd = delegate
				{
					if( OnActionEnd != null )
					{
						OnActionEnd();
					}
					
					gameObject.SetActive( false );
				};
			}
			
			base.ShowWindow( show, onActionEnd );
		}
		
		//
		// Private
		//
		
		private MachineInfoItem InitInfoItem( tk2dSpriteCollectionData collection, string spriteName, string txt, float scale = 1.0f )
		{
			// Throws an out-of-range exception when more rows are requested than infoItems holds.
			MachineInfoItem item = infoItems[actItemIndex];
			item.gameObject.SetActive( true );
			
			item.Init( collection, spriteName, txt, scale );
			actItemIndex++;
			
			return item;
		}
		
		private void AddPulseHighlight( MachineInfoItem mit )
		{
			// Adds a new Highlight component on each call; InitWindow removes old ones first, so
			// reopening the window doesn't stack them.
			Highlight high = mit.icon.gameObject.AddComponent<Highlight>();
			high.value = 0.03f;
			high.StartEffect( HighlightMode.pulse );
		}

		
		private void InitWindow()
		{
			gm.LoadMachineConfig( machineNumber );
			
			MachineInfo mi = gm.machinesInfo[machineNumber];
			infoText.text = mi.name;
			
			Bounds b         = infoText.GetEstimatedMeshBoundsForString( mi.name );
			// Places the icon left of the name: a name 200 units wide gives -(200*0.8)*0.5 - 30 =
			// -110.
			float  iconX     = -(b.size.x*0.8f)*0.5f - 30;
			
			infoIcon.SetLocalPositionX(iconX);
			banner.SetSprite( mi.banner );
			
			actItemIndex = 0;
			
			// Clears pulse highlights and hides every row from the previous opening, so only rows
			// filled below show.
			foreach( MachineInfoItem it in infoItems )
			{
				Highlight high = it.icon.gameObject.GetComponent<Highlight>();
				if( high )
				{
					high.StopEffect();
					Destroy( high );
				}
			
				it.gameObject.SetActive( false );
			}	
			
			string itemText = string.Format( "{0} {1}", 
												gm.probabilities.GetProbabilityInPercents( gm.probabilities.bonusGameWanted ),
												Tags.bonusGame );
			InitInfoItem( symbolIcon.Collection, gm.machine.specialItems[Symbols.bonus].spriteName, itemText, 0.4f );
			
			itemText = string.Format( "{0} {1}",
											   gm.probabilities.GetProbabilityInPercents( gm.probabilities.diamonds ),
											   Tags.diamonds );
			InitInfoItem( banner.Collection, "diamant", itemText, 0.45f );

			itemText = string.Format( "{0} {1}",
											   gm.payLines.Lines.Count,
											   Tags.payLines );
			InitInfoItem( banner.Collection, "PayLine", itemText, 1.0f );

			if(gm.machine.HasBigWin2x)
			{
				InitInfoItem( banner.Collection, "win2x", "Win 2x", 1.0f );
			}
			
			
			if( gm.machine.HasSuperWild )
			{
				InitInfoItem( symbolIcon.Collection, gm.machine.specialItems[Symbols.wild].spriteName,
				             Tags.superWild, 0.45f );
			}
			
			if( gm.machine.HasMystery )
			{
				InitInfoItem( symbolIcon.Collection, gm.machine.specialItems[Symbols.mystery].spriteName,
				             Tags.mystery, 0.45f );
			}
			
			// The special-game row uses the scatter symbol when the machine has one, otherwise a
			// banner sprite, and pulses either way.
			if( mi.specialGame )
			{
				MachineInfoItem it = null;
				if( gm.machine.HasSpecialScatter )
				{
					it = InitInfoItem( symbolIcon.Collection, gm.machine.specialItems[Symbols.specGame].spriteName, 
					                  Tags.specialGame, 0.4f );
				}
				else
				{
					
                    it = InitInfoItem( banner.Collection, "SpecialGame", Tags.specialGame, 1.0f );
				}
                AddPulseHighlight( it );
			}
		}
	}
}
