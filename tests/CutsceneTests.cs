// The school's cutscenes, camera trigger zones and teacher: queue, skip and debug menu, camera switches and their guard, patrol, chase, search and detention, the view cone.
using System;
using UnityEngine;
using Xunit;

public class CutsceneTests
{
	/// <summary>
	/// Pause placed before each test's own commands. The first test shows a click at 2 s is ignored
	/// while one at 5 s moves Mitchell.
	/// </summary>
	const string AfterStart = "wait 4.5; ";

	static string School(string commands) { return Play.Run("Corridor - expanded", commands); }


	/// <summary>
	/// Counts non-overlapping occurrences anywhere in the output, even across lines. For example
	/// "aXbXc" splits into 3 pieces, giving 2.
	/// </summary>
	static int Count(string output, string line) { return output.Split(line).Length - 1; }

	[Fact]
	public void J19_TheStartCutsceneFreezesClicksTheHallPlaysItsOnceAndTheDebugMenuPlaysAChosenOne()
	{
		// Touches at 2 s and 5 s check the freeze. Leaving and re-entering the assembly trigger
		// checks that its cutscene is not replayed. The debug-menu click plays one cutscene on
		// demand.
		string o = School("wait 2; touch Waypoint0; wait 1; where Mitchell; wait 2; touch Waypoint0; wait 1; where Mitchell; " +
			"enter AssemblyTrigger Mitchell; wait 4; exit AssemblyTrigger Mitchell; enter AssemblyTrigger Mitchell; wait 1; " +
			"click [CutsceneDebug] FinalPrankCutscene; wait 3");
		Play.InOrder(o, "CutsceneController::HandleCharPosStart", "Dequeueing cutscene", "Mitchell at (-4.0, 0.0, -6.0)",
			"CutsceneController::HandleEndCutscene::StartCutscene", "NavigationController::hit layer", "Mitchell at (-3.",
			"HandleRoomChanged::ASSEMBLY : False", "HandleEndCutscene::AssemblyCutscene", "HandleRoomChanged::ASSEMBLY : True",
			"hide [school]/[CutsceneDebug]", "HandleEndCutscene::FinalPrankCutscene");
		Assert.Equal(1, Count(o, "HandleEndCutscene::AssemblyCutscene"));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void QueuedCutscenesWaitForTheQueueAndPlayInTurnAndASkipEndsOnlyTheCurrentOne()
	{
		// Skip ends the start cutscene. The six cheats queue the final-prank cutscene ahead of the
		// assembly one. The second Skip, 0.5 s after entering the assembly, must still leave the
		// queue's remaining cutscene to play.
		string o = School("wait 5; click Skip; gesture C; click CheatTULIP; click CheatROPE; click CheatMIRROR; click CheatWHOOPIE; click CheatINQUISITOR; click CheatQUEEN; click Close; " +
			"active Skip; enter AssemblyTrigger Mitchell; wait 0.5; click Skip; active Skip; wait 2; active Skip; wait 1.5; active Skip");
		// Skip stays shown through the assembly cutscene and is hidden only after the queue
		// reports its end.
		Play.InOrder(o, "Skip is shown", "ProcessCutsceneQueue::2", "HandleEndCutscene::FinalPrankCutscene", "ProcessCutsceneQueue::1", "Skip is shown",
			"Skip is shown", "HandleEndCutscene::AssemblyCutscene", "==End of cutscenes==", "hide [school]/Skip", "Skip is hidden");
		Assert.DoesNotContain("Exception", o);
	}

	// After a return from a mini-game the live controller plays the hall's cutscene, and the teacher does not catch a player who stands still.
	[Fact]
	public void AfterReturnsTheHallPlaysItsCutsceneAndTheTeacherLetsAStillPlayerBe()
	{
		// Played inside each mini-game before it hands back to the school.
		string win = "frames 2; click HowToClose; key W; wait 3; frames 2; ";
		// The 10 s wait with no input after the second return gives the teacher time to start
		// patrolling near a still player.
		string o = School(AfterStart + "level Pinball; " + win + "enter AssemblyTrigger Mitchell; wait 4; level Whoopie; " + win + "wait 10");
		Play.InOrder(o, "MoveCharactersToPosition::PostPinball", "HandleRoomChanged::ASSEMBLY : False", "HandleEndCutscene::AssemblyCutscene",
			"MoveCharactersToPosition::PostWhoopie", "FSM Abercrombie: Init -> Patrol");
		Assert.Equal(1, Count(o, "HandleEndCutscene::AssemblyCutscene"));
		Assert.DoesNotContain("OnPlayerCaught", o);
	}

	[Fact]
	public void J20_TheActiveCharacterEnteringATriggerZoneSwitchesTheCameraAndAnotherDoesNot()
	{
		// The second enter into the same trigger must not switch again. The trigger's mesh stays
		// enabled after the switches.
		string o = School(AfterStart + "enter CamTriggerHall Becky; active CamHall; enter CamTriggerHall Mitchell; active CamHall; active CamStart; get CamTriggerHall MeshRenderer.enabled");
		Play.InOrder(o, "CamHall is hidden", "Switch Camera to:CamHall", "hide [school]/[Cameras]/CamStart", "CamHall is shown", "CamStart is hidden");
		Assert.Equal(1, Count(o, "Switch Camera to:CamHall"));
		Assert.Contains("CamTriggerHall MeshRenderer.enabled = True", o);
	}

	[Fact]
	public void ATriggerBackToThePreviousCameraIsHeldOffForHalfASecond()
	{
		// Entering Start 0.2 s after Hall must not switch; after 1 s it does. Reloading the level
		// and then entering and leaving Hall must leave its conflict status at NONE.
		string o = School(AfterStart + "enter CamTriggerHall Mitchell; wait 0.2; enter CamTriggerStart Mitchell; active CamStart; exit CamTriggerHall Mitchell; get CamTriggerStart CameraTriggerItem.isBlocked; " +
			"wait 1; enter CamTriggerStart Mitchell; active CamStart; enter CamTriggerHall Mitchell; level \"Corridor - expanded\"; wait 4.5; enter CamTriggerHall Mitchell; exit CamTriggerHall Mitchell; get CamTriggerHall CameraTriggerItem.conflictStatus");
		Play.InOrder(o, "Switch Camera to:CamHall", "CamStart is hidden", "CamTriggerStart CameraTriggerItem.isBlocked = False", "Switch Camera to:CamStart", "CamStart is shown",
			"level Corridor - expanded loaded", "CamTriggerHall CameraTriggerItem.conflictStatus = NONE");
		// Searches for the switch line and its warning as one two-line text, which Count allows
		// since it splits the whole output.
		Assert.Equal(1, Count(o, "Switch Camera to:CamStart (SchoolCamera)\nWarning: Same camera"));
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void J22_TheTeacherPatrolsSeesThePlayerChasesAndCatchesHimIntoDetention()
	{
		// At 19.3 s after the touch, the patrol, the sighting, the chase, the catch and the fade
		// back are all done. Both characters then stand at their detention positions.
		string o = School(AfterStart + "touch Waypoint0; wait 19.3; where Mitchell; where Abercrombie; active CamDetention");
		Play.InOrder(o, "FSM Abercrombie: Init -> Patrol (OnInitialisationComplete)", "Patrol -> Idle (OnWaypointReached)", "Idle -> Patrol (OnIdleDurationEnd)",
			"Patrol -> Announce (OnPlayerDetected)", "Announce -> Pursue (OnAnnounceComplete)", "fade to 1 over 1 s",
			"Pursue -> Caught (OnPlayerCaught)", "Switch Camera to:CamDetention", "fade to 0 over 1 s",
			"Mitchell at (-15.0, 0.0, 13.0)", "Abercrombie at (-14.0, 0.0, 17.0)", "CamDetention is shown");
		Assert.DoesNotContain("Exception", o);
	}

	[Fact]
	public void APlayerOutOfSightIsSearchedForThenPatrolResumesAndOneInARoomIsLetGo()
	{
		// At 12.7 s after the touch the teacher has already announced the player, as both runs
		// below expect.
		string seen = AfterStart + "touch Waypoint0; wait 12.7; ";
		// Cube is not in the level, so its "no object" reply marks the end, after the search and
		// the return to patrol.
		string o = School(seen + "touch MitchellSpot 2; wait 8; active Cube");
		Play.InOrder(o, "Patrol -> Announce (OnPlayerDetected)", "Pursue -> Search (OnPlayerLost)", "Search -> Patrol (OnSearchTimeOut)", "host: no object Cube");
		Assert.DoesNotContain("OnPlayerCaught", o);
		// Every waypoint event sent must have produced a Patrol -> Idle transition.
		Assert.Equal(Count(o, "Patrol -> Idle (OnWaypointReached)"), Count(o, "FSM EVENT: OnWaypointReached"));
		// Same sighting, but the player goes into the assembly room instead: the chase must end in
		// Idle with no catch.
		o = School(seen + "touch AssemblyTrigger 2; wait 5");
		Play.InOrder(o, "Announce -> Pursue (OnAnnounceComplete)", "Sending OnPlayerEnterRoom, state was Pursue", "Pursue -> Idle (OnPlayerEnterRoom)");
		Assert.DoesNotContain("OnPlayerCaught", o);
	}
}

/// <summary>
/// Starting the engine is shared with EngineTests, so this test runs in the non-parallel "engine"
/// collection.
/// </summary>
[Collection("engine")]
public class ViewConeTests
{
	[Fact]
	public void TheConeSensesWithinItsDistanceAndHalfAngleInSightAndNeverOnARoomsArea()
	{
		// A fresh prefs directory keeps saved values from earlier runs out of the test.
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", Play.NewPrefs());
		Host.Start("Corridor - expanded");
		GameObject teacher = GameObject.FindGameObjectWithTag("Player-Abercrombie"), player = GameObject.FindGameObjectWithTag("Player-Mitchell");
		AISenses senses = teacher.GetComponent<AISenses>();
		// Places both characters on the y = 0 plane, turns the teacher about y, and returns one
		// CheckSenses result.
		Func<float, float, float, float, float, bool> sees = (tx, tz, turn, px, pz) =>
		{
			teacher.transform.position = new Vector3(tx, 0, tz);
			teacher.transform.rotation = Quaternion.Euler(0, turn, 0);
			player.transform.position = new Vector3(px, 0, pz);
			return senses.CheckSenses();
		};
		// A point r away at deg from straight ahead of a teacher at (-10, -14) facing +z. For
		// example x(44, 4) ≈ -7.22 and z(44, 4) ≈ -11.12.
		Func<float, float, float> x = (deg, r) => -10 + r * Mathf.Sin(deg * Mathf.Deg2Rad);
		Func<float, float, float> z = (deg, r) => -14 + r * Mathf.Cos(deg * Mathf.Deg2Rad);

		// A player 5.9 ahead is sensed and one 6.1 ahead is not.
		Assert.True(sees(-10, -14, 0, -10, -8.1f));
		Assert.False(sees(-10, -14, 0, -10, -7.9f));
		// At 4 units, 44° is seen and 46° is not.
		Assert.True(sees(-10, -14, 0, x(44, 4), z(44, 4)));
		Assert.False(sees(-10, -14, 0, x(46, 4), z(46, 4)));
		GameObject wall = new GameObject("Wall");
		// A 2 × 2 × 0.2 box 3 units ahead stands between the teacher and a player 5 ahead.
		wall.transform.position = new Vector3(-10, 0, -11);
		wall.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.2f);
		Assert.False(sees(-10, -14, 0, -10, -9));
		wall.SetActive(false);
		Assert.True(sees(-10, -14, 0, -10, -9));

		// At (6, -16) the player is seen 3 ahead. Turned round with the player 2 ahead, the player
		// is unseen and flagged in a room.
		Assert.True(sees(6, -16, 0, 6, -13));
		Assert.False(senses.playerInRoom);
		Assert.False(sees(6, -16, 180, 6, -18));
		Assert.True(senses.playerInRoom);
		// Ends back in MinigameSelect, the level EngineTests starts in.
		Host.Run("level MinigameSelect");
	}
}
