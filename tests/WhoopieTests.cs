// J27, the Whoopie ride: how-to, countdown, the ride, lanes, spawns ahead, hits, pause.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Starts the player on the Whoopie ride, reads positions and fields from the log, and measures
/// them against a track circle of radius 50 round the origin.
/// </summary>
public class WhoopieTests
{
	/// <summary>
	/// Closes the how-to and waits through the countdown into play.
	/// </summary>
	const string Start = "click HowToClose; wait 4; ";

	// Every "<name> at (x, y, z)" line for that name, in order.
	static float[][] Where(string output, string name)
	{
		// ^ with Multiline anchors each report at its line start. "Cam" therefore does not pick up
		// "CamRig" lines, and Regex.Escape keeps paths such as "Clingers/Obstacle001" literal.
		return Regex.Matches(output, "^" + Regex.Escape(name) + @" at \((\S+), (\S+), (\S+)\)", RegexOptions.Multiline)
			.Select(m => new[] { 1, 2, 3 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray()).ToArray();
	}

	// The track is a circle of radius 50 round the origin: the lane is the distance off it, the place is the angle round it.
	static float Lane(float[] p) { return (float)Math.Sqrt(p[0] * p[0] + p[2] * p[2]) - 50; }
	/// <summary>
	/// Degrees measured from the +z axis toward +x, from -180 to 180.
	/// </summary>
	static float Angle(float[] p) { return (float)(Math.Atan2(p[0], p[2]) * 180 / Math.PI); }
	/// <summary>
	/// The forward angle wrapped into 0 to 360. For example, Angle -10 to 10 gives (10 + 10 + 360)
	/// % 360 = 20.
	/// </summary>
	static float Moved(float[] from, float[] to) { return (Angle(to) - Angle(from) + 360) % 360; }

	[Fact]
	public void RideRunsFromHowToThroughCountdownAndPause()
	{
		// Positions are read before the start, in play, twice while paused one second apart, and
		// after continuing. The settings restart follows at the end.
		string o = Play.Run("Whoopie", "frames 50; where Walker; " + Start + "get SFX AudioSource.clip; where Walker; wait 1; where Walker; click BtnSettings; wait 1; where Walker; wait 1; where Walker; click SettingsAbout; wait 1; click AboutBack; wait 1; click SettingsContinue; wait 4; where Walker; "
			+ "click BtnSettings; click SettingsRestart; frames 2");
		Assert.DoesNotContain("Exception", o);
		// The how-to shows first, time stops, and the countdown state starts after that.
		int howTo = o.IndexOf("show UI/HowTo/HowToPanel"), paused = o.IndexOf("time scale 0"), countdown = o.IndexOf("MainLoop SetState kDoing321");
		Assert.True(howTo >= 0 && paused > howTo && countdown > paused);
		Assert.True(o.IndexOf("show UI/Countdown/Count3") > countdown && o.IndexOf("MainLoop SetState kInPlay") > o.IndexOf("hide UI/Countdown/Count1"));
		Assert.Contains("SFX AudioSource.clip = StartLine", o);
		float[][] w = Where(o, "Walker");
		// The walker starts about 36 degrees round the circle.
		Assert.InRange(Angle(w[0]), 35.5f, 36.5f);
		Assert.InRange(Moved(w[1], w[2]), 5, 30);
		// The two reports taken one second apart while paused must be identical.
		Assert.Equal(w[3], w[4]);
		Assert.InRange(Moved(w[4], w[5]), 20, 180);
		// [\s\S]* spans lines, so the powerup's despawn may come any number of lines after the
		// first obstacle spawn.
		Assert.Matches(@"Spawn Obstacle001[\s\S]*OnDespawned Powerup001\nhide Obstacles/Powerup001", o);
		// After the settings restart, Whoopie loads again and shows the how-to at start again.
		Play.InOrder(o, "show UI/Menus/About", "hide UI/Menus/About", "time scale 1", "level Whoopie loaded", "MainLoop SetState kShowingHowToPlayAtStart");
	}

	[Fact]
	public void HowToClosedLateAndTwiceKeepsTheCountdownAndItsTimer()
	{
		// The how-to is closed late and twice. The countdown state holds, and beckyTurned flips
		// from False to True within 2.2 seconds.
		string o = Play.Run("Whoopie", "frames 2; click BtnSettings; click SettingsContinue; wait 3; click HowToClose; click HowToClose; get MainLoop MainLoop.gameState; get MainLoop MainLoop.beckyTurned; wait 2.2; get MainLoop MainLoop.beckyTurned");
		Assert.Contains("MainLoop MainLoop.gameState = kDoing321", o);
		Play.InOrder(o, "MainLoop MainLoop.beckyTurned = False", "MainLoop MainLoop.beckyTurned = True");
	}

	[Fact]
	public void KeysAndSwipesMoveOneLaneAndStopAtTheOuterLanes()
	{
		// Moves in order: left by swipe and key, then right by key, then right by swipe twice.
		string o = Play.Run("Whoopie", Start + "swipe left; wait 1; where Cushion; key LeftArrow; wait 1; where Cushion; key RightArrow; wait 1; where Cushion; swipe right; wait 1; where Cushion; swipe right; wait 1; where Cushion");
		float[] lanes = Where(o, "Cushion").Select(Lane).ToArray();
		// Lanes come out as +1, +1, 0, -1, -1. The second move each way finds no further lane.
		Assert.Equal(new float[] { 1, 1, 0, -1, -1 }, lanes.Select(l => (float)Math.Round(l)).ToArray());
		// Each raw lane must also sit within 0.25 of its whole number, so the cushion has settled
		// into the lane.
		Assert.All(lanes, l => Assert.True(Math.Abs(l - Math.Round(l)) < 0.25));
	}

	[Fact]
	public void HitShakesDrainsAddsClingerAndBringsFollowersCloser()
	{
		// The same collider is entered twice. The collider hides after the first entry, and one
		// clinger is counted.
		string o = Play.Run("Whoopie", Start + "get Will SplineWalkerFollower.followDistance; get CamRig SplineWalkerFollower.followDistance; enter Obstacle001/Collider Cushion; enter Obstacle001/Collider Cushion; get Cushion WhoopieCushion.numberOfClingers; where CamRig; where Cam; "
			+ "get HUD/ValueBar tk2dClippedSprite.ClipRect; get Will SplineWalkerFollower.followDistance; get CamRig SplineWalkerFollower.followDistance; wait 1; where CamRig; where Cam; where Clingers/Obstacle001; where Cling0");
		// A hit moves Will's follow distance from -12 to -10 and the rig's from -6 to -3, and the
		// bar's left edge goes to -0.10.
		Assert.Contains("Will SplineWalkerFollower.followDistance = -12", o);
		Assert.Contains("CamRig SplineWalkerFollower.followDistance = -6", o);
		Assert.Contains("Obstacle Trigered Cushion\nhide Obstacles/Obstacle001/Collider", o);
		Assert.Contains("Cushion WhoopieCushion.numberOfClingers = 1", o);
		Assert.Contains("HUD/ValueBar tk2dClippedSprite.ClipRect = (left:-0.10,", o);
		Assert.Contains("Will SplineWalkerFollower.followDistance = -10", o);
		Assert.Contains("CamRig SplineWalkerFollower.followDistance = -3", o);
		float[][] rig = Where(o, "CamRig"), cam = Where(o, "Cam");
		// Right after the hit, the camera is off its (0, 3, 0) rest offset from the rig. One
		// second later it is back, with values rounded to 0.1.
		Assert.NotEqual(new float[] { 0, 3, 0 }, rig[0].Zip(cam[0], (r, c) => (float)Math.Round(c - r, 1)).ToArray());
		Assert.Equal(new float[] { 0, 3, 0 }, rig[1].Zip(cam[1], (r, c) => (float)Math.Round(c - r, 1)).ToArray());
		// The first clinger sits exactly at the Cling0 slot.
		Assert.Equal(Where(o, "Cling0")[0], Where(o, "Clingers/Obstacle001")[0]);
	}

	[Fact]
	public void FifthHitFindsNoFreeSlotAndDespawnsTheObstacle()
	{
		// Four obstacles fill the four clinger slots. The fifth entry comes after a one-second
		// wait.
		string o = Play.Run("Whoopie", Start + "wait 1; enter Obstacle001/Collider Cushion; enter Obstacle002/Collider Cushion; enter Obstacle003/Collider Cushion; enter Obstacle004/Collider Cushion; wait 1; "
			+ "enter Obstacle005/Collider Cushion; get Cushion WhoopieCushion.numberOfClingers; get Cushion WhoopieCushion.currentDesiredSpeed; get CamRig SplineWalkerFollower.followDistance; get Will SplineWalkerFollower.followDistance; get HUD/ValueBar tk2dClippedSprite.ClipRect; active Clingers/Obstacle004; active Obstacle005");
		// Four clingers are counted. The fifth obstacle is despawned and hidden, while the fourth
		// clinger stays shown.
		Assert.Contains("Cushion WhoopieCushion.numberOfClingers = 4", o);
		Assert.Contains("OnDespawned Obstacle005\nhide Obstacles/Obstacle005", o);
		Assert.Contains("Obstacle005 is hidden", o);
		Assert.Contains("Clingers/Obstacle004 is shown", o);
		// Will's distance is -4, two up per clinger from -12 (-12 + 4 × 2 = -4). The bar's left
		// edge is -0.50, which is -0.10 for each of the five entries.
		Assert.Contains("Will SplineWalkerFollower.followDistance = -4", o);
		Assert.Contains("Cushion WhoopieCushion.currentDesiredSpeed = 2", o);
		Assert.Contains("CamRig SplineWalkerFollower.followDistance = -6", o);
		Assert.Contains("HUD/ValueBar tk2dClippedSprite.ClipRect = (left:-0.50,", o);
	}

	[Fact]
	public void ObjectsSpawnATenthOfTheTrackAheadInALane()
	{
		// The walker and the first powerup are read before the start. Six more objects are read
		// two seconds into play, then play runs on for 23 seconds.
		string o = Play.Run("Whoopie", "frames 2; where Walker; where Powerup001; " + Start + "wait 2; where Powerup002; where Powerup003; where Obstacle001; where Obstacle002; where Powerup004; where Obstacle003; wait 23");
		float[] walker = Where(o, "Walker")[0], first = Where(o, "Powerup001")[0];
		// The first powerup spawns about 36 degrees ahead, a tenth of the 360-degree circle.
		Assert.InRange(Moved(walker, first), 35.5f, 36.5f);
		float[] lanes = new[] { "Powerup001", "Powerup002", "Powerup003", "Obstacle001", "Obstacle002", "Powerup004", "Obstacle003" }.Select(n => Lane(Where(o, n)[0])).ToArray();
		// Every object sits within 0.2 of lane -1, 0 or +1.
		Assert.All(lanes, l => Assert.True(Math.Abs(Math.Abs(l) - 1) < 0.2 || Math.Abs(l) < 0.2, "lane " + l));
		// The rounded lanes are not all the same.
		Assert.True(lanes.Select(l => Math.Round(l)).Distinct().Count() > 1);
		// Past the seam (hero near 1, object wrapped to near 0) an object stays on the track.
		Assert.DoesNotMatch(@"StartObject (\w+)\nOnDespawned \1\n", o);
	}
}
