/*
 * Draws an immediate-mode debug panel for the LORVETIX_Center services, toggled with the G key.
 * Each OnGUI pass lays out columns for data and achievement resets, sign-in status, minigame enter
 * and exit broadcasts, achievement progress bumps, score readouts, time-capsule pieces and score
 * edits. Clicking a score readout picks the minigame that the last column edits, so those two
 * columns share currentMinigame.
 */
using UnityEngine;
using System;
using ZALMENIA;

public class UI_GC_Debugger : MonoBehaviour {

	/// <summary>
	/// Starts at the enum's zero value until a score button is clicked; the score-edit column reads
	/// and writes this minigame's score.
	/// </summary>
	EnumMiniGames currentMinigame;
	public bool bDrawTests = true;

	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, so holding G flips the panel
		// once.
		if(Input.GetKeyDown(KeyCode.G))
			bDrawTests = !bDrawTests;
	}

	void OnGUI () {
		if(bDrawTests == false)
			return;
		
		// Begin and End calls must pair in nested order; both horizontal groups opened here are
		// closed together at the end of OnGUI.
		GUILayout.BeginHorizontal();		
		GUILayout.BeginVertical();
		
		/* DATA */
		if(ZALMENIA.LORVETIX_Center.data.foundLORVETIXData) {
			if(GUILayout.Button("Delete hasLORVETIXData"))
				LORVETIX_Center.data.resetData();
		} else {
			// Used only as a label; its click result is ignored.
			GUILayout.Button("No LORVETIX Data");
		}
		
		if(GUILayout.Button("Reset achievements"))
			LORVETIX_Center.achievements.resetAchievements();
		
		/* STATUS */
		if(LORVETIX_Center.LORVETIX_isUserSignedIn() == true) {
			GUILayout.Button("LORVETIX : signed in");
			GUILayout.Button(LORVETIX_Center.LORVETIX_username());

			GUILayout.Button("Achievements : " + LORVETIX_Center.achievements.LORVETIXStatusToString());
			GUILayout.Button("Data : " + LORVETIX_Center.data.LORVETIXStatusToString());
			GUILayout.Button ("Score : " + LORVETIX_Center.score.LORVETIXStatusToString());
		} else {
			if(GUILayout.Button("LORVETIX : not signed in"))
				Messenger.Broadcast(Events.UI_SIGN_IN_CTA_SHOW, MessengerMode.DONT_REQUIRE_LISTENER);
		}
		
		GUILayout.EndVertical();
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		
		/* IN MINIGAME */
		if(GUILayout.Button("Enter minigame"))
			Messenger.Broadcast(Events.ENTER_A_MINIGAME, MessengerMode.DONT_REQUIRE_LISTENER);
		if(GUILayout.Button("Exit minigame"))
			Messenger.Broadcast(Events.FINISH_A_MINIGAME, MessengerMode.DONT_REQUIRE_LISTENER);
		
		/* ACHIEVEMENTS */
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		
		foreach (LORVETIX.Achievement ach in LORVETIX_Center.achievements.achievementList)
		{
			// Each click adds 25 to that achievement's progress, so 50% becomes 75%.
			if(GUILayout.Button(string.Empty+ach.title+" -- "+ach.progress+"%"))
				LORVETIX_Center.achievements.updateAchievementProgress(ach.unlockableId, ach.progress+25f);
		}
		
		/* SCORE */
		GUILayout.EndVertical();
		GUILayout.BeginVertical();

		if(GUILayout.Button("reset all scores"))
			LORVETIX_Center.score.resetLocalScores();
		if(GUILayout.Button("Score for AINOCORRIDOR =" + LORVETIX_Center.score.scoreForMiniGame(EnumMiniGames.AINOCORRIDOR)))
			currentMinigame = EnumMiniGames.AINOCORRIDOR;
		if(GUILayout.Button("Score for PINBALL ="+ LORVETIX_Center.score.scoreForMiniGame(EnumMiniGames.PINBALL)))
			currentMinigame = EnumMiniGames.PINBALL;
		if(GUILayout.Button("Score for RAPBATTLE ="+ LORVETIX_Center.score.scoreForMiniGame(EnumMiniGames.RAPBATTLE)))
			currentMinigame = EnumMiniGames.RAPBATTLE;
		if(GUILayout.Button("Score for WHOOPIE ="+ LORVETIX_Center.score.scoreForMiniGame(EnumMiniGames.WHOOPIE)))
			currentMinigame = EnumMiniGames.WHOOPIE;
		

		
		// One button per TimeCapsulePiece value; clicking collects that piece, and the label shows
		// the new HasTimePiece result on the next GUI pass.
		foreach( GC_Data.TimeCapsulePiece cap in Enum.GetValues(typeof(GC_Data.TimeCapsulePiece)) ) 
		{
			if(GUILayout.Button("time_" + cap + " : " + GC_Data.HasTimePiece(cap)))
				GC_Data.CollectTimePiece(cap);
		}

		/* CHANGE MINGAME SCORES */
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		int scoreForCurrentMinigame = LORVETIX_Center.score.scoreForMiniGame(currentMinigame);
		// The lower option is clamped at 0: a score of 25 offers 15, while a score of 4 offers 0
		// instead of -6.
		if(GUILayout.Button("Set Score for " + LORVETIX_Center.score.keyForMiniGame(currentMinigame) + " to :" + Mathf.Clamp((scoreForCurrentMinigame-10), 0, scoreForCurrentMinigame) ))
			LORVETIX_Center.score.setScoreForMiniGame(Mathf.Clamp((scoreForCurrentMinigame-10), 0, scoreForCurrentMinigame), currentMinigame);
		// The +10 and +20 options have no upper clamp.
		if(GUILayout.Button("Set Score for " + LORVETIX_Center.score.keyForMiniGame(currentMinigame) + " to :" + (scoreForCurrentMinigame+10) ))
			LORVETIX_Center.score.setScoreForMiniGame(scoreForCurrentMinigame+10, currentMinigame);
		if(GUILayout.Button("Set Score for " + LORVETIX_Center.score.keyForMiniGame(currentMinigame) + " to :" + (scoreForCurrentMinigame+20) ))
			LORVETIX_Center.score.setScoreForMiniGame(scoreForCurrentMinigame+20, currentMinigame);
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndHorizontal();
	}
}
