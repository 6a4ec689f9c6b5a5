/*
 * Builds the home screen and drives it. Awake lays out a horizontal strip of machine icons, with
 * level bonus tiles inserted between them. It then scrolls the strip either to a saved offset or
 * to the machine for the current level. Update feeds touch and mouse drags to coroutines, which
 * scroll the strip within the bounds set by the first and last tiles. While a drag is active, UI
 * raycasts are narrowed to this object's layer. Other coroutines count down the timed coin bonus
 * and check for the daily bonus every half second. Credit and experience labels are animated with
 * LeanTween and saved through gm.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BigFruits;

namespace BigFruits
{
	public class HomeController : MonoBehaviourGM
	{
		public LoadingController loadingController;
		/// <summary>
		/// Horizontal spacing between consecutive tiles in the strip, whether the tile is a machine
		/// or a bonus.
		/// </summary>
		public float machineDiff = 300f;
		public Windows windows;
		public GameObject machines;
		public MachineIcon machineIconPrefab;
		public LevelBonus levelBonusPrefab;
		public CoinsMegaEffect coinsMegaEffect;
		//labels
		public tk2dTextMesh creditsText;
		public tk2dTextMesh levelText;
		public tk2dClippedSprite experienceProgress;
		public tk2dTextMesh experienceText;
		public tk2dTextMesh jackpotText;
		public tk2dTextMesh questNumberText;
		public tk2dTextMesh bonusTextMesh;
		public DisabledButton bonusButton;
		public GameObject bonusCoin;
		public CoinsEffect coinsEffect;
		public CoinsEffect diamondsEffect;
		public GameObject jackpotButton;
		public GameObject jackpotUnlock;
		public tk2dTextMesh jackpotUnlockTextMesh;
		public GameObject questButton;
		public GameObject questUnlock;
		public tk2dTextMesh questUnlockTextMesh;
		public GameObject dailyBonusClaimButton;

		public List<GameObject> machineList = new List<GameObject>();
		GameObject leftMachine;
		GameObject rightMachine;
		LayerMask camLayerMask;
		tk2dCameraAnchor machinesAnchor;
		float machinesPosX;
		List<int> mouseIndex = new List<int>();
		/// <summary>
		/// Static so the value survives reloading the scene.
		/// </summary>
		static Action<GameObject> pw;

		public int minDragDistance = 15;
		/// <summary>
		/// Public and static so other scripts can tell whether a drag is scrolling the strip.
		/// </summary>
		public static bool slidingMachines = false;

		#region unity
		void Start()
		{
			// Start background music if it hasn't started already.
			MonoSingleton<SoundManager>.Instance.Init(SoundManager.LoadMode.home);

			// Mess with some limitations.
			Input.multiTouchEnabled = false;

			//init variables
			Assert.IsAssigned(loadingController);
			Assert.IsAssigned(machineIconPrefab);
			Assert.IsAssigned(windows);
			Assert.IsAssigned(machines);
			Assert.IsAssigned(levelBonusPrefab);
			Assert.IsAssigned(coinsMegaEffect);
			coinsMegaEffect.Init();
			Assert.IsAssigned(creditsText);
			Assert.IsAssigned(levelText);
			Assert.IsAssigned(experienceProgress);
			Assert.IsAssigned(experienceText);
			Assert.IsAssigned(jackpotText);
			Assert.IsAssigned(questNumberText);
			Assert.IsAssigned(bonusTextMesh);
			Assert.IsAssigned(bonusButton);
			Assert.IsAssigned(bonusCoin);
			Assert.IsAssigned(coinsEffect);
			Assert.IsAssigned(diamondsEffect);
			Assert.IsAssigned(jackpotButton);
			Assert.IsAssigned(jackpotUnlock);
			Assert.IsAssigned(jackpotUnlockTextMesh);
			Assert.IsAssigned(questButton);
			Assert.IsAssigned(questUnlock);
			Assert.IsAssigned(questUnlockTextMesh);
			Assert.IsAssigned(dailyBonusClaimButton);

			creditsText.text = Utils.GetNumberWithSign(gm.ActualCredits);
			levelText.text = Utils.GetNumber(gm.ActualLevel);

			float exp = gm.ActualExperience;
			float levelSize = gm.ActualLevelExperienceSize;
			// Fill fraction of the bar, for example 250 experience out of a 1000-point level gives
			// a clip width of 0.25.
			experienceProgress.ClipRect = new Rect(0, 0, exp/levelSize, 1f);
			experienceText.text = string.Format("{0} / {1}",
							Utils.GetNumber(gm.ActualExperience), 
							Utils.GetNumber(gm.ActualLevelExperienceSize));

			bool enable = gm.ActualLevel >= gm.JackpotUnlockLevel;
			jackpotButton.SetActive(enable);
			jackpotUnlock.SetActive(!enable);
			if (!enable)
				jackpotUnlockTextMesh.text ="UNLOCK IN LEVEL " + Utils.GetNumber(gm.JackpotUnlockLevel);
			
			enable = gm.ActualLevel >= gm.QuestUnlockLevel;
			questButton.SetActive(enable);
			questUnlock.SetActive(!enable);
			if (!enable)
				questUnlockTextMesh.text ="UNLOCK IN LEVEL " + Utils.GetNumber(gm.QuestUnlockLevel);

			// Disable bonus button until the bonus timer runs out
			bonusButton.EnableButton(false, false);
			StartCoroutine(RefreshBonusButton());

			// A ping-pong rotation that makes the quest number wobble continuously.
			LeanTween.rotateZ(questNumberText.gameObject, 40f, 0.3f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
		}

		/// <summary>
		/// The experience value last drawn on the bar. AddExperience starts its tween from this
		/// value.
		/// </summary>
		private int actExp = 0;

		void Awake()
		{
			InitSoundSettings();

			gm.UnloadAssets();
			InitMachines();
			// The first and last tiles are the scroll bounds used by MoveMachines. This step needs
			// gm.machinesInfo to contain at least one machine.
			leftMachine = machineList[0];
			rightMachine = machineList.LastItem();

			Assert.IsAssigned(leftMachine);
			Assert.IsAssigned(rightMachine);

			machinesAnchor = machines.GetComponent<tk2dCameraAnchor>(); 
			Assert.IsAssigned(machinesAnchor);

			// Centering waits for the end of the frame, so it must start after machinesAnchor has
			// been assigned.
			StartCoroutine(CenterMachine());

			slidingMachines = false;

			actExp = gm.ActualExperience;


			StartCoroutine(CheckForDailyBonus());
		}

		#endregion

		#region methods
		void InitMachines()
		{
			// Tiles take consecutive x slots. Example: machine A with no bonus goes to x 0.
			// Machine B with a bonus puts its bonus tile at 300 and its icon at 600.
			int xIndex = 0;
			// The lower level of each tile's progress range. After a bonus tile it becomes the
			// bonus unlock level. Otherwise it is the previous machine's unlock level, starting at
			// 1.
			int prevUnlockLevel = 1;
			foreach(var mach in gm.machinesInfo)
			{	
				MachineInfo info = mach.Value;
				MachineIcon icon = Instantiate(machineIconPrefab) as MachineIcon;
				// CenterMachine finds icons by this exact name, so the two must stay in step.
				icon.name = "mach" + info.machineNumber;
				icon.transform.parent = machines.transform;

				//add diamonds
				if (info.bonus > 0)
				{
					LevelBonus bonusIcon = Instantiate(levelBonusPrefab) as LevelBonus;
					bonusIcon.Init(info.machineNumber, info.bonus, coinsEffect, prevUnlockLevel, info.bonusUnlockLevel);
					bonusIcon.transform.parent = machines.transform;
					bonusIcon.transform.localPosition = new Vector3(xIndex * machineDiff, 16f, -1f);
					prevUnlockLevel = info.bonusUnlockLevel;
					machineList.Add(bonusIcon.gameObject);
					++xIndex;
				}

				icon.Init(info.machineNumber, prevUnlockLevel);
				icon.transform.localPosition = new Vector3(xIndex * machineDiff, 0f, 0f);
				machineList.Add(icon.gameObject);
				prevUnlockLevel = info.unlockLevel;
				++xIndex;
			}
		}

		IEnumerator CheckForDailyBonus()
		{
			while (true)
			{
				yield return new WaitForSeconds(0.5f);
				CheckDailyBonus();
			}
		}

		IEnumerator CenterMachine()
		{
			// Resets the anchor offset, then waits a frame so the reset position is applied before
			// machinesPosX is recorded as the strip's reference x.
			machinesAnchor.SetOffset(0f, 0f);
			yield return new WaitForEndOfFrame();
			machinesPosX = machines.transform.position.x;
			
			// If the player has dragged the strip before, that offset is restored instead of
			// centering on a machine.
			if (GameManager.homeMachinesPosition != null)
			{
				machinesAnchor.SetOffsetX(GameManager.homeMachinesPosition.Value);
				yield return new WaitForEndOfFrame();
				yield break;
			}

			int machNumber = gm.GetMachineByLevel(gm.ActualLevel);
			GameObject mach = GameObject.Find("mach" + machNumber);
			if (mach != null)
			{
				// Shifts the strip so the machine for the current level lands on the reference x.
				float delta = machinesPosX - mach.transform.position.x;
				machinesAnchor.Translate(delta, 0f);
			}
		}

		IEnumerator RefreshBonusButton()
		{
			yield return new WaitForEndOfFrame();
			DateTime lastTime = gm.LastLevelSelectBonusTime;
			// The bonus becomes available LevelSelectBonusTime minutes after it was last claimed.
			DateTime endTime = lastTime.AddMinutes(gm.LevelSelectBonusTime);
			while (true)
			{
				TimeSpan diff = endTime.Subtract(System.DateTime.Now);
				// When the countdown ends, the button shows the bonus amount, becomes enabled and
				// shakes, and the coroutine exits.
				if (diff.TotalSeconds <= 0)
				{
					int bonus = gm.GetTimeBonus(gm.ActualLevel);
					bonusTextMesh.text = "+" + Utils.GetNumberWithSign(bonus);
					bonusButton.EnableButton(true, false);
					ShowBonusButtonBonusHighlight(true);
					break;
				}
				// Remaining time as hh:mm:ss, for example 1 h 5 min 3 s is shown as "01:05:03".
				// The label refreshes once per second.
				bonusTextMesh.text = string.Format("{0,2:00}:{1,2:00}:{2,2:00}", diff.Hours, diff.Minutes, diff.Seconds);
				yield return new WaitForSeconds(1f);
			}
		}

		void ShowBonusButtonBonusHighlight(bool show)
		{
			var highlight = bonusButton.gameObject.GetComponent<Highlight>();
			if (!highlight)
				return;
			if (show)
				highlight.StartEffect(HighlightMode.shakeRotate);
			else
				highlight.StopEffect();
		}

		void RefreshMachines()
		{
			machines.ActionOnChilds((GameObject child) =>
			{
				MachineIcon machineIcon = child.GetComponent<MachineIcon>();
				if (machineIcon != null)
					machineIcon.RefreshInfo();
				LevelBonus levelBonus = child.GetComponent<LevelBonus>();
				if (levelBonus != null)
				 	levelBonus.RefreshProgress();
			});
		}

		public void AddDailyBonus(int coins, int diamonds)
		{
			AddCredits(coins, false);
			coinsEffect.effectMode = CoinsEffect.EffectMode.objects;
			coinsEffect.startObject = dailyBonusClaimButton;
			coinsEffect.Show(coins);

			if (diamonds > 0)
			{
				AddExperience(diamonds);
				diamondsEffect.effectMode = CoinsEffect.EffectMode.objects;
				diamondsEffect.startObject = dailyBonusClaimButton;
				diamondsEffect.Show(diamonds);
			}
		}

		public void AddCredits(int amount, bool coinsEffectWanted)
		{
			int prevCredits = gm.ActualCredits;
			gm.IncActualCredits(amount);
			float animTime = 1f;
			// Stats are saved only after the one-second count-up animation has finished.
			creditsText.AnimateTextMeshWithSign(animTime, prevCredits, gm.ActualCredits, () =>
			{
				//save stats
				gm.SaveStats(true);
			});
			if (coinsEffectWanted)
			{
				coinsEffect.effectMode = CoinsEffect.EffectMode.objects;
				coinsEffect.startObject = bonusButton.gameObject;
				coinsEffect.Show(amount);
			}
		}

		bool CheckExpLevel()
		{
			if (gm.CheckActualLevel())
			{
				levelText.text = Utils.GetNumber(gm.ActualLevel);
				RefreshExperienceInProgressBar();
				RefreshMachines();
				return true;
			}
			return false;
		}

		void RefreshExperienceInProgressBar()
		{
			bool isLastLevel = gm.IsLastLevel();
			experienceProgress.gameObject.SetActive(!isLastLevel);
			experienceText.gameObject.SetActive(!isLastLevel);
			if (!isLastLevel)
			{
				float exp = gm.ActualExperience;
				float levelSize = gm.ActualLevelExperienceSize;
				experienceProgress.ClipRect = new Rect(0, 0, exp/levelSize, 1f);
				experienceText.text = string.Format("{0} / {1}",
								Utils.GetNumber((int)exp),
								Utils.GetNumber((int)levelSize));
			}
		}

		public void AddExperience(int exp)
		{
			gm.AddExperience(exp);

			// Cancelling first ensures only one tween drives the bar at a time. The new tween runs
			// from the value last shown to gm's current experience.
			LeanTween.cancel(experienceProgress.gameObject);
			LeanTween.value(experienceProgress.gameObject, SetEperience, actExp, gm.ActualExperience, 1f)
				.setEase(LeanTweenType.easeInOutQuad);
		}

		void SetEperience(float ex)
		{
			actExp = (int)ex;
			var exp = (float)actExp;
			var levelSize = (float)gm.ActualLevelExperienceSize;
			experienceProgress.ClipRect = new Rect(0, 0, exp/levelSize, 1f);
			experienceText.text = string.Format("{0} / {1}", 
					Utils.GetNumber((int)exp),
					Utils.GetNumber((int)levelSize));

			// When the displayed value reaches the level size, the bar resets to 0, the level
			// check runs, and a new tween is started from 0 toward gm's current experience.
			if (exp >= levelSize)
			{
				actExp = 0;
				CheckExpLevel();
				AddExperience(0);
			}
		}

		void GetBonus()
		{
			int bonus = gm.GetTimeBonus(gm.ActualLevel);
			AddCredits(bonus, true);
			bonusButton.EnableButton(false, false);
			ShowBonusButtonBonusHighlight(false);
			// Records in prefs that the timed bonus has been claimed at least once.
			Utils.SetBoolPref("hasLevelBonusFirstTime", true);
			PlayerPrefs.Save();
			// Restarts the countdown from now.
			gm.LastLevelSelectBonusTime = DateTime.Now;
			StartCoroutine(RefreshBonusButton());
			gm.SaveStats(true);
		}

		void MoveMachines(Vector2 delta)
		{
			var dx = delta.x;
			// Rejects a move that would bring the first tile to or past the reference x, or the
			// last tile to or before it. Example: with reference 0, the first tile at -10 and dx
			// +20, the result is 10, so the move is rejected.
			if ((leftMachine.transform.position.x + dx) >= machinesPosX)
				return;
			if ((rightMachine.transform.position.x + dx) <= machinesPosX)
				return;
			machinesAnchor.Translate(dx, 0f);
			// Stored for CenterMachine, so the strip returns to the same place when the scene is
			// next loaded.
			GameManager.homeMachinesPosition = machinesAnchor.AnchorOffsetPixels.x;
		}

		void Update()
		{
			// Check for touches.
			if (Input.touchCount > 0)
			{
				// Touch and mouse input are ignored while a window is open, apart from the release
				// that ends a drag.
				if (windows.WindowOpened() && Input.touches[0].phase != TouchPhase.Ended)
					return;
				// Each new touch starts a routine that runs until all touches are released.
				if (Input.touches [0].phase == TouchPhase.Began)
					StartCoroutine(TouchRoutine());
				if (Input.touches[0].phase == TouchPhase.Ended)
					OnEndSliding();
			}
			else if (Input.touchCount == 0)
			{
				if (windows.WindowOpened() && !Input.GetMouseButtonUp(0))
					return;
				if (Input.GetMouseButtonDown(0))
				{
					// Mouse button 0 is tracked in mouseIndex. This prevents a second routine from
					// starting, and removing the index ends the running one.
					int index = 0;
					if (!mouseIndex.Contains(index))
						StartCoroutine(MouseRoutine(index));
				}else if (Input.GetMouseButtonUp(0))
				{
					OnEndSliding();
					int index = 0;
					if (mouseIndex.Contains(index))
						mouseIndex.Remove(index);
				}
			}
		}

		void OnStartSliding()
		{	
			slidingMachines = true;
			var currentCam = Camera.main.GetComponent<tk2dUICamera>();
			camLayerMask = currentCam.FilteredMask;
			// While dragging, raycasts hit only this object's layer, so releasing over a tile does
			// not trigger it.
			currentCam.AssignRaycastLayerMask(1 << gameObject.layer);
		}

		void OnEndSliding()
		{
			// The guard keeps camLayerMask from being restored before a drag has saved it.
			if (!slidingMachines)
				return;
			var currentCam = Camera.main.GetComponent<tk2dUICamera>();
			currentCam.AssignRaycastLayerMask(camLayerMask);
			slidingMachines = false;
		}
			
		IEnumerator TouchRoutine()
		{
			bool dragStarted = false;
			Vector2 startPos = Input.touches[0].position;
			Vector2 lastPos = startPos;
			
			// While there is a touch
			while(Input.touchCount > 0)
			{
				// Get value
				Vector2 curPos = Input.touches[0].position;
				// Scrolling starts only after the pointer moves more than minDragDistance pixels
				// from where it was pressed. Until then the press still counts as a tap on a
				// button.
				if (!dragStarted && Vector3.Distance(curPos, startPos) > minDragDistance)
				{
					OnStartSliding();
					dragStarted = true;
				}
				
				// Get delta
				Vector2 delta = curPos - lastPos;
				if (dragStarted)
					MoveMachines(delta);
				lastPos = curPos;
				
				yield return null;
			}
		}

		IEnumerator MouseRoutine(int index)
		{
			mouseIndex.Add(index);
			bool dragStarted = false;
			Vector2 startPos = Input.mousePosition;
			Vector2 lastPos = startPos;
			
			// While the mouse button is held
			while (mouseIndex.Contains(index))
			{
				// Get value
				Vector2 curPos = Input.mousePosition;
				if (!dragStarted && Vector3.Distance(curPos, startPos) > minDragDistance)
				{
					OnStartSliding();
					dragStarted = true;
				}
				
				// Get delta
				Vector2 delta = curPos - lastPos;
				if (dragStarted)
					MoveMachines(delta);
				lastPos = curPos;
				
				yield return null;
			}
		}
		#endregion

		void TestFunction()
		{
			Debug.Log("HOJ");
		}

		void RestartDailyBonus()
		{
			gm.DailyBonusStartDate = DateTime.Now;
			gm.DailyBonusStartLevel = gm.ActualLevel;
			// Clears the visited day, so the new streak counts as not yet visited.
			gm.DailyBonusLastVisitDay = 0;
			PlayerPrefs.Save();
		}

		void CheckDailyBonus()
		{
			if (LoadingController.LoadingVisible)
				return;
			// No daily bonus is handled while the loading screen is up, while gm reports day 0 or
			// lower, or once the window has been shown for today.
			int actDay = gm.DailyBonusActDay;
			if (actDay <= 0)
				return;
			if (gm.DailyBonusLastVisitDay == actDay)
				return;
			
			// If the day changes while the window is still open, the streak restarts and the
			// window closes.
			if (windows.WindowOpened(WindowType.dailyBonus))
			{
				RestartDailyBonus();
				windows.CloseWindow();
				return;
			}
			
			// A skipped day breaks the streak. Example: last visit on day 2 and now day 4 gives a
			// gap of 2, so the streak restarts. On day 3 the window is shown instead.
			if ((actDay - gm.DailyBonusLastVisitDay) >= 2)
			{
				RestartDailyBonus();
				return;
			}
				
			ShowDailyBonus();
		}

		void ShowDailyBonus()
		{
			// If the window can't be shown yet, the visit is not recorded, so the half-second poll
			// tries again.
			if (windows.WindowAvailable(WindowType.dailyBonus))
			{
				// The day on which the window is shown is the visited day.
				gm.DailyBonusLastVisitDay = gm.DailyBonusActDay;
				windows.ShowWindow(WindowType.dailyBonus);
			}
		}

		void DummyFunction()
		{
		}

		public void ShowCoinsMegaEffect()
		{
			coinsMegaEffect.gameObject.SetActive(true);
		}

		void OnDestroy ()
		{
			// Stops any tweens still running on this object when the scene is torn down.
			LeanTween.cancel(gameObject);
		}

		#region buttons
		void BuyItems()
		{
			windows.ShowWindow(WindowType.store);
		}

		void ShowSettings()
		{
			windows.ShowWindow(WindowType.settings);
		}
		#endregion

		#region settings
		public void InitSoundSettings()
		{
			bool sound = Utils.GetBoolPref("settings_sounds", true);
			// Sound on or off, on by default, applied as the global listener volume.
			AudioListener.volume = sound ? 1f : 0f;
		}
		#endregion

		private void ResetGame()
		{
			// Wipes every saved preference, then reloads the home scene.
			PlayerPrefs.DeleteAll();
			Application.LoadLevel("home");
		}
	}
}
