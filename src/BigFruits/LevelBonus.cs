/*
 * A level bonus tile on the home strip. It offers a one-time coin reward that can be claimed once
 * the player's level reaches the tile's unlock level. HomeController calls Init right after
 * instantiating the tile; that call sets the amount, the unlock range and the prefs key
 * "machine_bonus_<machine number>". The claimed flag in that key decides the tile's look, which
 * can be locked, claimable or claimed. Claiming adds coins through HomeController, plays the coin
 * effect and saves the flag.
 */
using UnityEngine;
using BigFruits;

namespace BigFruits
{
	public class LevelBonus : MonoBehaviourGM
	{
		public tk2dTextMesh valueText;
		public tk2dTextMesh unlockText;
		public GameObject lockObj;
		public tk2dUIItem getButton;
		public LevelProgress levelProgress;
		int bonusAmount;
		int unlockLevel;
		CoinsEffect coinsEffect;
		HomeController home;
		tk2dSprite sprite;
		string prefName = string.Empty;

		void Start()
		{
			Assert.IsAssigned(valueText);
			Assert.IsAssigned(unlockText);
			Assert.IsAssigned(lockObj);
			Assert.IsAssigned(getButton);
			Assert.IsAssigned(levelProgress);
		}

		void Awake()
		{
			// Finds HomeController through the scene's "homeController" tag, because the tile is
			// spawned from a prefab.
			GameObject homeCont = GameObject.FindGameObjectWithTag("homeController");
			if (homeCont)
				home = homeCont.GetComponent<HomeController>();
			Assert.IsAssigned(home);

			getButton.OnClick += GetBonus;
			sprite = gameObject.Get2dSprite();
			Assert.IsAssigned(sprite);
		}

		public void Init(int machNum, int amount, CoinsEffect cf, int prevUnlockLvl, int unlockLvl)
		{
			bonusAmount = amount;
			unlockLevel = unlockLvl;
			coinsEffect = cf;
			valueText.text = Utils.GetNumberWithSign(amount);
			prefName = "machine_bonus_" + machNum;
			levelProgress.Init(prevUnlockLvl, unlockLvl, false);
			CheckEnabled();
		}

		void CheckEnabled()
		{
			bool claimed = Utils.GetBoolPref(prefName, false);
			// The tile is claimable only when the unlock level has been reached and the bonus has
			// not yet been claimed. A claimed tile shows no lock.
			Enable(gm.ActualLevel >= unlockLevel && !claimed);
			if (claimed)
				lockObj.SetActive(false);
		}

		public void RefreshProgress()
		{
			CheckEnabled();
			levelProgress.RefreshPoints();
		}

		void Enable(bool en)
		{
			lockObj.SetActive(!en);
			getButton.gameObject.SetActive(en);
			if (!en)
				unlockText.text = "LEVEL " + Utils.GetNumber(unlockLevel);
			// Gold text when claimable, grey otherwise.
			valueText.color = en ? new Color(1F, 227F / 255F, 140F / 255F) : new Color(0.75f, 0.75f, 0.75f);
			sprite.SetSprite(en ? "BonusIcon" : "BonusIcon01");
		}

		void OnCoinsEfffectEnd(int am)
		{
			Disable();
		}

		void GetBonus()
		{
			Assert.IsAssigned(coinsEffect);
			// Disabling the button blocks a second claim while the coin effect is playing.
			getButton.enabled = false;
			coinsEffect.startObject = getButton.gameObject;
			// When the effect ends, OnCoinsEfffectEnd switches the tile to its claimed look.
			coinsEffect.Show(bonusAmount, OnCoinsEfffectEnd);
			home.AddCredits(bonusAmount, false);
			home.ShowCoinsMegaEffect();
			// Saving the flag keeps the bonus claimed after the scene reloads.
			Utils.SetBoolPref(prefName, true);
			PlayerPrefs.Save();
		}

		void Disable()
		{
			Enable(false);
			// The claimed look shows the disabled style but without the lock.
			lockObj.SetActive(false);
		}

		void OnDestroy()
		{
			coinsEffect = null;
		}
	}
}
