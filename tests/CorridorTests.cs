// The corridor run (level AiNoCorridor, J25): the run from the start, then the rules it rests on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class CorridorTests
{
	/// <summary>
	/// Shared opening: two frames, close the how-to, then 4.5 s. The first test shows this is
	/// enough to be in play: kInPlay comes before the first DoJumpLeft.
	/// </summary>
	const string Start = "frames 2; click HowToClose; wait 4.5; ";

	/// <summary>
	/// Every corridor test drives the same level, so only the command string varies.
	/// </summary>
	static string Run(string commands) { return Play.Run("AiNoCorridor", commands); }


	/// <summary>
	/// All "obj at (x, y, z)" lines flattened three floats per match: the first position is [0..2]
	/// and the second is [3..5]. Regex.Escape lets names with '/' match literally. Invariant
	/// parsing keeps "-0.6" a number whatever the machine's culture.
	/// </summary>
	static float[] Where(string output, string obj)
	{
		return Regex.Matches(output, Regex.Escape(obj) + @" at \((\S+), (\S+), (\S+)\)").Cast<Match>()
			.SelectMany(m => new[] { 1, 2, 3 }.Select(g => float.Parse(m.Groups[g].Value, CultureInfo.InvariantCulture))).ToArray();
	}

	/// <summary>
	/// HUD scores in print order, one per "text HUDScore" command; the pattern takes digits only,
	/// so no sign.
	/// </summary>
	static int[] Scores(string output)
	{
		return Regex.Matches(output, @"text HUDScore: (\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
	}

	[Fact]
	public void RunFromTheHowToThroughADoorToTheResultsAndPlayAgain()
	{
		// Becky is posed before and after the how-to closes, to catch her turn. The three
		// book-pile hits after the pause are what end the run with a loss.
		string o = Run("frames 2; pose Becky; click HowToClose; wait 4.5; pose Becky; key LeftArrow; wait 0.3; where Becky; swipe up; wait 0.2; key DownArrow; "
			+ "enter BeckyCollider Collectible001/Collider; enter BeckyCollider Collectible002/Collider; text HUDScore; "
			+ "enter BeckyCollider Doors001/OpenDoors; enter BeckyCollider Doors001/NewArea; wait 0.7; shown; "
			+ "click BtnSettings; wait 1; click SettingsContinue; "
			+ "enter BeckyCollider Bookpile004/Collider; enter BeckyCollider Bookpile005/Collider; enter BeckyCollider Doors002/OpenDoors; enter BeckyCollider Doors002/NewArea; enter BeckyCollider Bookpile001/Collider; wait 3; "
			+ "click ResultPlayAgain; wait 4");
		Assert.DoesNotContain("Exception", o);
		// A lost run shows no win header and a score of 000. Play Again reloads the level and goes
		// through its 3-2-1 back into play.
		Play.InOrder(o, "show UI/HowTo/HowToPanel", "time scale 0", "Becky turned (", "180.0, 0.0) scale", "HIDE_HOW_TO_SCREEN", "show UI/Countdown/Count3",
			"MainLoop SetState kInPlay", "Becky turned (", "0.0, 0.0, 0.0) scale", "DoJumpLeft", ", -0.6)", "START JUMP", "END JUMP", "GOT ALL OBSTACLES",
			"OPEN DOORS", "NEW AREA", "Iteration : 1 | Medium | Corridor : 3", "GAME_PAUSE", "time scale 0", "GAME_UNPAUSE", "time scale 1",
			"GAME_OVER_LOSE", "hide UI/Results/ResultPage/WinHeader", "text UI/Results/ResultPage/ResultScore: 000", "show UI/Results/ResultPage",
			"UI_MINI_GAME_PLAY_AGAIN", "level AiNoCorridor loaded", "MainLoop - SHOW 3-2-1", "MainLoop SetState kInPlay");
	}

	[Fact]
	public void HowToClosedLateAndTwiceKeepsTheCountdownAndItsTimer()
	{
		// Settings are opened and continued before the how-to closes, then the how-to is closed
		// twice. Three seconds later the state must still be kDoing321, with beckyTurned false
		// until a further 2.2 s passes.
		string o = Run("frames 2; click BtnSettings; click SettingsContinue; wait 3; click HowToClose; click HowToClose; get MainLoop MainLoop.gameState; get MainLoop MainLoop.beckyTurned; wait 2.2; get MainLoop MainLoop.beckyTurned");
		Assert.Contains("MainLoop MainLoop.gameState = kDoing321", o);
		Play.InOrder(o, "MainLoop MainLoop.beckyTurned = False", "MainLoop MainLoop.beckyTurned = True");
	}

	// Layouts in name order: tutorial first, then the fixed medium ones, then random ones drawn from their difficulty's files;
	// each door opens the next corridor and the fifteenth ends the run with a win.
	[Fact]
	public void CorridorsFollowTheLayoutOrderAndBandsAndTheLastDoorWins()
	{
		// These positions are taken before the first door, so they are those of the tutorial
		// layout.
		string cmds = Start + "where Collectible001; where Bookpile001; where WoodenJumper001; shown; ";
		for (int i = 0; i < 15; i++)
		{
			// i % 2 alternates the doors: i = 0 is Doors001, i = 1 is Doors002, i = 2 is Doors001
			// again.
			string d = "Doors00" + (1 + i % 2);
			// Only the first door waits 1 s and has its two leaves posed, to check both swing to
			// 270°.
			cmds += "enter BeckyCollider " + d + "/OpenDoors; " + (i == 0 ? "wait 1; pose Doors001/DoorLeft; pose Doors001/DoorRight; " : "") + "shown; enter BeckyCollider " + d + "/NewArea; wait 0.7; ";
		}
		string o = Run(cmds + "where CorridorEnd");
		Assert.DoesNotContain("Exception", o);
		Play.InOrder(o, "Collectible001 at (-3.0, 0.0, 0.0)", "Bookpile001 at (-5.0, 0.0, -0.6)", "WoodenJumper001 at (-9.0, 0.0, 0.0)",
			"Doors001/DoorLeft turned (0.0, 270.0, 0.0)", "Doors001/DoorRight turned (-0.0, 270.0, 0.0)");
		// There are 16 HUD lines: one for the starting tutorial corridor and one for each of the
		// 15 NEW AREA entries.
		List<Match> hud = Regex.Matches(o, @"Iteration : (\d+) \| (\w+) \| Corridor : (\d+)").Cast<Match>().ToList();
		Assert.Equal(16, hud.Count);
		Assert.Equal(new[] { "0 Tuto 0", "1 Medium 3", "2 Medium 4" }, hud.Take(3).Select(m => m.Groups[1] + " " + m.Groups[2] + " " + m.Groups[3]));
		// Corridor numbers per difficulty. For example "4 Hard 6" passes and "4 Hard 3" fails. A
		// difficulty name not in this table throws from the indexer.
		Dictionary<string, int[]> band = new Dictionary<string, int[]> { { "Easy", new[] { 1, 2 } }, { "Medium", new[] { 3, 4 } }, { "Hard", new[] { 5, 6 } } };
		foreach (Match m in hud.Skip(3)) Assert.Contains(int.Parse(m.Groups[3].Value), band[m.Groups[2].Value]);
		Assert.Contains("Hard", hud.Select(m => m.Groups[2].Value));
		// A result above 0 means the win line is present. Only the text before it is counted for
		// NEW AREA.
		int win = o.IndexOf("GAME_OVER_WIN", StringComparison.Ordinal);
		Assert.True(win > 0);
		Assert.Equal(15, Regex.Matches(o.Substring(0, win), "NEW AREA").Count);
		Play.InOrder(o.Substring(win), "hide UI/Results/ResultPage/LoseHeader", "show UI/Results/ResultPage", "CorridorEnd at (-166.5, 0.0, 0.0)");
	}

	[Fact]
	public void AHitRaisesPanicShakesAndSlowsAndPanicAtOneLoses()
	{
		string o = Run(Start + "where Becky; wait 0.5; where Becky; enter BeckyCollider Bookpile002/Collider; where Camera; where CameraTrackingPoint; sprite ValueBar; "
			+ "where Becky; wait 0.5; where Becky; enter BeckyCollider Bookpile001/Collider; wait 1; where CorridorStart; enter BeckyCollider Bookpile003/Collider; wait 3");
		Assert.DoesNotContain("Exception", o);
		// Becky runs toward -x, so an earlier x minus a later x is the distance she covered. For
		// example, free 2.0 means slowed must stay under 1.0.
		float[] b = Where(o, "Becky");
		float free = b[0] - b[3], slowed = b[6] - b[9];
		Assert.True(slowed < free / 2, "slowed " + slowed + " free " + free);
		// Different positions show the hit's shake has moved the camera off its tracking point.
		Assert.NotEqual(Where(o, "CameraTrackingPoint"), Where(o, "Camera"));
		Assert.Contains("sprite ValueBar:  clip 1 x -0.32", o);
		Play.InOrder(o, "CorridorStart at", "GAME_OVER_LOSE", "hide UI/Results/ResultPage/WinHeader", "show UI/Results/ResultPage");
	}

	[Fact]
	public void TheShieldDoublesTheTimeScoreAndMakesHitsHarmlessUntilItEnds()
	{
		// The jumper gives the shield. s[0] and s[1] are 3 s apart, s[1] and s[2] bracket only the
		// shielded hit, and s[3] and s[4] are 3 s apart after the shield has ended.
		string o = Run(Start + "enter BeckyCollider WoodenJumper001/Collider; text HUDScore; wait 3; text HUDScore; "
			+ "enter ShieldCollider Bookpile002/Collider; text HUDScore; sprite ValueBar; where Becky; wait 0.5; where Becky; "
			+ "wait 2; text HUDScore; wait 3; text HUDScore");
		Assert.DoesNotContain("Exception", o);
		int[] s = Scores(o);
		// 5 to 7 points over 3 s shielded, against 2 to 4 over 3 s at the end: about twice the
		// rate.
		Assert.InRange(s[1] - s[0], 5, 7);
		Assert.InRange(s[2] - s[1], 10, 11);
		Assert.InRange(s[4] - s[3], 2, 4);
		// Nothing follows "clip 1", so the shielded hit left the panic bar unchanged. The "\r" is
		// stripped so "\n" matches on any line ending.
		Assert.Contains("sprite ValueBar:  clip 1\n", o.Replace("\r", ""));
		float[] b = Where(o, "Becky");
		// Becky keeps 1.6 to 1.9 per 0.5 s after the shielded hit, unlike the slowed run in the
		// previous test.
		Assert.InRange(b[0] - b[3], 1.6f, 1.9f);
		Play.InOrder(o, "show Becky/Shield/WoodenShield", "hide Becky/BeckyCollider", "show Becky/ShieldCollider", "show Becky/BeckyCollider", "hide Becky/ShieldCollider");
	}

	// Lanes 0..2: a change past an outer lane is dropped; at a door wall an outer lane is pushed to the middle, with panic.
	[Fact]
	public void LaneChangesStopAtTheOuterLanesAndTheDoorWallPushesToTheMiddle()
	{
		// From the middle lane the first left reaches -0.6 and the second is dropped. Two rights
		// reach 0 and then 0.6, and the third is dropped. The door wall then pushes her back to 0.
		string o = Run(Start + "key LeftArrow; key LeftArrow; wait 0.5; where Becky; swipe right; swipe right; swipe right; wait 0.5; where Becky; sprite ValueBar; wait 2.3; where Becky; sprite ValueBar");
		Assert.DoesNotContain("Exception", o);
		float[] b = Where(o, "Becky");
		// The z of each of the three positions: indices 2, 5 and 8.
		Assert.Equal(new[] { -0.6f, 0.6f, 0f }, new[] { b[2], b[5], b[8] });
		// The second DoJumpLeft is the wall's push from 0.6 to the middle, not the dropped key.
		Assert.Equal(2, Regex.Matches(o, "DoJumpLeft").Count);
		Assert.Equal(2, Regex.Matches(o, "DoJumpRight").Count);
		Play.InOrder(o, "sprite ValueBar:  clip 1\n", "DoJumpLeft", "sprite ValueBar:  clip 1 x -0.1");
	}
}
