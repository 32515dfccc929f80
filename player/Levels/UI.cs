// The UI kit's in-game set kept across levels, and the levels MinigameSelect, MainMenu and InGameUI.
using System;
using System.Collections.Generic;
using SELTADEX;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// The root of the UI set that is kept across levels. It stays null until the first UISet
	/// builds it, and UISet uses that null to choose between building and resetting.
	/// </summary>
	static GameObject uiRoot;
	/// <summary>
	/// The top-level screens under uiRoot, in the order UIScreen made them; only these are switched
	/// off and on by UIReset.
	/// </summary>
	static List<GameObject> uiScreens = new List<GameObject>();
	/// <summary>
	/// Every object under each screen, not the screens themselves, with the active state it had at
	/// the end of UIBuild; UIReset puts these states back.
	/// </summary>
	static List<KeyValuePair<GameObject, bool>> uiStart = new List<KeyValuePair<GameObject, bool>>();

	/// <summary>
	/// Deactivates the object and hands it back, so a hidden child can be made and assigned in one
	/// expression.
	/// </summary>
	static GameObject UIOff(GameObject g) { g.SetActive(false); return g; }
	static tk2dTextMesh UIText(string name, GameObject parent) { return Make(name, parent).AddComponent<tk2dTextMesh>(); }
	/// <summary>
	/// Makes a child holding a tk2dUIItem and then the component T, and returns T; callers use
	/// .gameObject when they need the object.
	/// </summary>
	static T UIBtn<T>(string name, GameObject parent) where T : Component
	{
		GameObject g = Make(name, parent);
		g.AddComponent<tk2dUIItem>();
		return g.AddComponent<T>();
	}
	/// <summary>
	/// A screen made here is registered in uiScreens, so it takes part in UIReset; objects made
	/// with Make directly under uiRoot would not.
	/// </summary>
	static GameObject UIScreen(string name)
	{
		GameObject g = Make(name, uiRoot);
		uiScreens.Add(g);
		return g;
	}
	/// <summary>
	/// One new child per name, returned in the same order as the names.
	/// </summary>
	static GameObject[] UIList(GameObject parent, params string[] names) { return Array.ConvertAll(names, n => Make(n, parent)); }

	// The set is built once; in each later level its screens start afresh, as a new scene's would.
	static void UISet()
	{
		bool fresh = uiRoot == null;
		// The quiet flag is on only while building or resetting; the finally turns it off even if
		// UIBuild or UIReset throws.
		Engine.quiet = true;
		try { if (fresh) UIBuild(); else UIReset(); }
		finally { Engine.quiet = false; }
		// Online and the menu controller's screens are set up only on the first build; on later
		// levels the kept objects already hold them.
		if (fresh)
		{
			Online(uiRoot);
			// The paths are relative to uiRoot; "Menus/About" is the About screen that UIBuild
			// made under the Menus screen.
			uiRoot.transform.Find("Menus").GetComponent<UIMainMenuController>().Screens = new[] { UIMenuScreen("Menus/About"), UIMenuScreen("AchievementsScreen") };
		}
	}

	/// <summary>
	/// Looks up a child of the kept set by path and returns its UIScreen; uiRoot must already be
	/// built, or reading its transform throws.
	/// </summary>
	static UIScreen UIMenuScreen(string path) { return uiRoot.transform.Find(path).GetComponent<UIScreen>(); }

	/// <summary>
	/// Screens go off first, every child is put back to its recorded state, and then the screens
	/// come back on. Switching a screen off and on runs its components' disable and enable
	/// handlers, with the children already back in their start state, so each screen starts afresh
	/// as a newly loaded scene's would.
	/// </summary>
	static void UIReset()
	{
		foreach (GameObject g in uiScreens) g.SetActive(false);
		foreach (KeyValuePair<GameObject, bool> p in uiStart) p.Key.SetActive(p.Value);
		foreach (GameObject g in uiScreens) g.SetActive(true);
	}

	static void UIBuild()
	{
		// The lists are cleared so a rebuild after uiRoot was lost records only the new objects.
		uiScreens.Clear();
		uiStart.Clear();
		uiRoot = Make("UI");
		// DontDestroyOnLoad keeps uiRoot, with all its screens, through later level loads.
		UnityEngine.Object.DontDestroyOnLoad(uiRoot);

		// Loading screen.
		UILoadingScreen loading = UIScreen("Loading").AddComponent<UILoadingScreen>();
		// The loading screen starts hidden; the standalone part inside it starts hidden too.
		loading.gLoadingScreen = UIOff(Make("LoadingScreen", loading.gameObject));
		loading.loadingBar = Make("LoadingBar", loading.gLoadingScreen).AddComponent<tk2dSlicedSprite>();
		loading.percentage = UIText("LoadingPercent", loading.gLoadingScreen);
		loading.gBeckyBlitz = Make("LoadingBecky", loading.gLoadingScreen);
		loading.gStandAlone = UIOff(Make("LoadingStandAlone", loading.gLoadingScreen));

		// The common bar: settings and how-to buttons.
		UICommon common = UIScreen("Common").AddComponent<UICommon>();
		common.gCommon = Make("CommonBar", common.gameObject);
		UIBtn<UIBtnSettings>("BtnSettings", common.gCommon);
		UIBtn<UIBtnShowHowTo>("BtnHowTo", common.gCommon);

		// The dimmer behind settings, confirm, advert and the open bag.
		UIBlackFade fade = UIScreen("Fade").AddComponent<UIBlackFade>();
		fade.sprite = UIOff(Make("Dim", fade.gameObject)).AddComponent<tk2dSprite>();

		// Mini-game HUD: the listeners stay on MiniGame, the panel (HUD) shows per game.
		GameObject mg = UIScreen("MiniGame");
		UIMiniGameController hud = mg.AddComponent<UIMiniGameController>();
		GameObject items = Make("Items", mg);
		// vHiddenPosition is 300 units up, where the items move when hidden.
		items.AddComponent<UIResultHidingObject>().vHiddenPosition = new Vector3(0, 300, 0);
		// The HUD panel starts hidden while its listeners stay on the active MiniGame screen; the
		// per-game panels and the score texts are children of the HUD.
		hud.gMiniGame = UIOff(Make("HUD", items));
		hud.BeckysBlitz = Make("HUDBecky", hud.gMiniGame);
		UIMiniGameBeckyHand hands = hud.BeckysBlitz.AddComponent<UIMiniGameBeckyHand>();
		hands.tHands = Make("HUDHands", hud.BeckysBlitz).transform;
		hands.vStartPosition = Vector3.zero;
		// The hands move from the origin to 40 units up.
		hands.vEndPosition = new Vector3(0, 40, 0);
		hud.PinballWhizzer = Make("HUDPinball", hud.gMiniGame);
		hud.RideLikeTheWind = Make("HUDRide", hud.gMiniGame);
		hud.txtScore = UIText("HUDScore", hud.gMiniGame);
		hud.txtScoreShadow = UIText("HUDScoreShadow", hud.gMiniGame);
		hud.txtBestScore = UIText("HUDBest", hud.gMiniGame);
		hud.txtBestScoreShadow = UIText("HUDBestShadow", hud.gMiniGame);
		UIMiniGameMeter meter = mg.AddComponent<UIMiniGameMeter>();
		meter.pClippedSprite = Make("ValueBar", hud.gMiniGame).AddComponent<tk2dClippedSprite>();
		// The meter's colour goes from red at its start to green at its end.
		meter.cStartColor = Color.red;
		meter.cEndColor = Color.green;
		mg.AddComponent<UIMiniGameScoreGlow>().sprite = Make("ScoreGlow", hud.gMiniGame).AddComponent<tk2dSprite>();
		mg.AddComponent<UIMiniGameGlow>().sprite = Make("ScoreFlash", hud.gMiniGame).AddComponent<tk2dSprite>();
		GameObject star = Make("BestStar", hud.gMiniGame);
		star.AddComponent<MeshRenderer>();
		star.AddComponent<UIMiniGameStar>().particle = star.AddComponent<ParticleSystem>();

		// Countdown 3-2-1.
		UIMiniGameCountdown countdown = UIScreen("Countdown").AddComponent<UIMiniGameCountdown>();
		countdown.fTimeOffset = 1f;
		// The countdown objects are Count3, Count2 and Count1, each hidden with a sprite, kept as
		// transforms in that order and spaced by a 1-second offset.
		countdown.aCountdownObjects = Array.ConvertAll(new[] { "3", "2", "1" }, n => { GameObject g = UIOff(Make("Count" + n, countdown.gameObject)); g.AddComponent<tk2dSprite>(); return g.transform; });

		// Results.
		UIResults results = UIScreen("Results").AddComponent<UIResults>();
		// The chained assignment stores the hidden page both in gResultsPage and in the local
		// page.
		GameObject page = results.gResultsPage = UIOff(Make("ResultPage", results.gameObject));
		results.txtScore = UIText("ResultScore", page);
		results.txtBestScore = UIText("ResultBest", page);
		results.txtBestScoreShadow = UIText("ResultBestShadow", page);
		results.gWinHeader = Make("WinHeader", page);
		results.gLoseHeader = Make("LoseHeader", page);
		results.gBtnContinue = UIBtn<UIBtnContinue>("ResultContinue", page).gameObject;
		results.gBtnTryAgain = UIBtn<UIBtnPlayAgain>("ResultPlayAgain", page).gameObject;
		// The win and lose art are fetched by index: 0–3 win for Becky, Rap, Pinball and Ride, and
		// 4–7 lose in the same order, as the next two lines assign.
		GameObject[] art = UIList(page, "WinBecky", "WinRap", "WinPinball", "WinRide", "LoseBecky", "LoseRap", "LosePinball", "LoseRide");
		results.gWinBecky = art[0]; results.gWinRap = art[1]; results.gWinPinball = art[2]; results.gWinRide = art[3];
		results.gLoseBecky = art[4]; results.gLoseRap = art[5]; results.gLosePinball = art[6]; results.gLoseRide = art[7];
		// The main menu and skip buttons sit on the results screen itself, outside the page, and
		// start hidden.
		results.gBtnMainMenu = UIOff(UIBtn<btnMainMenu>("ResultMainMenu", results.gameObject).gameObject);
		results.gBtnSkip = UIOff(UIBtn<UIBtnSkipGame>("ResultSkip", results.gameObject).gameObject);
		results.vOffScreenLoc = new Vector3(0, 800, 0);
		// Main menu slides from x -600 to -400, skip from 600 to 400, both at y -300.
		results.vOffScreenBtnMain = new Vector3(-600, -300, 0);
		results.vOnScreenBtnMain = new Vector3(-400, -300, 0);
		results.vOffScreenBtnSkip = new Vector3(600, -300, 0);
		results.vOnScreenBtnSkip = new Vector3(400, -300, 0);

		// Settings, with quit, restart (in a mini-game), about, continue and the sound toggles.
		UISettingsScreen settings = UIScreen("Settings").AddComponent<UISettingsScreen>();
		// The panel starts hidden and leaves by moving 800 units up.
		GameObject panel = settings.gSettingsScreen = UIOff(Make("SettingsPanel", settings.gameObject));
		settings.vTransitionOutPosition = new Vector3(0, 800, 0);
		settings.gBeckyBlitz = Make("SettingsBecky", panel);
		settings.gMenace = UIOff(Make("SettingsMenace", panel));
		UIBtn<UIBtnSettingsClose>("SettingsClose", panel);
		UIBtn<btnContinue>("SettingsContinue", panel);
		UIBtn<UISettingsScreenBtnQuit>("SettingsQuit", panel);
		// The restart button starts hidden, inside a one-element array.
		settings.gRestartBtn = new[] { UIOff(UIBtn<UISettingsScreenBtnRestart>("SettingsRestart", panel).gameObject) };
		UIBtn<UIBtnAbout>("SettingsAbout", panel);
		UIBtn<UIShowSignInScreenBtn>("SettingsSignIn", panel);
		foreach (EnumOptionType o in new[] { EnumOptionType.eMusicAudio, EnumOptionType.eMusicFX })
		{
			// The option decides the name: music is "Music", effects is "Effects". Each toggle
			// gets On and Off children.
			UIOptionToggle t = UIBtn<UIOptionToggle>(o == EnumOptionType.eMusicAudio ? "Music" : "Effects", panel);
			t.eOptionType = o;
			t.gToggleOn = Make("On", t.gameObject);
			t.gToggleOff = Make("Off", t.gameObject);
		}

		// The menu screens that every level's settings and bag open (About, achievements), under a controller that is not the main menu's.
		UIScreen about = UIOff(Make("About", UIScreen("Menus"))).AddComponent<UIScreen>();
		about.screenType = EnumUIScreen.eAbout;
		UIAboutScroll scroll = Make("AboutText", about.gameObject).AddComponent<UIAboutScroll>();
		scroll.gAboutScrollBar = UIBtn<tk2dUIItem>("AboutScrollBar", about.gameObject).gameObject;
		// Each arrow button gets a hidden "Pressed" child, found by the button's name, stored in
		// gUpButton; the down button uses the same field.
		UIBtn<UIAboutButtonUp>("AboutUp", about.gameObject).gUpButton = UIOff(Make("Pressed", about.transform.Find("AboutUp").gameObject));
		UIBtn<UIAboutButtonDown>("AboutDown", about.gameObject).gUpButton = UIOff(Make("Pressed", about.transform.Find("AboutDown").gameObject));
		UIBtn<UIBtnHideAbout>("AboutBack", about.gameObject);
		// This controller sits on Menus, not on the main menu; UISet sets its Screens after the
		// build.
		about.transform.parent.gameObject.AddComponent<UIMainMenuController>();

		// Confirm: quit or restart, each with yes, continue and close.
		UIConfirmScreen confirm = UIScreen("Confirm").AddComponent<UIConfirmScreen>();
		// The box starts hidden with both prompts inside it, so one box serves quit and restart.
		confirm.tConfirmScreen = UIOff(Make("ConfirmBox", confirm.gameObject)).transform;
		confirm.gQuitScreen = Make("QuitPrompt", confirm.tConfirmScreen.gameObject);
		UIBtn<UIConfirmScreenQuitBtn>("QuitYes", confirm.gQuitScreen);
		confirm.gRestartScreen = Make("RestartPrompt", confirm.tConfirmScreen.gameObject);
		UIBtn<UIConfirmScreenRestartBtn>("RestartYes", confirm.gRestartScreen);
		foreach (GameObject g in new[] { confirm.gQuitScreen, confirm.gRestartScreen })
		{
			// The names become QuitContinue, QuitClose, RestartContinue and RestartClose.
			string prompt = g == confirm.gQuitScreen ? "Quit" : "Restart";
			UIBtn<UIConfirmScreenContinueBtn>(prompt + "Continue", g);
			UIBtn<UIConfirmPopupCloseBtn>(prompt + "Close", g);
		}

		// How to play: one page per mini-game and the normal one.
		GameObject howTo = UIScreen("HowTo");
		UIHowToTransition slide = howTo.AddComponent<UIHowToTransition>();
		// The panel starts hidden and moves 800 units down to leave.
		slide.gHowTo = UIOff(Make("HowToPanel", howTo));
		slide.vTransitionOut = new Vector3(0, -800, 0);
		UIHowToPlay pages = howTo.AddComponent<UIHowToPlay>();
		// Each mini-game page is a one-element array and starts hidden.
		pages.gRap = new[] { UIOff(Make("HowToRap", slide.gHowTo)) };
		pages.gWhizzer = new[] { UIOff(Make("HowToPinball", slide.gHowTo)) };
		pages.gBecky = new[] { UIOff(Make("HowToBecky", slide.gHowTo)) };
		pages.gRide = new[] { UIOff(Make("HowToRide", slide.gHowTo)) };
		// The normal page is made through UIList and is not hidden; it stays active inside the
		// hidden panel.
		pages.gNormal = UIList(slide.gHowTo, "HowToNormal");
		UIBtn<UIHowToPlayCloseInGame>("HowToClose", slide.gHowTo);

		// Subtitles with a portrait per character.
		UISubtitleController subs = UIScreen("Subtitles").AddComponent<UISubtitleController>();
		subs.gSubtitleContainer = UIOff(Make("SubtitleBox", subs.gameObject));
		subs.text = UIText("SubtitleText", subs.gSubtitleContainer);
		subs.vOffscreenLocation = new Vector3(0, -500, 0);
		subs.vOnScreenLocation = new Vector3(0, -300, 0);
		// There is one portrait per EnumCharacter value below Count, indexed by that value.
		subs.characters = new UICharacterPortrait[(int)EnumCharacter.Count];
		for (int i = 0; i < subs.characters.Length; i++)
		{
			subs.characters[i] = Make("Portrait" + (EnumCharacter)i, subs.gSubtitleContainer).AddComponent<UICharacterPortrait>();
			subs.characters[i].eCharacter = (EnumCharacter)i;
		}

		// Notification popup and achievement banner.
		UINotificationPopup note = UIScreen("Notification").AddComponent<UINotificationPopup>();
		note.pNotification = UIOff(Make("Popup", note.gameObject));
		note.pTextMesh = UIText("NotificationText", note.pNotification);
		// The popup and the banner both use 500 up for transition in and 300 up for transition
		// out.
		note.vTransitionIn = new Vector3(0, 500, 0);
		note.vTransitionOut = new Vector3(0, 300, 0);
		UIAchievementNotification banner = UIScreen("Achievement").AddComponent<UIAchievementNotification>();
		banner.pNotification = UIOff(Make("Banner", banner.gameObject));
		banner.pTextMesh = UIText("BannerText", banner.pNotification);
		banner.pBadgeSprite = Make("BannerBadge", banner.pNotification).AddComponent<tk2dSprite>();
		banner.vTransitionIn = new Vector3(0, 500, 0);
		banner.vTransitionOut = new Vector3(0, 300, 0);

		// School bag with the map, the objectives (pranks and time pieces) and the achievements button.
		GameObject school = UIScreen("School");
		// The chained assignment stores the kit in UISchool.gSchoolObject and in the local kit.
		GameObject kit = school.AddComponent<UISchool>().gSchoolObject = Make("Kit", school);
		UIBagController bag = UIBtn<UIBagController>("Bag", kit);
		// The bag starts closed: the open object is hidden and the closed one is left active.
		bag.gBagOpen = UIOff(Make("BagOpen", bag.gameObject));
		bag.gBagClosed = Make("BagClosed", bag.gameObject);
		// The map starts hidden, and the bag refers to it; the map keeps the bag's transform.
		UIMapScreen map = UIOff(Make("Map", kit)).AddComponent<UIMapScreen>();
		bag.gMap = map.gameObject;
		map.tBagObject = bag.transform;
		map.item = Make("MapZoom", map.gameObject).AddComponent<tk2dUIItem>();
		map.btnClose = Make("MapClose", map.gameObject).AddComponent<tk2dUIItem>();
		map.tAbercrombie = Make("MapAbercrombie", map.gameObject).transform;
		map.tPlayer = Make("MapPlayer", map.gameObject).transform;
		UIObjectivesScreen todo = UIOff(Make("Objectives", kit)).AddComponent<UIObjectivesScreen>();
		bag.gToDo = todo.gameObject;
		todo.tBagObject = bag.transform;
		todo.item = Make("ObjectivesZoom", todo.gameObject).AddComponent<tk2dUIItem>();
		todo.btnClose = Make("ObjectivesClose", todo.gameObject).AddComponent<tk2dUIItem>();
		// There are five objective rows; each holds a text, a tick and a mark, which fill the
		// three arrays at the same index.
		todo.aObjectives = new tk2dTextMesh[5];
		todo.aCompletedTick = new GameObject[5];
		todo.aObjectiveMark = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject row = Make("Row" + i, todo.gameObject);
			todo.aObjectives[i] = UIText("Objective", row);
			todo.aCompletedTick[i] = Make("Tick", row);
			todo.aObjectiveMark[i] = Make("Mark", row);
		}
		GameObject hall = Make("HallScreen", todo.gameObject), will = Make("WillScreen", todo.gameObject);
		UIObjectivePrankScreen pranks = Make("PrankScreen", todo.gameObject).AddComponent<UIObjectivePrankScreen>();
		pranks.txtCount = UIText("PrankCount", pranks.gameObject);
		pranks.gPrankObject = new GameObject[6];
		pranks.gPrankNotFoundObject = new GameObject[6];
		UIObjectiveTimePartScreen pieces = Make("TimePieceScreen", todo.gameObject).AddComponent<UIObjectiveTimePartScreen>();
		pieces.txtCount = UIText("TimePieceCount", pieces.gameObject);
		pieces.gTimeObject = new GameObject[6];
		pieces.gTimeNotFoundObject = new GameObject[6];
		// There are six prank and six time piece slots, each named from its enum value, plus a
		// "No"-prefixed object for the not-found state.
		for (int i = 0; i < 6; i++)
		{
			pranks.gPrankObject[i] = Make(((DataStorage.PrankType)i).ToString(), pranks.gameObject);
			pranks.gPrankNotFoundObject[i] = Make("No" + (DataStorage.PrankType)i, pranks.gameObject);
			pieces.gTimeObject[i] = Make(((DataStorage.TimeCapsulePiece)i).ToString(), pieces.gameObject);
			pieces.gTimeNotFoundObject[i] = Make("No" + (DataStorage.TimeCapsulePiece)i, pieces.gameObject);
		}
		// The objective screens are kept in the order hall, pranks, time pieces, Will.
		todo.aObjectiveScreen = new[] { hall, pranks.gameObject, pieces.gameObject, will };
		UIAchievementButton achievements = Make("AchievementsButton", kit).AddComponent<UIAchievementButton>();
		UIAchievementBtn achievementsBtn = UIBtn<UIAchievementBtn>("BagAchievements", achievements.gameObject);
		// The achievements button starts hidden and takes 0.5 seconds to animate.
		achievements.tButton = UIOff(achievementsBtn.gameObject).transform;
		achievementsBtn.AnimationTime = 0.5f;
		// This must stay last in UIBuild, so the recorded states include every UIOff above.
		// GetComponentsInChildren with true also reaches inactive children, and the screen's own
		// transform is skipped, since UIReset handles screens separately.
		foreach (GameObject g in uiScreens)
			foreach (Transform t in g.GetComponentsInChildren<Transform>(true))
				if (t != g.transform) uiStart.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeSelf));
	}

	// The dev menu: a button per level and one that clears the PlayerPrefs.
	static void MinigameSelect()
	{
		// The menu's camera field gets the tk2dCamera added to the MainCamera object.
		MinigameSelect.UIController menu = Make("MinigameSelect").AddComponent<MinigameSelect.UIController>();
		GameObject cam = Make("Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Set(menu, "cam", cam.AddComponent<tk2dCamera>());
		// The fields and names are paired by index, and both arrays have six entries.
		string[] fields = { "btnSchool", "btnAiNoCorridor", "btnPinball", "btnRapBattle", "btnSurfNTurf", "clearPlayerPrefs" };
		string[] names = { "Interstitial", "AiNoCorridor", "Pinball", "RapBattle", "Whoopie", "ClearPrefs" };
		for (int i = 0; i < fields.Length; i++)
		{
			GameObject b = Make(names[i], menu.gameObject);
			Set(menu, fields[i], b.AddComponent<tk2dUIItem>());
			// Each label shows its button's name, except ClearPrefs, which reads "Clear
			// PlayerPrefs".
			UIText("Label", b).text = names[i] == "ClearPrefs" ? "Clear PlayerPrefs" : names[i];
		}
	}

	// The main menu: stage one or two, how to play, achievements, the mini-game tiles, the progress tentacle, the about and advert screens.
	static void MainMenu()
	{
		GameObject menu = Make("Menu");
		UIMainMenuController controller = menu.AddComponent<UIMainMenuController>();
		// This marks the main menu's own controller, unlike the one on the kept Menus screen.
		controller.bMainMenu = true;
		UIScreen main = Make("Main", menu).AddComponent<UIMainMenuScreen>();
		main.screenType = EnumUIScreen.eMainMenuBeckyBlitz;
		// The stage controller has two groups: stage one with Start, and stage two with Continue
		// and Restart; both start buttons use the same component type.
		UIMainMenuStageController stage = Make("Stage", main.gameObject).AddComponent<UIMainMenuStageController>();
		stage.gStageOne = Make("StageOne", stage.gameObject);
		stage.gStageTwo = Make("StageTwo", stage.gameObject);
		UIBtn<UIMainMenuBtnStart>("Start", stage.gStageOne);
		UIBtn<UIMainMenuBtnStart>("Continue", stage.gStageTwo);
		UIBtn<UIMainMenuBtnRestart>("Restart", stage.gStageTwo);
		UIBtn<UIMainMenuBtnHowToPlay>("HowToPlay", main.gameObject).AnimationTime = 0.5f;
		UIBtn<UIMainMenuBtnAchievements>("Achievements", main.gameObject).AnimationTime = 0.5f;
		SELTADEX.EnumMiniGames[] games = { SELTADEX.EnumMiniGames.eBeckysBlitz, SELTADEX.EnumMiniGames.ePinballWhizzer, SELTADEX.EnumMiniGames.eRapBattle, SELTADEX.EnumMiniGames.eRideLikeTheWind };
		foreach (SELTADEX.EnumMiniGames game in games)
		{
			// The tile name drops the enum's first character, so eBeckysBlitz gives
			// "TileBeckysBlitz".
			UIMainMenuMiniGameSelection tile = Make("Tile" + game.ToString().Substring(1), main.gameObject).AddComponent<UIMainMenuMiniGameSelection>();
			tile.EnumMiniGames = game;
			tile.AnimationTime = 0.5f;
			// Each tile has Locked and Unlocked buttons and a lock icon.
			tile.gLockedObject = UIBtn<tk2dUIItem>("Locked", tile.gameObject).gameObject;
			tile.gUnlockedObject = UIBtn<tk2dUIItem>("Unlocked", tile.gameObject).gameObject;
			tile.gLockIcon = Make("Lock", tile.gameObject);
		}
		UIMainMenuTenticleController tentacle = Make("Tentacle", main.gameObject).AddComponent<UIMainMenuTenticleController>();
		// Each section gets six suckers, each with a renderer and an "Off" child.
		Func<string, UIMainMenuTenticleSection> section = name =>
		{
			UIMainMenuTenticleSection sec = Make(name, tentacle.gameObject).AddComponent<UIMainMenuTenticleSection>();
			sec.aTenticleSuckers = new UIMainMenuTenticleSucker[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject sucker = Make(name + "Sucker" + i, sec.gameObject);
				sucker.AddComponent<MeshRenderer>();
				Make("Off", sucker);
				sec.aTenticleSuckers[i] = sucker.AddComponent<UIMainMenuTenticleSucker>();
			}
			return sec;
		};
		// The sections are named Pranks, AllPranks, TimePieces and Ride, and assigned to the
		// pinball, Becky, rap and ride fields in that order.
		tentacle.aPinballWhizzer = section("Pranks");
		tentacle.aBeckyBlitz = section("AllPranks");
		tentacle.aRap = section("TimePieces");
		tentacle.aRide = section("Ride");

		// The two lookups go through uiRoot, so the kept UI set must be built before MainMenu
		// runs, or they throw.
		controller.Screens = new[] { main, UIMenuScreen("Menus/About"), UIMenuScreen("AchievementsScreen") };

		UIAdvertScreen advert = Make("Advert", menu).AddComponent<UIAdvertScreen>();
		// The advert starts 1000 units to the right.
		advert.transform.localPosition = new Vector3(1000, 0, 0);
		advert.gBecky = Make("AdvertBecky", advert.gameObject);
		advert.gWhizzer = Make("AdvertPinball", advert.gameObject);
		advert.gRap = Make("AdvertRap", advert.gameObject);
		advert.gRide = Make("AdvertRide", advert.gameObject);
		UIBtn<UIBtnCloseAdvert>("AdvertClose", advert.gameObject);
	}

	// The UI kit's own scene (what the unlocked tiles load): the kit's screens are the kept set; here the test panel (T) and the dev shortcuts.
	static void InGameUI()
	{
		// The game's pause listener (GAME_PAUSE stops time, GAME_UNPAUSE starts it), as in the school.
		Make("SchoolSceneManager").AddComponent<SchoolSceneManager>();
		// The dev object has the test panel, pause, quit and gesture components.
		GameObject dev = Make("Dev");
		dev.AddComponent<UIInGameTests>();
		dev.AddComponent<GlobalPause>();
		dev.AddComponent<GlobalQuit>();
		dev.AddComponent<PointCloudRecognizer>();
		dev.AddComponent<PointCloudGestureHandler>();

		// The prefab's builder makes a button whose tk2dUIItem sends "OnLoadLevel" to its own
		// object on click. The button also carries a BasicLoadLevel and a sliced sprite with a
		// text child.
		GameObject button = Engine.Prefab("LevelButton", g =>
		{
			tk2dUIItem item = g.AddComponent<tk2dUIItem>();
			item.sendMessageTarget = g;
			item.SendMessageOnClickMethodName = "OnLoadLevel";
			g.AddComponent<BasicLoadLevel>();
			UIText("Text", Make("ButtonGraphic", g).AddComponent<tk2dSlicedSprite>().gameObject);
		});
		BasicViewUIController grid = Make("LevelGrid").AddComponent<BasicViewUIController>();
		// The buttons are parented to the grid itself, one for each of the four scene names.
		Set(grid, "btnPrefab", button);
		Set(grid, "btnParent", grid.transform);
		Set(grid, "sceneNames", new[] { "MinigameSelect", "MainMenu", "Pinball", "RapBattle" });

		Make("BackGUI").AddComponent<BackGUI>();
		// The cutscene sequence is given a length of 5.
		Make("Cutscene").AddComponent<CutsceneSequence>().length = 5f;
		// The skip button is made as a child of the dev object.
		UIBtn<SkipBtn>("Skip", dev);
	}
}
