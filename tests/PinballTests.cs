// The pinball (J26) played from the start, and its rules: the score drain and its floor, the toilet penalty, the mirror count, the power-up timing.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PinballTests
{
	const string Start = "frames 3; click HowToClose; wait 4; ";

	// The scores the HUD shows, in order.
	static int[] Scores(string output)
	{
		return Regex.Matches(output, @"HUDScore: (-?\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
	}

	static int Count(string output, string line)
	{
		return output.Split('\n').Count(l => l.Trim() == line);
	}

	[Fact]
	public void AGameRunsFromTheHowToToTheResultsAndARestartPlaysAgain()
	{
		string o = Play.Run("Pinball", "frames 3; active HowToPanel; click HowToClose; wait 4; hit Table/Pinball Bumper1; "
			+ "hit Table/Pinball MirrorCollider; hit Table/Pinball MirrorCollider; hit Table/Pinball MirrorCollider; wait 2; "
			+ "click ResultContinue; click BtnSettings; click SettingsRestart; frames 3; wait 4; active HowToPanel\n");
		Assert.DoesNotContain("Exception", o);
		Assert.Contains("HowToPanel is shown", o);
		Assert.Contains("text Table/Mirror/HitsLeft: 0", o);
		Assert.Contains("GameOver", o);
		Assert.Contains("show UI/Results/ResultPage\n", o);
		Assert.Matches(@"ResultScore: 030\d\d", o);
		// The second game starts with the countdown, not the how-to, and is not left paused: the ball comes out again.
		string second = o.Substring(o.LastIndexOf("level Pinball loaded"));
		Assert.Contains("time scale 1\n", second);
		Assert.Contains("show UI/Countdown/Count1", second);
		Assert.Contains("show Table/Pinball/Mesh", second);
		Assert.Contains("HowToPanel is hidden", second);
	}

	[Fact]
	public void TheScoreDrainsToZeroAndPenaltiesNeverTakeItBelow()
	{
		string o = Play.Run("Pinball", Start + "hit Table/Pinball Bumper1; wait 1; where Table/Pinball; wait 5; hit Table/Pinball Bumper1; "
			+ "hit Table/Pinball MirrorCollider; where EntryHole; enter Table/Pinball Toilet; wait 3; "
			+ "enter Table/Pinball Toilet; wait 3; hit Table/Pinball Bumper1\n");
		int[] s = Scores(o);
		Assert.DoesNotContain(s, x => x < 0);
		// 10 a second, stopping at 0: the bumper's 50 after it is 50 again, not a bit less.
		string first = o.Substring(0, o.IndexOf("Table/Pinball at"));
		Assert.InRange(Scores(first).Last(), 39, 40);
		Assert.Equal(3, s.Count(x => x == 50));
		// The toilet takes 1000 from about 1050, and from what is left takes it to 0.
		int before = Scores(o.Substring(0, o.IndexOf("EntryHole at"))).Last();
		int after = Scores(o.Substring(o.IndexOf("ExitHole::OnTriggerEnter"))).First();
		Assert.InRange(before, 1040, 1050);
		Assert.InRange(before - after, 1000, 1001);
		int last = o.LastIndexOf("ExitHole::OnTriggerEnter");
		Assert.Equal(0, Scores(o.Substring(last)).First());
	}

	[Fact]
	public void EachMirrorHitCountsDownAndTheLastEndsTheGameOnce()
	{
		string o = Play.Run("Pinball", Start + "hit Table/Pinball MirrorCollider; hit Table/Pinball MirrorCollider; "
			+ "hit Table/Pinball MirrorCollider; hit Table/Pinball MirrorCollider; wait 3\n");
		string[] left = o.Split('\n').Where(l => l.StartsWith("text Table/Mirror/HitsLeft")).ToArray();
		Assert.Equal(new[] { "text Table/Mirror/HitsLeft: 3", "text Table/Mirror/HitsLeft: 2", "text Table/Mirror/HitsLeft: 1", "text Table/Mirror/HitsLeft: 0" }, left);
		Assert.Contains("hide Table/Mirror/HitsLeft", o);
		Assert.Contains("show Table/Mirror/MirrorPieces", o);
		// Each hit adds 1000; the fourth, after the mirror is gone, adds nothing.
		Assert.Equal(2999, Scores(o).Max());
		Assert.Equal(1, Count(o, "GameOver"));
		Assert.Equal(1, Count(o, "show UI/Results/ResultPage"));
		// Time slows to the smash's slow motion and stays there.
		float[] scales = Regex.Matches(o, @"time scale ([\d.]+)").Cast<Match>().Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		Assert.InRange(scales.Last(), 0.1f, 0.2f);
	}

	[Fact]
	public void AFingerSlidAcrossLiftsItsOwnFlipperAndTheToiletCameraSettlesOnItsSpot()
	{
		string o = Play.Run("Pinball", Start + "screen 0.25 0.5 0.75 0.5; get Table/FlipperLeft FlipperGardadex.flipperBeingHeld; "
			+ "enter Table/Pinball Toilet; wait 0.9; where CameraRig\n");
		// Down on the left half, up on the right: the up still goes to the left flipper.
		Assert.Contains("Table/FlipperLeft FlipperGardadex.flipperBeingHeld = False", o);
		// The toilet camera goes to its spot plus its offset, not past it nor back toward the ball.
		Assert.Contains("CameraRig at (0.0, 0.5, -0.8)", o);
	}

	[Fact]
	public void ThePowerUpDropsLateLastsItsTimeAndANudgeEndsItEarly()
	{
		string o = Play.Run("Pinball", Start + "enter Table/Pinball Bottle; where PowerUp; wait 5; where PowerUp; enter Table/Pinball Bottle; wait 2.5; "
			+ "enter Table/Pinball Bottle; where Table/Pinball; wait 1; where EntryHole; wait 14; enter Table/Pinball Bottle; "
			+ "key Space; frames 10\n");
		string early = o.Substring(0, o.IndexOf("PowerUp at"));
		Assert.DoesNotContain("PowerUp HIT", early);
		Assert.DoesNotContain(100, Scores(early));
		Assert.Contains("PowerUp at (0.0, 0.0, 3.0)", o);
		Assert.Matches(@"PowerUp at \(-?0\.4, 0\.0, 0\.[46]\)", o);
		// The hit gives 100 and the rocket: no drain for its 3 seconds; a second hit during it gives nothing.
		string rocket = o.Substring(o.IndexOf("PowerUp HIT"), o.IndexOf("Table/Pinball at") - o.IndexOf("PowerUp HIT"));
		Assert.Equal(new[] { 100 }, Scores(rocket));
		string after = o.Substring(o.IndexOf("Table/Pinball at"), o.IndexOf("EntryHole at") - o.IndexOf("Table/Pinball at"));
		Assert.Contains(99, Scores(after));
		Assert.Equal(2, Count(o, "PowerUp HIT"));
		// The nudge ends the second rocket at once, so the score drains again within the next frames.
		string nudged = o.Substring(o.LastIndexOf("PowerUp HIT"));
		int top = Scores(nudged).First();
		Assert.Contains(top - 1, Scores(nudged));
	}
}
