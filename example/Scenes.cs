/*
 * Builds the home and game scenes in code: Register maps the names home and game to their builders
 * for Engine. Each builder first runs BuildCommon, which makes the camera, the loading controller,
 * the windows holder and the three sprite collections that the later helpers read from static
 * fields, so it must come first. Child, Sprite, Button and Window make children under a parent,
 * and Window adds its window component by reflection and leaves the window inactive. Fill then
 * uses reflection to give every still-null public object or component field a child of its own.
 */
using System;
using System.Reflection;
using BigFruits;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The home and game scenes, built as the scene files would hold them: the objects the scripts
	/// find and reference, and the buttons wired by SendMessage to their handlers.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Set anew by BuildCommon on each scene build and read by Sprite, Collection users and the
		/// prefab builders; null before the first build.
		/// </summary>
		static tk2dSpriteCollectionData uiSprites;
		static tk2dSpriteCollectionData iconSprites;
		static tk2dSpriteCollectionData symbolSprites;

		public static void Register()
		{
			Engine.RegisterScene("home", BuildHome);
			Engine.RegisterScene("game", BuildGame);
		}

		#region home
		static void BuildHome()
		{
			BuildCommon();
			// The holder exists only because BuildCommon ran above; without it Find returns null
			// and the next line throws.
			GameObject windowsObj = GameObject.Find("windows");
			Windows windows = windowsObj.GetComponent<Windows>();
			GameObject machines = new GameObject("machines");
			machines.AddComponent<tk2dCameraAnchor>();
			new GameObject("bg");

			GameObject homeObj = new GameObject("homeController");
			homeObj.tag = "homeController";
			HomeController home = homeObj.AddComponent<HomeController>();
			home.loadingController = GameObject.Find("loadingController").GetComponent<LoadingController>();
			home.windows = windows;
			home.machines = machines;
			home.machineIconPrefab = MachineIconPrefab();
			home.levelBonusPrefab = LevelBonusPrefab();
			// The button is a child of homeObj and its click sends GetBonus back to homeObj; the
			// same object carries DisabledButton and Highlight so the controller can switch or
			// highlight it.
			GameObject bonusButton = Child(homeObj, "bonusButton");
			home.bonusButton = bonusButton.AddComponent<DisabledButton>();
			Button(bonusButton, homeObj, "GetBonus");
			bonusButton.AddComponent<Highlight>();
			Button(Child(homeObj, "settingsButton"), homeObj, "ShowSettings");
			Button(Child(homeObj, "storeButton"), homeObj, "BuyItems");

			// The daily bonus window: five day tiles, Claim and Rollover.
			GameObject dailyObj = Window(windowsObj, "dailyBonus", WindowType.dailyBonus, false);
			DailyBonus daily = dailyObj.GetComponent<DailyBonus>();
			daily.homeController = home;
			daily.claimButton = Button(Child(dailyObj, "claim"), dailyObj, "Claim");
			daily.rolloverButton = Button(Child(dailyObj, "rollover"), dailyObj, "Rollover");
			home.dailyBonusClaimButton = daily.claimButton.gameObject;
			// Tiles sit 200 apart around day 3: day 1 at x -400, day 3 at 0, day 5 at 400.
			for (int day = 1; day <= 5; day++)
			{
				GameObject tile = Child(dailyObj, "day" + day);
				tile.transform.localPosition = new Vector3((day - 3) * 200f, 0f, 0f);
				tile.AddComponent<tk2dSprite>().Collection = uiSprites;
				tile.AddComponent<Highlight>();
				DailyBonusDay tileDay = tile.AddComponent<DailyBonusDay>();
				tileDay.day = day;
				// Fill adds children only for the tile's public references that are still null.
				Fill(tileDay);
			}

			// The machine info window with its seven rows.
			GameObject infoObj = Window(windowsObj, "machineInfo", WindowType.machineInfo, true);
			MachineInfoWindow info = infoObj.GetComponent<MachineInfoWindow>();
			info.banner = Sprite(infoObj, "banner", uiSprites);
			info.symbolIcon = Sprite(infoObj, "symbolIcon", symbolSprites);
			for (int i = 0; i < 7; i++)
			{
				MachineInfoItem item = Child(infoObj, "item" + i).AddComponent<MachineInfoItem>();
				// Rows step down 40 from y 100, so item0 is at 100 and item6 at -140.
				item.transform.localPosition = new Vector3(0f, 100f - i * 40f, 0f);
				Fill(item);
				// infoItems must already be a list here, as only Add is called on it.
				info.infoItems.Add(item);
			}

			GameObject settingsObj = Window(windowsObj, "settings", WindowType.settings, true);
			SettingsWindow settings = settingsObj.GetComponent<SettingsWindow>();
			// The reset button lives in the settings window but sends ResetGame to homeObj, not to
			// the window.
			settings.resetButton = Button(Child(settingsObj, "resetButton"), homeObj, "ResetGame").gameObject;
			Button(Child(settingsObj, "help"), settingsObj, "OpenHelpUrl");
			Button(Child(settingsObj, "rate"), settingsObj, "OpenRateUsUrl");
			Button(Child(settingsObj, "stonehenge"), settingsObj, "OpenStoneHangeUrl");

			Window(windowsObj, "store", WindowType.store, true);

			// Fill runs after the explicit assignments, so it only creates children for references
			// left null.
			foreach (Component c in new Component[] { home, daily, info, settings })
				Fill(c);
			// diamondsEffect is never assigned above, so it is the child Fill just made; this line
			// has to follow Fill.
			home.diamondsEffect.spriteName = "diamant";
		}

		static MachineIcon MachineIconPrefab()
		{
			GameObject root = Engine.CreatePrefab("machineIcon");
			root.AddComponent<tk2dUIItem>();
			MachineIcon icon = root.AddComponent<MachineIcon>();
			icon.iconSprite = Sprite(root, "iconSprite", iconSprites);
			icon.iconSpriteActive = Sprite(root, "iconSpriteActive", iconSprites);
			icon.infoButtonNormal = Sprite(root, "infoButtonNormal", uiSprites);
			icon.infoButtonActive = Sprite(root, "infoButtonActive", uiSprites);
			icon.levelProgress = LevelProgress(root);
			// Fill comes after the named sprites and progress line so it does not replace them.
			Fill(icon);
			return icon;
		}

		static LevelBonus LevelBonusPrefab()
		{
			GameObject root = Engine.CreatePrefab("levelBonus");
			root.AddComponent<tk2dSprite>().Collection = uiSprites;
			LevelBonus bonus = root.AddComponent<LevelBonus>();
			bonus.levelProgress = LevelProgress(root);
			Fill(bonus);
			return bonus;
		}

		static LevelProgress LevelProgress(GameObject parent)
		{
			GameObject line = Child(parent, "levelProgress");
			line.AddComponent<tk2dSprite>().Collection = uiSprites;
			LevelProgress progress = line.AddComponent<LevelProgress>();
			GameObject point = Engine.CreatePrefab("point");
			// The point prefab needs the ui collection, as the progress line itself does.
			progress.levelPointPrefab = point.AddComponent<tk2dSprite>();
			progress.levelPointPrefab.Collection = uiSprites;
			return progress;
		}
		#endregion

		#region game
		static void BuildGame()
		{
			BuildCommon();
			GameObject game = new GameObject("game");
			GameController controller = game.AddComponent<GameController>();
			// The same holder BuildCommon made; the store window below is placed under it.
			controller.windows = GameObject.Find("windows").GetComponent<Windows>();
			// Both buttons send their messages to the game object, where GameController is.
			Button(Child(game, "homeButton"), game, "GoHome");
			Button(Child(game, "storeButton"), game, "BuyItems");
			Window(GameObject.Find("windows"), "store", WindowType.store, true);
		}
		#endregion

		#region common
		// The camera, the loading screen, the windows' holder and the sprite collections.
		static void BuildCommon()
		{
			GameObject cam = new GameObject("camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<tk2dUICamera>();

			GameObject loading = new GameObject("loadingController");
			// The cover is assigned before LoadingController.Start runs, so Start can hide it.
			loading.AddComponent<LoadingController>().cover = Child(loading, "cover");

			new GameObject("windows").AddComponent<Windows>();

			uiSprites = Collection("ui", "BonusIcon", "BonusIcon01", "progressLine01", "progressLine02",
				"progressPoint", "progressPoint01", "infoBtn03", "infoBtn04", "infoBtn07", "infoBtn08",
				"day01", "day02", "day03", "diamant", "PayLine", "win2x", "SpecialGame",
				"banner1", "banner2", "banner3", "banner4", "banner5");
			// Locked "01" variants for some machines only; the others fall back to the normal sprite.
			iconSprites = Collection("icons", "machine1", "machine2", "machine201", "machine3",
				"machine4", "machine401", "machine5");
			symbolSprites = Collection("symbols", "bonus", "wild", "superWild", "mystery", "scatter");
		}

		static tk2dSpriteCollectionData Collection(string name, params string[] sprites)
		{
			// Each collection is a separate prefab object holding just the listed sprite names.
			tk2dSpriteCollectionData data = Engine.CreatePrefab(name).AddComponent<tk2dSpriteCollectionData>();
			data.spriteNames.AddRange(sprites);
			return data;
		}

		// A window below the windows' holder, closed; with a close button where it has one.
		static GameObject Window(GameObject windowsObj, string name, WindowType type, bool closeButton)
		{
			GameObject go = Child(windowsObj, name);
			Type windowClass = typeof(Window);
			// Types without a class of their own, such as store, get the plain Window.
			if (type == WindowType.dailyBonus)
				windowClass = typeof(DailyBonus);
			else if (type == WindowType.machineInfo)
				windowClass = typeof(MachineInfoWindow);
			else if (type == WindowType.settings)
				windowClass = typeof(SettingsWindow);
			// AddComponent is called through reflection because the class is only known at run
			// time; the cast needs each chosen class to be a Window.
			Window window = (Window)go.GetType().GetMethod("AddComponent").MakeGenericMethod(windowClass).Invoke(go, null);
			window.windowType = type;
			if (closeButton)
				Button(Child(go, "close"), windowsObj, "CloseWindow");
			// Deactivated only after the components and close button are in place.
			go.SetActive(false);
			return go;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			// Zeroed after parenting, so each new child sits on its parent's origin unless moved
			// later.
			go.transform.localPosition = Vector3.zero;
			return go;
		}

		static tk2dSprite Sprite(GameObject parent, string name, tk2dSpriteCollectionData collection)
		{
			tk2dSprite sprite = Child(parent, name).AddComponent<tk2dSprite>();
			sprite.Collection = collection;
			return sprite;
		}

		// A button that sends its method to the target when clicked.
		static tk2dUIItem Button(GameObject go, GameObject target, string method)
		{
			tk2dUIItem item = go.AddComponent<tk2dUIItem>();
			// On click the item sends the named method to target.
			item.sendMessageTarget = target;
			item.SendMessageOnClickMethodName = method;
			return item;
		}

		/// <summary>
		/// Gives each unassigned public reference field a new child named after the field, carrying
		/// that component, as the scene holds it.
		/// </summary>
		static void Fill(Component component)
		{
			// Only public instance fields are looked at; private or static references stay as they
			// are.
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				bool isObject = field.FieldType == typeof(GameObject);
				// Skips fields that are neither GameObject nor Component, and ones already set;
				// the cast to UnityEngine.Object makes a destroyed object compare equal to null
				// and get replaced.
				if ((!isObject && !typeof(Component).IsAssignableFrom(field.FieldType)) || (UnityEngine.Object)field.GetValue(component) != null)
					continue;
				// The child takes the field's name, so a field named cover gets a child named
				// cover.
				GameObject go = Child(component.gameObject, field.Name);
				if (isObject)
				{
					field.SetValue(component, go);
					continue;
				}
				Component added = (Component)go.GetType().GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(go, null);
				field.SetValue(component, added);
				// Recursion is limited to components in HomeController's namespace, so library
				// components such as tk2d ones never get their fields filled.
				if (added.GetType().Namespace == typeof(HomeController).Namespace)
					Fill(added);
			}
		}
		#endregion
	}
}
