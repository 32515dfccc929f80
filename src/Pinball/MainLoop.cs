/*
 * Holds the game state and score for the pinball mini-game and mirrors the score to the shared UI.
 * Awake registers the instance in Globals and subscribes to power-ups. Start begins a game that
 * either shows the how-to screen paused or starts the countdown, then clears showHowToUI. Each
 * frame the score drains unless the ball is rocket-propelled, and after game over time slows
 * toward a target.
 */
using UnityEngine;

namespace Pinball{
public class MainLoop : MonoBehaviour {

public float globalFlipperWelly;
public bool inPowerUpMode;

[SerializeField] public GameState gameState;
[SerializeField] public Camera mainCam;
[SerializeField] public PinballTempleton player;
[SerializeField] float timeScaleChangeSpeed;
[SerializeField] float timeScaleTargetForSmash;
//get a decent buffer time to load level
public bool done321;
public float score;
public float scoreDecreasePerSecond;

void Awake () {
done321 = false;
Globals.g_mainLoop = this;
AddListeners ();
Gardadex_Utils.Initialise();
}

void Start () {
StartNewGame();
Singleton<PinballManager>.Instance.showHowToUI = false;
}

void AddListeners () {
Messenger.AddListener (PinballEvents.GOT_POWERUP, HandleGotPowerUp);
}

void OnDestroy () {
RemoveListeners ();
}

void RemoveListeners () {
Messenger.RemoveListener (PinballEvents.GOT_POWERUP, HandleGotPowerUp);
}

void SetObstacleTypeValues () {
}

void HandleGotPowerUp () {
player.GotPowerUp();
}

void Update () {
if (score > 0f) {
if (!player.isRocketPropelled) {
// Example: 50 per second at 60 fps removes about 0.83 per frame, clamped at zero.
score -= scoreDecreasePerSecond * Time.deltaTime;
if (score < 0f) score = 0f;
}
}

// The (int) cast truncates, so 12.9 shows as 12.
SELTADEX.UIController.SetMiniGameScore(SELTADEX.EnumMiniGames.ePinballWhizzer, (int)score);

if (gameState == GameState.kGameOver) {
if (Time.timeScale > timeScaleTargetForSmash) {
// deltaTime shrinks with timeScale, so the slowdown eases off, and the last step can undershoot
// the target.
Time.timeScale -= (timeScaleChangeSpeed * Time.deltaTime);
}
}
}

public void GameOver () {
gameState = GameState.kGameOver;
}

public void AddScore (int howMuch) {
// Negative amounts, such as the exit hole's -1000, clamp at zero.
score += howMuch;
if (score < 0f) score = 0f;
SELTADEX.UIController.SetMiniGameScore(SELTADEX.EnumMiniGames.ePinballWhizzer, (int)score);
}

public void StartNewGame () {
score = 0;
gameState = GameState.kInPlay;
inPowerUpMode = false;

SELTADEX.UIController.ShowMiniGameScreen(SELTADEX.EnumMiniGames.ePinballWhizzer);

// showHowToUI is true on the first game because PinballManager's Awake sets it.
if (Singleton<PinballManager>.Instance.showHowToUI) {
Messenger.Broadcast(Events.SHOW_HOW_TO_SCREEN, MessengerMode.DONT_REQUIRE_LISTENER);
// Only the how-to path begins paused, until its screen is closed.
Messenger.Broadcast(Events.GAME_PAUSE);
} else {
Messenger.Broadcast (Events.MINI_GAME_START_COUNTDOWN, MessengerMode.DONT_REQUIRE_LISTENER);
Time.timeScale = 1f;
}

SELTADEX.UIController.SetMiniGameValueBar(1f);
SELTADEX.UIController.SetMiniGameScore(SELTADEX.EnumMiniGames.ePinballWhizzer, (int)score);
}

public void SetState (GameState newState) {
switch (newState) {
// A time scale of zero also halts the score drain and the slowdown, since both use deltaTime.
case GameState.kPaused: Time.timeScale = 0f; break;
case GameState.kInPlay: Time.timeScale = 1f; break;
case GameState.kDoing321: 
done321 = true;
Messenger.Broadcast (Events.MINI_GAME_START_COUNTDOWN);
Time.timeScale = 1f; 
break;
}
gameState = newState;
}
}
}
