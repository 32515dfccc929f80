// The school: click to move, collectables and saved progress, the story launcher, returns from mini-games, rooms, cheats, loader.
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Starts the player on the school level or on a mini-game, optionally seeded with saved prefs, and
/// asserts on the printed log.
/// </summary>
public class SchoolTests
{
	/// <summary>
	/// 4.5 seconds is past the start cutscene. The new-game test below shows the pranks hidden
	/// before that point and shown after it.
	/// </summary>
	const string Start = "wait 4.5; ";

	static string School(string commands, string prefs = null) { return Play.Run("Corridor - expanded", commands, prefs); }

	// Saved progress as a returning player has it.
	static string Saved(params string[] keys)
	{
		string prefs = Play.NewPrefs();
		// Writes one "key=1" line per key into PlayerPrefs.txt in the folder that Play.Run hands
		// the player through UNITY_PREFS_DIR.
		File.WriteAllLines(Path.Combine(prefs, "PlayerPrefs.txt"), System.Array.ConvertAll(keys, k => k + "=1"));
		return prefs;
	}

	// Where the character was the nth time it was asked, on the floor (x, z).
	static float[] At(string output, string who, int nth)
	{
		// nth counts from zero. Only x and z are captured and y is skipped. Asking past the last
		// report throws from the MatchCollection indexer.
		Match m = Regex.Matches(output, who + @" at \((-?[\d.]+), -?[\d.]+, (-?[\d.]+)\)")[nth];
		// The invariant culture matches the '.' decimal separator in the log whatever the
		// machine's locale.
		return new[] { float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) };
	}

	static float Moved(string output, string who, int nth)
	{
		// nth counts from one, measuring from report nth-1 to report nth, so nth 0 throws. For
		// example, (0, 0) to (0.6, 0.8) gives 1.0.
		float[] a = At(output, who, nth - 1), b = At(output, who, nth);
		return (float)System.Math.Sqrt((b[0] - a[0]) * (b[0] - a[0]) + (b[1] - a[1]) * (b[1] - a[1]));
	}

	/// <summary>
	/// The counts sit on separate lines. For example, Count(1, 0, 0) is "ItemCount:
	/// Pranks:1\nHomework:0\nParts:0".
	/// </summary>
	static string Count(int pranks, int homework, int parts) { return "ItemCount: Pranks:" + pranks + "\nHomework:" + homework + "\nParts:" + parts; }

	[Fact]
	public void J15_TouchWalksOpensDoorsCollectsAndHandsOverTheToilet()
	{
		// Becky is reported before and after the toilet touch. Mitchell is reported twice at the
		// same moments.
		string o = School(Start + "touch DoorFront; wait 7; touch TULIP; wait 4; touch TULIP; wait 7; where Becky; where Mitchell; touch GirlsToilet; wait 2; where Becky; where Mitchell");
		Assert.Contains("opening door 1", o);
		Assert.Contains("hide [school]/[Door]/DoorFront", o);
		Assert.Contains("collect item:TULIP", o);
		// Becky's x must rise by more than 1 between her two reports, while Mitchell's distance
		// between his must be exactly zero.
		Assert.True(At(o, "Becky", 1)[0] > At(o, "Becky", 0)[0] + 1);
		Assert.Equal(0f, Moved(o, "Mitchell", 1));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void DoubleTouchRunsAndSingleTouchesWalk()
	{
		// Two single floor touches are each followed by a second, then one "touch Floor 2".
		string o = School(Start + "where Mitchell; touch Floor; wait 1; where Mitchell; touch Floor; wait 1; where Mitchell; touch Floor 2; wait 1; where Mitchell");
		Assert.InRange(Moved(o, "Mitchell", 1), 0.9f, 1.1f);
		Assert.InRange(Moved(o, "Mitchell", 2), 0.9f, 1.1f);
		// In the same one second, the "touch Floor 2" move covers about twice the distance of a
		// single touch.
		Assert.InRange(Moved(o, "Mitchell", 3), 1.9f, 2.2f);
	}

	[Fact]
	public void J16_ACollectedPrankIsSavedCountedAndGoneNextTime()
	{
		string prefs = Play.NewPrefs();
		// ROPE is touched right after the second TULIP touch with no wait, and the test expects it
		// not to be collected.
		string o = School(Start + "touch TULIP 2; wait 5; touch TULIP; touch ROPE; wait 7; prefs", prefs);
		Assert.Contains("HandleItemCollected=TULIP", o);
		Assert.Contains("show [school]/[Collectables]/ShowTULIP", o);
		Assert.Contains(Count(1, 0, 0), o);
		Assert.Contains("Destroy TULIP", o);
		Assert.Contains("pref collectableTulip = 1", o);
		Assert.DoesNotContain("collect item:ROPE", o);
		// A second run on the same prefs folder sees TULIP as already collected and gone from the
		// scene, while ROPE stays.
		o = School(Start + "active TULIP; active ROPE/Item", prefs);
		Assert.Contains("item already collected=TULIP", o);
		Assert.Contains(Count(1, 0, 0), o);
		Assert.Contains("host: no object TULIP", o);
		Assert.Contains("ROPE/Item is shown", o);
	}

	[Fact]
	public void J16_J17_TheSixthPrankQueuesItsCutsceneShowsPartsAndHomeworkAndLoadsTheCorridorRun()
	{
		// Five pranks are saved up front, so collecting WHOOPIE makes the sixth, matching the
		// count of 6 below.
		string o = School(Start + "touch WHOOPIE 2; wait 5.5; touch WHOOPIE; wait 6.5; active PART1/Item; active HOMEWORK6/Item; enter AssemblyTrigger Mitchell; wait 2.5",
			Saved("collectableTulip", "collectableRope", "collectableMirror", "collectableInquisitor", "collectableQueen"));
		Assert.Contains(Count(6, 0, 0), o);
		Assert.Contains("PART1/Item is shown", o);
		Assert.Contains("HOMEWORK6/Item is shown", o);
		Assert.Contains("Activate pre-AiNoCorridor positions", o);
		Assert.Contains("ProcessCutsceneQueue::2", o);
		Assert.Contains("level AiNoCorridor loaded", o);
	}

	[Fact]
	public void J17_TheMirrorLoadsPinballAndTheLastOfEighteenLoadsTheRapBattle()
	{
		string o = School(Start + "touch MIRROR 2; wait 5; touch MIRROR; wait 7");
		Assert.Contains("level Pinball loaded", o);
		// These 17 saved keys are the six pranks, parts 1 to 6 and homework 1 to 5. The cheat then
		// ticks HOMEWORK6 as the eighteenth.
		string all = Saved("collectableTulip", "collectableRope", "collectableMirror", "collectableWhoopie", "collectableInquisitor", "collectableQueen", "collectablePart1", "collectablePart2", "collectablePart3", "collectablePart4", "collectablePart5", "collectablePart6", "collectableHomework1", "collectableHomework2", "collectableHomework3", "collectableHomework4", "collectableHomework5");
		o = School(Start + "gesture C; click CheatHOMEWORK6; click Close; wait 8.5", all);
		Assert.Contains("Activate pre-RAP BATTLE positions", o);
		Assert.Contains("level RapBattle loaded", o);
		// Only the rap battle loads: neither the corridor run nor the Whoopie camera switch
		// appears.
		Assert.DoesNotContain("level AiNoCorridor loaded", o);
		Assert.DoesNotContain("Switch Camera to:CamPreWhoopie", o);
	}

	// The corridor run comes first: a last prank with the parts and homework already held loads it alone.
	[Fact]
	public void J17_TheLastPrankWithTheRestHeldLoadsTheCorridorRunNotTheRapBattle()
	{
		// These 17 saved keys leave out only WHOOPIE, which the cheat then collects last.
		string o = School(Start + "gesture C; click CheatWHOOPIE; click Close; wait 9", Saved("collectableTulip", "collectableRope", "collectableMirror", "collectableInquisitor", "collectableQueen", "collectablePart1", "collectablePart2", "collectablePart3", "collectablePart4", "collectablePart5", "collectablePart6", "collectableHomework1", "collectableHomework2", "collectableHomework3", "collectableHomework4", "collectableHomework5", "collectableHomework6"));
		Assert.Contains("level AiNoCorridor loaded", o);
		Assert.DoesNotContain("level RapBattle loaded", o);
	}

	[Fact]
	public void TheLauncherSkipsMiniGamesAlreadyPlayed()
	{
		// The saved minigameAiNoCorridor key marks that mini-game as played, so the sixth prank
		// here sets up and loads nothing.
		string o = School(Start + "touch WHOOPIE 2; wait 5.5; touch WHOOPIE; wait 9", Saved("collectableTulip", "collectableRope", "collectableMirror", "collectableInquisitor", "collectableQueen", "minigameAiNoCorridor"));
		Assert.Contains(Count(6, 0, 0), o);
		Assert.DoesNotContain("Activate pre-AiNoCorridor positions", o);
		Assert.DoesNotContain("level AiNoCorridor loaded", o);
		// With minigameRapBattle saved, all 18 collectables counted (6, 6, 6) still do not load
		// the rap battle.
		o = School(Start + "gesture C; click CheatHOMEWORK6; click Close; wait 9", Saved("collectableTulip", "collectableRope", "collectableMirror", "collectableWhoopie", "collectableInquisitor", "collectableQueen", "collectablePart1", "collectablePart2", "collectablePart3", "collectablePart4", "collectablePart5", "collectablePart6", "collectableHomework1", "collectableHomework2", "collectableHomework3", "collectableHomework4", "collectableHomework5", "minigameRapBattle"));
		Assert.Contains(Count(6, 6, 6), o);
		Assert.DoesNotContain("level RapBattle loaded", o);
	}

	[Fact]
	public void ANewGameShowsThePranksOnlyAfterTheStartCutscene()
	{
		// The frames 2 check comes before the start cutscene ends, and the second ROPE check comes
		// after 4.5 seconds.
		string o = School("frames 2; active ROPE/Item; wait 4.5; active ROPE/Item; active PART1/Item");
		// The trailing newline matches the whole report line, not a longer line that begins with
		// it.
		Assert.Contains("ROPE/Item is hidden\n", o);
		Assert.Contains("ROPE/Item is shown", o);
		Assert.Contains("PART1/Item is hidden", o);
	}

	// Needs MinigameCheatWin (W) in each mini-game level.
	[Fact]
	public void J18_J23_ACheatWinReturnsToTheStageAfterEachMiniGame()
	{
		// Closes the how-to, triggers the cheat win with W, then waits for the return to the
		// school.
		const string win = "frames 3; click HowToClose; wait 1; key W; wait 3; frames 2; ";
		// Pinball takes the W as a gesture rather than a key, and one collectable is saved up
		// front.
		string o = Play.Run("Pinball", (win.Replace("key W", "gesture W") + "active ROPE/Item; active PART1/Item; where Mitchell; prefs"), Saved("collectableTulip"));
		Assert.Contains("level Interstitial loaded", o);
		Assert.Contains("MoveCharactersToPosition::PostPinball", o);
		Assert.Contains("Switch Camera to:CamPostPinball", o);
		Assert.Contains("Mitchell at (-3.0, 0.0, -5.5)", o);
		// The two active reports must be consecutive lines: ROPE shown, then PART1 hidden.
		Assert.Contains("ROPE/Item is shown\nPART1/Item is hidden", o);
		Assert.Contains("pref minigamePinball = 1", o);
		// Three wins in a row: AiNoCorridor, then the rap battle loaded by command, then Whoopie,
		// which the rap battle's return leads to.
		o = Play.Run("AiNoCorridor", (win + "active PART1/Item; level RapBattle; " + win + "wait 4.5; " + win + "prefs"),
			Saved("collectableTulip", "collectableRope", "collectableMirror", "collectableWhoopie", "collectableInquisitor", "collectableQueen"));
		Assert.Contains("Switch Camera to:CamPostAiNoCorridor", o);
		Assert.Contains("PART1/Item is shown", o);
		Assert.Contains("Switch Camera to:CamPostRapBattle", o);
		Assert.Contains("Switch Camera to:CamPreWhoopie", o);
		Assert.Contains("level Whoopie loaded", o);
		Assert.Contains("Switch Camera to:CamPostWhoopie", o);
		Assert.Contains("pref minigameSurfNTurf = 1", o);
	}

	[Fact]
	public void J21_EnteringAndLeavingARoomSwitchesItsLights()
	{
		// The trigger is entered and left by command, with the state of both lights read after
		// each.
		string o = School("wait 2.5; enter MusicRoomTrigger Mitchell; active MusicLight; active CorridorLight; exit MusicRoomTrigger Mitchell; active MusicLight; active CorridorLight");
		Assert.Contains("MainRoomTrigger::Enter Room:Music_room : Mitchell", o);
		Assert.Contains("show [root]/MusicSky", o);
		Assert.Contains("HandleRoomChanged::MUSIC", o);
		Assert.Contains("MusicLight is shown\nCorridorLight is hidden", o);
		Assert.Contains("MusicLight is hidden\nCorridorLight is shown", o);
	}

	[Fact]
	public void J23_TheCheatMenuPausesAndTicksACollectable()
	{
		// The cheat menu is opened twice. The second time it is closed by sending HideCheatMenu,
		// so the closing path is checked without the Close button.
		string o = School(Start + "gesture C; click CheatROPE; click Close; wait 7; prefs; gesture C; send [CheatMenu] HideCheatMenu; active CheatWindow");
		Assert.Contains("show [school]/[CheatMenu]/CheatWindow\ntime scale 0", o);
		Assert.Contains("HandleItemCollected=ROPE", o);
		Assert.Contains("hide [school]/[CheatMenu]/CheatWindow\ntime scale 1", o);
		Assert.Contains("Destroy ROPE", o);
		Assert.Contains("pref collectableRope = 1", o);
		// The second open pauses time, then closing hides the window and resumes time, in that
		// order.
		Assert.Contains("time scale 0\nhide [school]/[CheatMenu]/CheatWindow\ntime scale 1\nCheatWindow is hidden", o);
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void J24_TheLoaderLoadsTheSchoolAndPauseStopsTime()
	{
		// The commands are separated by newlines. Play.Run only splits on "; ", so these lines
		// pass through unchanged.
		string o = Play.Run("Interstitial", "wait 2.5\nkey P\nkey P\nclick BtnSettings\nclick SettingsClose\n");
		Assert.Contains("text Loading: Loading\n", o);
		Assert.Contains("text Loading: Loading.\n", o);
		Assert.Contains("level Corridor - expanded loaded", o);
		// '.' does not cross line ends, so (.*\n)* skips whole lines. The pattern needs two pause
		// and resume pairs in order: one from the P keys and one from the settings.
		Assert.Matches("time scale 0\n(.*\n)*time scale 1\n(.*\n)*time scale 0\n(.*\n)*time scale 1", o);
	}
}
