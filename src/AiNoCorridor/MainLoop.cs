/*
 * Drives the minigame's flow and score. Awake publishes the instance as Globals.g_mainLoop. Start
 * either shows the how-to screen paused or begins the 3-2-1 countdown. Update counts unpaused time
 * and turns Becky around two seconds into the countdown. SetState applies the side effects of
 * pausing, playing and counting down, and the hide-how-to and unpause handlers restore the state
 * saved when pausing. Score builds up through AddScore, and finishing a corridor's collectibles
 * adds a bonus plus a floating X2 marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using SELTADEX;

namespace AiNoCorridor {
public class MainLoop : MonoBehaviour {

	public float score = 0.0f;

	[SerializeField] private CameraTrackingPoint cameraScript;

	//////////////////////////////////

	[SerializeField] public GameState gameState;
	/// <summary>
	/// Seconds spent in the current state; it does not advance while kPaused and is reset to zero
	/// when the countdown begins.
	/// </summary>
	private float stateTimer = 0.0f;
	/// <summary>
	/// Recorded by SetState(kPaused) and written back by HandleUnpause or HandleHideHowToPlay.
	/// </summary>
	public GameState prePausedState;

	//////////////////////////////////

	[SerializeField] public Camera mainCam;
	[SerializeField] public GameObject becky;

	[SerializeField] private GameObject floatyScorePrefab;

	public int scoreFlashAmount; //gets incremented when you add score for checking in ScoreController to activate flash

	public bool done321 = false;

	public bool beckyTurned = false;

	private void Awake()
	{
		//for scripts that aren't on a game object -- set in Awake not Start
		Globals.g_mainLoop = this;
	}

	// Use this for initialization
	void Start() {
		Gardadex_Utils.Log("MainLoop - Start");

		this.score = 0;

		this.done321 = false;

		SELTADEX.UIController.ShowMiniGameScreen(SELTADEX.EnumMiniGames.eBeckysBlitz);

		// With the how-to screen up, the countdown waits until HandleHideHowToPlay moves the game
		// into kDoing321.
		if( Singleton<AiNoCorridorManager>.Instance.showHowToUI == true ) {
			Gardadex_Utils.Log("MainLoop - SHOW HOW TO");
			Messenger.Broadcast(Events.SHOW_HOW_TO_SCREEN, MessengerMode.DONT_REQUIRE_LISTENER);
			Messenger.Broadcast(Events.GAME_PAUSE);
			this.SetState(GameState.kShowingHowToPlayAtStart);
		} else {
			Gardadex_Utils.Log("MainLoop - SHOW 3-2-1");
			this.beckyTurned = false;
			this.stateTimer = 0;
			// This branch sets gameState directly instead of calling SetState. The countdown
			// broadcast instead comes half a second later from Show321InAWhile, in a mode that
			// needs no listener.
			this.gameState = GameState.kDoing321;
			cameraScript.SetState(CameraTrackingPoint.State.kStartRace);
			this.done321 = true;

			Time.timeScale = 1;

			StartCoroutine("Show321InAWhile");
		}
	}

	private IEnumerator Show321InAWhile() {
		yield return new WaitForSeconds(0.5f);

		Messenger.Broadcast(Events.MINI_GAME_START_COUNTDOWN, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	private void SetObstacleTypeValues() {
	}

	public void AddScore(float howMuch) {
		this.score += howMuch;
		// The display shows the score cast to int, so 12.7 appears as 12.
		SELTADEX.UIController.SetMiniGameScore(SELTADEX.EnumMiniGames.eBeckysBlitz, (int)this.score);
	}

	public void AddFloatyScore(int whichScore, Vector3 where, Vector3 speed) {
		Transform floatyScoreInstance = PoolManager.Pools["FloatyScores"].Spawn(floatyScorePrefab.transform);
		// The vertical speed is zeroed, and the marker type is always k10.
		floatyScoreInstance.GetComponent<FloatyScore>().StartFloatyScore(where, new Vector3(speed.x, 0, speed.z), FloatyScore.FloatyScoreType.k10);
	}

	public void GotAllCollectiblesInThisCorridor(CorridorArea corridorArea) {
		AddScore(corridorArea.GetScoreForAllCollectibles());

		// The coroutine is started by name and shows the X2 marker 0.2 seconds later.
		StartCoroutine("AddFloatyScoreInAWhile");
	}

	private IEnumerator AddFloatyScoreInAWhile() {
		yield return new WaitForSeconds(0.2f);

		Vector3 where = becky.transform.position;
		// Moves against Becky along x: a current speed of 5 gives a velocity of (-5, 0, 0).
		Vector3 speed = new Vector3(-(becky.GetComponent<AiNoCorridorBeckyController>().currentSpeed), 0, 0);

		Transform floatyScoreInstance = PoolManager.Pools["FloatyScores"].Spawn(floatyScorePrefab.transform);
		floatyScoreInstance.GetComponent<FloatyScore>().StartFloatyScore(where, speed, FloatyScore.FloatyScoreType.kX2);
	}

	public void HandleHideHowToPlay() {
		//Un pause the game (maybe....)
		if( this.gameState == GameState.kShowingHowToPlayAtStart ) {
			this.SetState(GameState.kDoing321);
		} else {
			Time.timeScale = 1;
			// Only a paused game takes back its saved state.
			if( this.gameState == GameState.kPaused ) {
				this.gameState = this.prePausedState;
			}
		}
	}

	/// <summary>
	/// Does nothing unless the game is in kPaused.
	/// </summary>
	public void HandleUnpause() {
		if( this.gameState == GameState.kPaused ) {
			Time.timeScale = 1;
			this.gameState = this.prePausedState;
		}
	}

	// Update is called once per frame
	void Update() {
		// The timer stops while paused; it is reset when the countdown starts.
		if( this.gameState != GameState.kPaused ) {
			this.stateTimer += Time.deltaTime;
		}

		//Timer to determine when the countdown ends
		if( this.gameState == GameState.kDoing321 && ! this.beckyTurned && this.stateTimer > 2.0f) {
			
			this.beckyTurned = true;

			becky.GetComponent<AiNoCorridorBeckyController>().TurnAroundAtStart();

			cameraScript.SetState(CameraTrackingPoint.State.kPlayerTurningAround);
		}
	}

	/// <summary>
	/// Side effects run before gameState is overwritten, so the kPaused case can save the state
	/// being left.
	/// </summary>
	public void SetState(GameState newState) {
		Gardadex_Utils.Log("MainLoop SetState " + newState);

		switch( newState ) {
		case GameState.kPaused:
			this.prePausedState = this.gameState;
			Time.timeScale = 0;
			break;
		case GameState.kInPlay:
			// Entering play starts Becky running and switches the camera to racing.
			becky.GetComponent<AiNoCorridorBeckyController>().StartGame();

			Time.timeScale = 1;

			cameraScript.SetState(CameraTrackingPoint.State.kRacing);

			break;
		case GameState.kDoing321:
			cameraScript.SetState(CameraTrackingPoint.State.kStartRace);
			this.done321 = true;
			// Resetting the timer here makes Becky turn two seconds after this call.
			this.stateTimer = 0;

			Messenger.Broadcast(Events.MINI_GAME_START_COUNTDOWN);

			Time.timeScale = 1;
			break;
		}

		this.gameState = newState;
	}
}

}
