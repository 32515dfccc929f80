/*
 * Routes messenger events to the results screen, the sound controller and the main loop. Listeners
 * are added in Awake and removed in OnDestroy. Win and lose open the shared results screen with
 * the main loop's score, while pause and countdown events change the main loop's state. Restart
 * requests set a short timer that Update checks before reloading the scene.
 */
using UnityEngine;
using AiNoCorridor;

namespace AiNoCorridor {
public class UIController : MonoBehaviour {

	//custom UI
	[SerializeField] tk2dUIItem restartBtn;
	[SerializeField] tk2dTextMesh victoryText;
	float timeTilRestart = 0f;

	private void Awake () {
		AddListeners();
	}
	
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Each event added here has a matching removal with the same handler in RemoveListeners, so a
	/// new event needs both.
	/// </summary>
	private void AddListeners() {
		Messenger.AddListener(AiNoCorridorEvents.GAME_OVER_WIN, HandleGameOverWin);
		Messenger.AddListener(AiNoCorridorEvents.GAME_OVER_LOSE, HandleGameOverLose);
		// Play-again and restart both go to HandleRestart, so either one sets the same reload
		// timer.
		Messenger.AddListener(Events.UI_MINI_GAME_PLAY_AGAIN, HandleRestart);
		Messenger.AddListener(Events.RESTART_GAME, HandleRestart);
		Messenger.AddListener(Events.GAME_PAUSE, HandlePause);
		Messenger.AddListener(Events.GAME_UNPAUSE, HandleUnpause);
		Messenger.AddListener(Events.MINI_GAME_FINISH_COUNTDOWN, HandleCountdownFinished);
		Messenger<bool>.AddListener(Events.TOGGLE_MUSIC, HandleToggleMusic);
		Messenger<bool>.AddListener(Events.TOGGLE_EFFECTS, HandleToggleSfx);
		Messenger.AddListener(Events.HIDE_HOW_TO_SCREEN, HandleHideHowTo);
	}
	
	void OnDestroy () {
		RemoveListeners();
	}
	
	private void RemoveListeners() {
		Messenger.RemoveListener(AiNoCorridorEvents.GAME_OVER_WIN, HandleGameOverWin);
		Messenger.RemoveListener(AiNoCorridorEvents.GAME_OVER_LOSE, HandleGameOverLose);
		Messenger.RemoveListener(Events.UI_MINI_GAME_PLAY_AGAIN, HandleRestart);
		Messenger.RemoveListener(Events.GAME_PAUSE, HandlePause);
		Messenger.RemoveListener(Events.GAME_UNPAUSE, HandleUnpause);
		Messenger.RemoveListener(Events.MINI_GAME_FINISH_COUNTDOWN, HandleCountdownFinished);
		Messenger<bool>.RemoveListener(Events.TOGGLE_MUSIC, HandleToggleMusic);
		Messenger.RemoveListener(Events.RESTART_GAME, HandleRestart);
		Messenger.RemoveListener(Events.HIDE_HOW_TO_SCREEN, HandleHideHowTo);
		Messenger<bool>.RemoveListener(Events.TOGGLE_EFFECTS, HandleToggleSfx);
	}

	/// <summary>
	/// Relies on Globals.g_sfxController being assigned before any toggle event arrives.
	/// </summary>
	private void HandleToggleSfx (bool sfxOn) {

		if( sfxOn ) {
			Globals.g_sfxController.StartSfx();
		}
		else {
			Globals.g_sfxController.MuteSfx();
		}
	}
	
	private void HandleToggleMusic ( bool musicOn ) {
		if( musicOn ) {
			Globals.g_sfxController.StartMusic();
		}
		else {
			Globals.g_sfxController.StopMusic();
		}
	}
	
	private void HandleGameOverWin () {
		Gardadex_Utils.Log("UIController recieves event - GAME_OVER_WIN");
		// The main loop's score is cast to int before it is passed to the results screen.
		SELTADEX.UIController.ShowResultsScreen( true, (int) Globals.g_mainLoop.score, SELTADEX.EnumMiniGames.eBeckysBlitz);
	}

	private void HandleGameOverLose () {
		Gardadex_Utils.Log("UIController recieves event - GAME_OVER_LOSE");
		SELTADEX.UIController.ShowResultsScreen( false, (int) Globals.g_mainLoop.score, SELTADEX.EnumMiniGames.eBeckysBlitz);	

		// Only the lose path notifies the sound controller, and it does so after the results
		// screen is shown.
		Globals.g_sfxController.HandleLoseGame();


	}

	private void HandleRestart () {
		Gardadex_Utils.Log("UIController recieves event - UI_MINI_GAME_PLAY_AGAIN");
		// The restart waits: Update passes this countdown to Gardadex_Utils.Approach with a step
		// of 0.02 and reloads once that call returns true.
		timeTilRestart = 0.2f;
	}
	void Update () {
		// The step is a fixed 0.02 per call and is not scaled by Time.deltaTime, so the length of
		// the wait depends on frame rate.
		if( Gardadex_Utils.Approach( ref timeTilRestart, 0, 0.02f) )
			HandleRestartInAMoment();
	}

	void HandleRestartInAMoment () {
		// Reloads the scene by name, which destroys this object, and its OnDestroy then
		// unregisters the listeners.
		Application.LoadLevel("AiNoCorridor");
	}

	private void HandlePause () {
		Gardadex_Utils.Log("UIController recieves event - GAME_PAUSE");
		// Pause sets the state directly, while unpause goes through the main loop's HandleUnpause.
		Globals.g_mainLoop.SetState( GameState.kPaused );
	}
	
	private void HandleCountdownFinished () {
		Gardadex_Utils.Log("UIController recieves event - COUNTDOWN_FINISHED");
		Globals.g_mainLoop.SetState( GameState.kInPlay ); 
	}
	
	private void HandleHideHowTo () {
		Gardadex_Utils.Log("UIController recieves event - HIDE_HOW_TO_SCREEN");
		// The manager's flag is cleared before the main loop is told that the how-to screen is
		// hidden.
		Singleton<AiNoCorridorManager>.Instance.showHowToUI = false;
		Globals.g_mainLoop.HandleHideHowToPlay();
	}
	
	private void HandleUnpause () {
		Gardadex_Utils.Log("UIController recieves event - GAME_UNPAUSE");
		Globals.g_mainLoop.HandleUnpause();
	}

}

}
