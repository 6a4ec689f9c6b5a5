/*
 * Drives one machine tile on the home screen: its icon, lock state, unlock level text, new badge,
 * info button and level-progress trail. Awake finds the loading controller and windows by name and
 * hooks the tile's own click; Start hooks the play and info buttons. Init stores the machine
 * number and its MachineInfo from gm, then RefreshInfo sets the visuals from the player's level. A
 * tap on an unlocked tile hands the loading controller two callbacks: one destroys the home
 * objects, the other stores the machine number and loads the game scene.
 */
using UnityEngine;

namespace BigFruits
{
	public class MachineIcon : MonoBehaviourGM
	{
		//
		// Referenced assets
		//
		public int machineNumber;
		public tk2dSprite iconSprite;
		public tk2dSprite iconSpriteActive;
		
		/// <summary>
		/// Optional; destroyed for machine 1, otherwise given the previous unlock level and this
		/// machine's unlock level on each RefreshInfo.
		/// </summary>
		public LevelProgress levelProgress;
		public tk2dUIItem playButton;
		public GameObject lockBG;
		public tk2dTextMesh unlockText;
		public GameObject newIcon;
		public tk2dUIItem infoButton;
		public tk2dSprite infoButtonNormal;
		public tk2dSprite infoButtonActive;

		
		/// <summary>
		/// Recomputed in RefreshInfo; LoadMachine does nothing while it is false.
		/// </summary>
		private bool unlocked = false;
		private tk2dUIItem uiItem;
		private bool comingSoon = false;
		private LoadingController loading;

		public string spriteName;

		private MachineInfo mi;
        public MachineInfo machineInfo { get { return mi; } }
		
		/// <summary>
		/// Both the tile and the play button route clicks to LoadMachine, and this flag makes any
		/// repeat call of DoLoadMachine return before loading the scene again.
		/// </summary>
		private bool loadingMachine = false;

		
		private Windows windows;


        //
        // init
        //
        void Start()
        {
            Assert.IsAssigned(iconSprite);
            Assert.IsAssigned(iconSpriteActive);
            Assert.IsAssigned(playButton);
            Assert.IsAssigned(lockBG);
            Assert.IsAssigned(unlockText);
            Assert.IsAssigned(infoButton);
            Assert.IsAssigned(infoButtonNormal);
            Assert.IsAssigned(infoButtonActive);

            playButton.OnClick += LoadMachine;
            infoButton.OnClick += ShowMachineInfo;
        }

		void Awake()
		{
			GameObject loadingController = GameObject.Find( "loadingController" );			
			Assert.IsAssigned( loadingController );
			loading = loadingController.GetComponent<LoadingController>();
			Assert.IsAssigned( loading );
            
			uiItem = gameObject.GetComponent<tk2dUIItem>();
			// Clicks anywhere on the tile load the machine; RefreshInfo enables this item only for
			// unlocked machines that are not coming soon.
			uiItem.OnClick  += LoadMachine;
			
			windows = Utils.FindObjectByComponent<Windows>("windows");
			Assert.IsAssigned( windows );
			
		}
        
        //
        // init/refresh
        //
        private int prevUnlockLevel;
        /// <summary>
        /// RefreshInfo reads mi, so it fails with a null reference if called before this has run.
        /// </summary>
        public void Init( int machNumber, int prevUnlockLvl )
        {
            machineNumber = machNumber;
            mi = gm.GetMachineInfo( machineNumber );
            spriteName = mi.homeSpriteName;
            prevUnlockLevel = prevUnlockLvl;
            RefreshInfo();
        }
        
        public void RefreshInfo()
        {
            string formatString = Utils.GetNumber( mi.unlockLevel );
            unlockText.text = ("LEVEL " + formatString);


            // The debug config flag unlocks every machine regardless of level.
            unlocked = (gm.ActualLevel >= mi.unlockLevel) ||
                       AutoSerializedAsset<ConfigDebug>.Asset.allAutomatUnlocked;
		    
            comingSoon = mi.comingSoon;
		    
            // Fetches the item if RefreshInfo runs before Awake has cached it.
            if( !uiItem )
            {
                uiItem = gameObject.GetComponent<tk2dUIItem>();
            }
            uiItem.enabled = unlocked;
            if( comingSoon )
            {
                uiItem.enabled = false;
            }
            
            // Locked tiles use the sprite name with 01 appended. Machine 1 always uses the base
            // name, and other machines fall back to it when the collection has no sprite with the
            // suffixed name.
            string formatedSpriteName = unlocked ? spriteName : (spriteName + "01");

            if(machineNumber == 1)
            {
                formatedSpriteName = spriteName;
            }
            else
            {
                if(iconSprite.Collection.GetSpriteIdByName( formatedSpriteName, -1 ) == -1)
                {
                    formatedSpriteName = spriteName;
                }
            }
		    
            iconSprite.SetSprite( formatedSpriteName );
            iconSpriteActive.SetSprite( spriteName );
            // Locked tiles show the lock background instead of the play button; coming-soon tiles
            // show neither.
            playButton.gameObject.SetActive( unlocked && !comingSoon );
            lockBG.gameObject.SetActive( !unlocked && !comingSoon );
            InitInfoButton( !comingSoon, unlocked );

            if( levelProgress )
            {
                if(machineNumber == 1)
                {
                    // Machine 1 gets no trail: the object is destroyed and the reference cleared,
                    // so later refreshes and AdjustLevelProgressToBonus skip it.
                    Destroy(levelProgress.gameObject);
                    levelProgress = null;
                }
                else
                {
                // Even machine numbers use line1 and odd ones line2; LevelProgress builds its dots
                // only on its first Init, so later refreshes just recolour them.
                levelProgress.Init( prevUnlockLevel, mi.unlockLevel, 
                                                     (machineNumber%2)==0 );

                levelProgress.gameObject.SetLocalPositionX( -180 );
                }
            }
            if(newIcon)
            {
                string machineIsNew = string.Format( "machine{0}_isNew", machineNumber );
                // A missing key counts as new, so the badge shows until the key holds a value
                // other than 1.
                int isNew = PlayerPrefs.GetInt( machineIsNew, 1 /*def value actived new mashines */);

                newIcon.SetActive( (isNew==1) && unlocked && machineNumber != 1 && !comingSoon );

                // Cancels the previous pulse so repeated refreshes don't stack tweens on the
                // badge; setRepeat(-1) makes the new pulse loop without end.
                LeanTween.cancel(newIcon);
                if(newIcon.activeSelf)
                    LeanTween.scale(newIcon,new Vector3(0.1f,0.1f,1),1).setEase(LeanTweenType.punch).setRepeat(-1);

            }
        }

        public void AdjustLevelProgressToBonus()
        {
            if( levelProgress )
            {
                // Moves the trail 360 units left along its own x axis.
                levelProgress.transform.Translate( -360, 0, 0 );
            }
        }


        void OnDestroy()
		{
			loading = null;
		}
		
		public void LoadMachine()
		{
			if( !unlocked )
            {
				return;
            }
			// Ignores taps while HomeController.slidingMachines is set.
			if( HomeController.slidingMachines )
            {
				return;
            }
			loading.Show( true, DoDestroyHome, DoLoadMachine );
		}

		
		private void DoDestroyHome()
		{
			// Each object is looked up by name and destroyed only if found.
			GameObject bg = GameObject.Find( "bg" );
			if( bg )
            {
				Destroy( bg );
            }
			
			GameObject machines = GameObject.Find( "machines" );
			if( machines )
            {
				Destroy( machines );
            }
			
			GameObject win = GameObject.Find( "windows" );
			if( win )
            {
                Destroy( win );
            }			      
		}
		
		
		private void DoLoadMachine()
		{
			if( loadingMachine )
            {
				return;
            }
			loadingMachine = true;
			// Stored in a static before the scene load, so the value outlives this object.
			GameManager.machineToLoad = machineNumber;
			Application.LoadLevel( "game" );
		}

		
		// Info button
		
		private void InitInfoButton( bool show, bool goldSprite )
		{
			// Gold sprites mark unlocked machines, the others locked ones.
			infoButton.gameObject.SetActive( show );
			
			if( show )
			{
				infoButtonNormal.SetSprite( (goldSprite ? "infoBtn03" : "infoBtn07") );
				infoButtonActive.SetSprite( (goldSprite ? "infoBtn04" : "infoBtn08") );
			}
		}
			
		private void ShowMachineInfo()
		{
			// MachineInfoWindow.ShowWindow reads this field to pick the machine it describes, so
			// it must be set before the window opens.
			GameManager.machineToLoad = machineNumber;
			windows.ShowWindow( WindowType.machineInfo, null, null );
		}
	}
}
