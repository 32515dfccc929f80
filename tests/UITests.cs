// The UI kit and menus (J1-J10 and the MinigameSelect dev menu) played from the start, and the rules their screens rest on.
using System;
using System.Linq;
using Xunit;

/// <summary>
/// Runs the UI levels and MinigameSelect from a fresh start. The in-game test panel seeds or
/// changes saved progress, and the checks read the show/hide, text and pref lines in the log.
/// </summary>
public class UITests
{
	// The in-game test panel (T) opened on one of its sections.
	const string Panel = "frames 2; key T; gui \"{0}\"; ";

	/// <summary>
	/// Same as Play.Run, but any "Exception" in the output fails the test at once.
	/// </summary>
	static string Run(string level, string cmds, string prefs = null)
	{
		string o = Play.Run(level, cmds + "\n", prefs);
		Assert.DoesNotContain("Exception", o);
		return o;
	}

	static int Index(string o, string line)
	{
		// Appending "\n" matches a whole line, not the start of a longer one. The first match's
		// position is what callers compare to check order.
		int i = o.IndexOf(line + "\n", StringComparison.Ordinal);
		Assert.True(i >= 0, "missing: " + line);
		return i;
	}

	[Fact]
	public void MinigameSelectClearsThePrefsAndLoadsEachLevel()
	{
		string prefs = Play.NewPrefs();
		// The first run unlocks a mini-game so that there is a saved pref for ClearPrefs to
		// remove.
		Run("InGameUI", string.Format(Panel, "Mini Games") + "gui Unlock 1", prefs);
		// A null level starts the player with no level argument. The prefs folder carries over
		// from the run before.
		string o = Run(null, "frames 2; click ClearPrefs; text ClearPrefs/Label; wait 1.1; text ClearPrefs/Label; prefs; click Interstitial; frames 2; "
			+ "level MinigameSelect; frames 1; click AiNoCorridor; frames 2; level MinigameSelect; frames 1; click Pinball; frames 2; "
			+ "level MinigameSelect; frames 1; click RapBattle; frames 2; level MinigameSelect; frames 1; click Whoopie; frames 2", prefs);
		// The label reads OK! first and shows "Clear PlayerPrefs" again later, after the 1.1
		// second wait.
		Assert.True(Index(o, "text ClearPrefs/Label: OK!") < o.LastIndexOf("text MinigameSelect/ClearPrefs/Label: Clear PlayerPrefs"));
		// The prefs dump after clearing lists no unlocked key.
		Assert.DoesNotContain("pref unlocked", o);
		foreach (string level in new[] { "Interstitial", "AiNoCorridor", "Pinball", "RapBattle", "Whoopie" }) Index(o, "level " + level + " loaded");
	}

	[Fact]
	public void MainMenuScreensChangeAndStartLoadsTheGame()
	{
		// Steps through how-to, achievements, settings, about, the locked tile's advert and Start,
		// in that order.
		string o = Run("MainMenu", "wait 1; click HowToPlay; wait 1; click HowToClose; wait 1; click Achievements; wait 1; click AchievementsDown; "
			+ "click AchievementsBack; wait 1; click BtnSettings; click SettingsAbout; wait 1; down AboutDown; wait 0.5; up AboutDown; where AboutText; "
			+ "click AboutBack; wait 1; click SettingsClose; wait 1; click TileBeckysBlitz/Locked; wait 1; click AdvertClose; wait 1; click Start; wait 3; prefs");
		Assert.True(Index(o, "show UI/HowTo/HowToPanel") < Index(o, "hide UI/HowTo/HowToPanel"));
		Assert.True(Index(o, "show UI/AchievementsScreen") < o.LastIndexOf("hide UI/AchievementsScreen"));
		Assert.True(Index(o, "show UI/Menus/About") < o.LastIndexOf("hide UI/Menus/About"));
		// Holding AboutDown for half a second moves AboutText off the origin.
		Assert.DoesNotContain("AboutText at (0.0, 0.0, 0.0)", o);
		Index(o, "show UI/Menus/About/AboutDown/Pressed");
		// Clicking the locked BeckysBlitz tile hides AdvertPinball but not AdvertBecky.
		Index(o, "hide Menu/Advert/AdvertPinball");
		Assert.DoesNotContain("hide Menu/Advert/AdvertBecky", o);
		// The loading screen appears before the first level, AiNoCorridor, loads. HasStartedGame
		// is then saved.
		Assert.True(Index(o, "show UI/Loading/LoadingScreen") < Index(o, "level AiNoCorridor loaded"));
		Index(o, "pref HasStartedGame = 1");
	}

	[Fact]
	public void MainMenuFollowsTheSavedProgress()
	{
		string prefs = Play.NewPrefs();
		// Collects five objectives and unlocks three mini-games in a single panel run, all saved
		// to the shared prefs folder.
		Run("InGameUI", string.Format(Panel, "Objectives") + "gui \"Collect eTulipSurprise\"; gui \"Collect eRope\"; gui \"Collect eLockingThingy\"; "
			+ "gui \"Collect ePileOfGears\"; gui \"Collect eVitalGizmo\"; gui Back; gui \"Mini Games\"; gui Unlock 3", prefs);
		string first = Run("MainMenu", "frames 2; click TileRideLikeTheWind/Unlocked; wait 3", prefs);
		// With that progress, StageTwo is hidden and only the first pranks sucker loses its Off
		// overlay. No time-piece sucker does.
		Index(first, "hide Menu/Main/Stage/StageTwo");
		Index(first, "hide Menu/Main/Tentacle/Pranks/PranksSucker1/Off");
		Assert.DoesNotContain("PranksSucker2/Off", first);
		Assert.DoesNotContain("TimePiecesSucker0/Off", first);
		Index(first, "level InGameUI loaded");
		// Adding the mirror turns off the Off overlay for the second all-pranks sucker but not the
		// third.
		Run("InGameUI", string.Format(Panel, "Objectives") + "gui \"Collect eMagicMirror\"", prefs);
		string mirror = Run("MainMenu", "frames 2", prefs);
		Index(mirror, "hide Menu/Main/Tentacle/AllPranks/AllPranksSucker2/Off");
		Assert.DoesNotContain("AllPranksSucker3/Off", mirror);
		// Three more collections reach the second time-piece sucker but not the third.
		Run("InGameUI", string.Format(Panel, "Objectives") + "gui \"Collect eBiliousBladder\"; gui \"Collect eHairQueen\"; gui \"Collect eSpanish\"", prefs);
		string pranks = Run("MainMenu", "frames 2", prefs);
		Index(pranks, "hide Menu/Main/Tentacle/TimePieces/TimePiecesSucker2/Off");
		Assert.DoesNotContain("TimePiecesSucker3/Off", pranks);
		// Restart is first cancelled with Continue, then confirmed with Yes, which leads to an
		// AiNoCorridor load.
		string second = Run("MainMenu", "frames 2; click Start; frames 2; level MainMenu; frames 2; click Restart; wait 1; click RestartContinue; wait 1; click Restart; wait 1; click RestartYes; wait 3", prefs);
		// Only the menu after the last MainMenu load is checked for StageOne being hidden.
		Index(second.Substring(second.LastIndexOf("level MainMenu loaded")), "hide Menu/Main/Stage/StageOne");
		Assert.True(Index(second, "hide UI/Confirm/ConfirmBox/QuitPrompt") < second.LastIndexOf("level AiNoCorridor loaded"));
	}

	[Fact]
	public void SettingsPauseTogglesAndQuit()
	{
		// Effects is toggled twice, with a prefs dump after each, so both the 0 and the 1 values
		// are printed.
		string o = Run("InGameUI", "frames 2; click BtnSettings; wait 1; click Music; click Effects; prefs; click Effects; prefs; "
			+ "click SettingsQuit; wait 1; click QuitYes; wait 3");
		// Opening settings stops time before the music toggle shows Off.
		Assert.True(Index(o, "time scale 0") < Index(o, "show UI/Settings/SettingsPanel/Music/Off"));
		Index(o, "pref option_eMusicAudio = 0");
		Index(o, "pref option_eMusicFX = 0");
		Index(o, "pref option_eMusicFX = 1");
		Assert.True(Index(o, "hide UI/Confirm/ConfirmBox/RestartPrompt") < Index(o, "level MainMenu loaded"));
		// The last resume comes before the main menu loads, so quitting from the paused settings
		// restores time first.
		Assert.True(o.LastIndexOf("time scale 1") < Index(o, "level MainMenu loaded"));
	}

	[Fact]
	public void ConfirmScreenHasThreeWaysOut()
	{
		// Reaches the quit confirmation from settings. It is used twice, once for each of the two
		// cancel buttons.
		string quit = "click BtnSettings; wait 1; click SettingsQuit; wait 1; ";
		string o = Run("InGameUI", "frames 2; " + quit + "click QuitContinue; wait 1; active ConfirmBox; " + quit + "click QuitClose; wait 1; active ConfirmBox; active SettingsPanel; "
			+ "click SettingsQuit; wait 1; click QuitYes; wait 3");
		// cont is the first resume, from QuitContinue. close is the first "ConfirmBox is hidden"
		// report after it, found with a plain IndexOf so a miss gives -1.
		int cont = Index(o, "time scale 1"), close = o.IndexOf("ConfirmBox is hidden", cont + 1);
		Assert.True(cont < Index(o, "ConfirmBox is hidden"));
		// The close > 0 check rejects a missing report. The later SettingsPanel report must follow
		// it, showing QuitClose leaves settings open.
		Assert.True(close > 0 && Index(o, "SettingsPanel is shown") > close);
		Index(o, "level MainMenu loaded");
	}

	[Fact]
	public void LoadingScreenShowsProgressThenActivatesAtTimeScaleOne()
	{
		// The game is paused with P before quitting, so the load has to bring time back itself.
		string o = Run("InGameUI", "frames 2; key P; click BtnSettings; click SettingsQuit; wait 1; click QuitYes; wait 3");
		Assert.True(Index(o, "text UI/Loading/LoadingScreen/LoadingPercent: 90%") < Index(o, "level MainMenu loaded"));
		Index(o, "text UI/Loading/LoadingScreen/LoadingPercent: 45%");
		// LastIndexOf searches backward from the load line. The last resume before the load comes
		// after the 90% text, so time restarts only once progress reaches 90%.
		Assert.True(o.LastIndexOf("time scale 1", Index(o, "level MainMenu loaded")) > Index(o, "text UI/Loading/LoadingScreen/LoadingPercent: 90%"));
	}

	[Fact]
	public void HudShowsScoreBestBarAndCountdown()
	{
		// Shows the HUD, sets a score and a random bar value, then runs the countdown.
		string o = Run("InGameUI", string.Format(Panel, "Mini Games") + "gui \"Show UI\" 2; gui \"Set Score\" 2; gui \"Set Random Value Bar\" 2; gui Countdown; wait 3.5");
		Index(o, "show UI/MiniGame/Items/HUD/HUDBecky");
		// 37 is the length of the "text UI/MiniGame/Items/HUD/HUDScore: " prefix. What follows
		// must be exactly 5 characters, and the best line must repeat it.
		string score = o.Split('\n').First(l => l.StartsWith("text UI/MiniGame/Items/HUD/HUDScore: ")).Substring(37);
		Assert.Equal(5, score.Length);
		Index(o, "text UI/MiniGame/Items/HUD/HUDBest: " + score);
		Assert.True(Index(o, "show UI/Countdown/Count3") < Index(o, "show UI/Countdown/Count2"));
		Assert.True(Index(o, "show UI/Countdown/Count1") < Index(o, "hide UI/Countdown/Count1"));
	}

	[Fact]
	public void CountdownWaitsWhileSettingsOrHowToShow()
	{
		// The countdown starts, then settings open after 10 frames. Count2 must still be hidden 3
		// seconds later, and Count1 the same way behind the how-to.
		string o = Run("InGameUI", string.Format(Panel, "Mini Games") + "gui Countdown; frames 10; click BtnSettings; wait 3; active Count2; click SettingsClose; "
			+ "click BtnHowTo; wait 3; active Count1; click HowToClose; wait 2.5");
		Index(o, "Count2 is hidden");
		Index(o, "Count1 is hidden");
		// Each count shows only after the check that found it hidden, so the countdown resumed
		// once the panel closed.
		Assert.True(Index(o, "show UI/Countdown/Count2") > Index(o, "Count2 is hidden"));
		Assert.True(Index(o, "show UI/Countdown/Count1") > Index(o, "Count1 is hidden"));
	}

	[Fact]
	public void ResultsSaveABeatenBestOnlyAndTheirButtonsWork()
	{
		string o = Run("InGameUI", string.Format(Panel, "Mini Games") + "gui \"Show Results (WIN)\" 4; wait 1; click ResultContinue; wait 1; "
			+ "gui \"Show Results (LOSE)\" 4; wait 1; click ResultPlayAgain; wait 1; gui \"Show Results (LOSE)\" 4; wait 1; prefs; click ResultMainMenu; wait 3");
		// 40 is the length of the "text UI/Results/ResultPage/ResultScore: " prefix. The rest of
		// each line parses as that page's score.
		int[] scores = o.Split('\n').Where(l => l.StartsWith("text UI/Results/ResultPage/ResultScore: ")).Select(l => int.Parse(l.Substring(40))).ToArray();
		Assert.Equal(3, scores.Length);
		// The third result, a lose, scores below the second, and the saved pref holds the highest
		// of the three scores.
		Assert.True(scores[2] < scores[1]);
		Index(o, "pref score_ePinballWhizzer = " + scores.Max());
		// The best line appears on only two of the three results pages.
		Assert.Equal(2, o.Split('\n').Count(l => l.StartsWith("text UI/Results/ResultPage/ResultBest: ")));
		Assert.True(Index(o, "hide UI/Results/ResultPage/WinHeader") > Index(o, "hide UI/Results/ResultPage"));
		Index(o, "level MainMenu loaded");
	}

	[Fact]
	public void SubtitleNotificationAndBannerGoAfterTheirTime()
	{
		string o = Run("InGameUI", string.Format(Panel, "Notifications") + "gui \"Show Subtitle\"; gui \"Show Notification\"; gui \"Show Achievement Unlock\"; wait 1.5; "
			+ "active Banner; active SubtitleBox; wait 1.5; active SubtitleBox; active Popup; wait 2; active Popup; active Banner; wait 1; active Banner");
		// Each of the subtitle, popup and banner is shown first and hidden at a later check.
		Assert.True(Index(o, "SubtitleBox is shown") < Index(o, "SubtitleBox is hidden"));
		Assert.True(Index(o, "Popup is shown") < Index(o, "Popup is hidden"));
		Assert.True(Index(o, "Banner is shown") < Index(o, "Banner is hidden"));
		Index(o, "text UI/Notification/Popup/NotificationText: Lorum Ipsum");
	}

	[Fact]
	public void ANewSubtitleOrNotificationOutlivesTheOldOnesHide()
	{
		// Each item is re-shown before the earlier one's timer would hide it. The three active
		// checks must all report shown.
		string o = Run("InGameUI", string.Format(Panel, "Notifications") + "gui \"Show Notification\"; gui \"Show Subtitle\"; wait 2.3; gui \"Show Subtitle\"; wait 0.7; "
			+ "gui \"Show Notification\"; wait 0.5; active SubtitleBox; wait 1.5; active Popup; wait 2.3; gui \"Show Notification\"; wait 1; active Popup");
		// All three checks, SubtitleBox once and Popup twice, must say "is shown", so no earlier
		// timer hid a newer one.
		Assert.Equal(3, o.Split('\n').Count(l => l.EndsWith(" is shown")));
	}

	[Fact]
	public void SchoolBagOpensZoomsAndCloses()
	{
		// Opens the bag, zooms and closes the map, zooms the objectives, then closes the bag.
		string o = Run("InGameUI", "frames 2; click Bag; wait 1; click MapZoom; wait 1; click MapClose; wait 1; click ObjectivesZoom; wait 1; click Bag; wait 1");
		Assert.True(Index(o, "show UI/School/Kit/Map") < Index(o, "hide UI/School/Kit/Map/MapZoom"));
		Index(o, "text UI/School/Kit/Objectives/Row0/Objective: Travel To Assembly Hall");
		Assert.True(Index(o, "hide UI/School/Kit/Objectives") > Index(o, "hide UI/School/Kit/Objectives/ObjectivesZoom"));
		Index(o, "show UI/School/Kit/Bag/BagClosed");
		Assert.True(Index(o, "show UI/School/Kit/AchievementsButton/BagAchievements") < Index(o, "hide UI/School/Kit/AchievementsButton/BagAchievements"));
	}

	[Fact]
	public void ObjectivesCompleteInStoryOrder()
	{
		// Completes the assembly hall, then collects the six pranks through the panel, and dumps
		// prefs.
		string o = Run("InGameUI", "frames 2; click Bag; wait 1; key T; gui Objectives; gui \"Complete Assembly Hall\"; "
			+ string.Concat(new[] { "eTulipSurprise", "eBiliousBladder", "eMagicMirror", "eHairQueen", "eSpanish", "eRope" }.Select(p => "gui \"Collect " + p + "\"; ")) + "prefs");
		Assert.True(Index(o, "Completed eTravelToAssemblyHall") < Index(o, "Completed ePickupTulipSurprise"));
		// The prank counter reads 6/6 before the prank objective is marked complete.
		Assert.True(Index(o, "text UI/School/Kit/Objectives/PrankScreen/PrankCount: 6/6") < Index(o, "Completed eFindWillsOtherPranks"));
		// Row 0 now holds the time capsule objective, and the assembly hall one has moved to row
		// 3.
		Index(o, "text UI/School/Kit/Objectives/Row0/Objective: Find Pieces of the Time Capsule");
		Index(o, "text UI/School/Kit/Objectives/Row3/Objective: Travel To Assembly Hall");
		Index(o, "pref completed_eFindWillsOtherPranks = 1");
	}

	[Fact]
	public void TestPanelUnlocksLocksAndResets()
	{
		// Unlocking 2 saves unlockedeBeckysBlitz = 1, and Lock then saves 0. After Reset, no prank
		// pref for the collected rope is dumped.
		string o = Run("InGameUI", string.Format(Panel, "Mini Games") + "gui Unlock 2; prefs; gui Lock; prefs; gui Back; gui Objectives; gui \"Complete Assembly Hall\"; prefs; gui \"Collect eRope\"; gui Reset; prefs; key T; gui Back");
		Index(o, "pref unlockedeBeckysBlitz = 1");
		Index(o, "pref completed_eTravelToAssemblyHall = 1");
		Index(o, "pref unlockedeBeckysBlitz = 0");
		Assert.DoesNotContain("pref prank_eRope", o);
	}

	[Fact]
	public void DevShortcutsLoadPauseAndSkip()
	{
		// Reaches MinigameSelect four ways: gui <, key Q, gesture Q, and key Q while paused with
		// P.
		string o = Run("InGameUI", "frames 2; key P; key P; send Cutscene StartCutscene; click Skip; click LevelGrid/MainMenu; frames 2; gui <; frames 2; "
			+ "level InGameUI; key Q; frames 2; level InGameUI; gesture Q; frames 2; level InGameUI; key P; key Q; frames 2");
		Assert.True(Index(o, "time scale 0") < Index(o, "time scale 1"));
		// The last pause comes before the last resume, which comes before the last MinigameSelect
		// load, so leaving while paused resumes time first.
		Assert.True(o.LastIndexOf("time scale 0") < o.LastIndexOf("time scale 1") && o.LastIndexOf("time scale 1") < o.LastIndexOf("level MinigameSelect loaded"));
		Assert.Equal(4, o.Split('\n').Count(l => l == "level MinigameSelect loaded"));
		Index(o, "level MainMenu loaded");
	}
}
