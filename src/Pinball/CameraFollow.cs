/*
 * Drives the main camera through states that are entered by its public methods or by the
 * toilet-entry message, and re-points LookAtObject at each state's target. Each Update first
 * blends lag toward desiredLag over changeLagDuration, then runs the state's update to set
 * targetPos, then eases toward targetPos with LagTo. The mirror-exit state skips that last step
 * because it places the camera directly. The per-state arrays are indexed by the State value, so
 * their order must match the enum.
 */
using UnityEngine;
using Holoville;
using Holoville.HOTween;

namespace Pinball{
public class CameraFollow : MonoBehaviour {

	public BoomShake shakeObject;

	/// <summary>
	/// Indexed by (int)state, so it needs an entry at each used state's index.
	/// </summary>
	[SerializeField] Vector3[] camOffsetFromPositionForState;
	[SerializeField] Vector3 targetPos;
	[SerializeField] GameObject cameraPosCube;
	[SerializeField] float lag;
	float changeLagTime;
	float desiredLag, fromLag;
	/// <summary>
	/// Indexed by state as well; only the smash and mirror-exit states read it.
	/// </summary>
	[SerializeField] Vector3[] moveVelocity;
	Vector3 moveVelocityThisState;
	[SerializeField] float moveVelocityMultiplier;

	public LookAtObject lookAtObject;
	public GameObject toiletBowlCameraPos;
	public GameObject toiletBowlLookAtObject;
	public GameObject smashCamPos, smashCamLookAtObject;
	[SerializeField] float smashCamLag;

	[SerializeField] public State state;
	[SerializeField] float lowerZmin;
	PinballTempleton templeton;
	bool rotationEnabled = false;
	//for transitioning between states
	bool transitioning;
	float transitTimer;
	Vector3 transitFrom;
	[SerializeField] float transitDuration;

	Vector3 startPos;
	/// <summary>
	/// Drift added on top of the eased position in the smash and mirror-exit states; entering
	/// either state resets it.
	/// </summary>
	Vector3 movingPosOffset = new Vector3(0f, 0f, 0f);
	Vector3 velocity = new Vector3(0f, 0f, 0f);

	//ABOUT TO GO THROUGH PIPES
	PlugHole inWhichPlughole;
	[SerializeField] float lagThroughPipes;
	float changeLagDuration = 1f;

void OnEnable () {
// Subscribed only while enabled, so a disabled camera ignores the toilet message.
Messenger.AddListener (PinballEvents.PLAYER_ENTER_TOILET, HandleEnterToilet);
}
void OnDisable () {
Messenger.RemoveListener (PinballEvents.PLAYER_ENTER_TOILET, HandleEnterToilet);
}
void HandleEnterToilet () {
state = State.kToilet;
lookAtObject.followingBall = false;
lookAtObject.followingObject = toiletBowlLookAtObject;
}

void Awake () {
// Registers in Awake so scripts reading mainCamera later find it; startPos supplies the fixed x
// and y for normal play.
Singleton<PinballManager>.Instance.mainCamera = this;
startPos = transform.localPosition;
}

// Use this for initialization
void Start () {
// Read in Start, after PinballManager's Awake has filled templeton.
templeton = Singleton<PinballManager>.Instance.templeton;
state = State.kNormalPlay;
transitioning = false;
}

public void SetEmergingFromMirror () {
// Unlike the other setters, this leaves lag untouched, because this state bypasses the final
// LagTo.
state = State.kExitFromMirror;
lookAtObject.followingObject = Singleton<PinballManager>.Instance.templeton.gameObject;
lookAtObject.followingBall = true;
movingPosOffset = new Vector3(0f, 0f, 0f);
transitioning = true;
transitTimer = 0f;
transitFrom = transform.position;
}

public void SetFollowingBall () {
state = State.kNormalPlay;
lookAtObject.followingObject = Singleton<PinballManager>.Instance.templeton.gameObject;
lookAtObject.followingBall = true;
lookAtObject.SetNormalLag();
// Blends camera lag from its current value to 0.2 over changeLagDuration.
desiredLag = 0.2f;
changeLagTime = changeLagDuration;
fromLag = lag;
transitioning = true;
transitTimer = 0f;
transitFrom = transform.position;
}

//so that it looks ahead
public void SetFollowingPipes () {
// Look-at lag is one twentieth of the pipe lag; for example, 0.4 gives 0.02.
lookAtObject.lag = lagThroughPipes * 0.05f;
desiredLag = lagThroughPipes;
changeLagTime = changeLagDuration;
fromLag = lag;
state = State.kFollowingPipes;
lookAtObject.followingObject = Singleton<PinballManager>.Instance.cameraThroughPiping.pipePositions[0];
lookAtObject.followingBall = false;
// Resets the route to index 0, matching the pipePositions[0] target set above.
Singleton<PinballManager>.Instance.cameraThroughPiping.StartGoingThroughPipe();
}

public void StartSmashCam () {
desiredLag = smashCamLag;
changeLagTime = changeLagDuration;
fromLag = lag;
targetPos = smashCamPos.transform.position;
state = State.kSmashCam;
lookAtObject.followingObject = smashCamLookAtObject;
lookAtObject.followingBall = false;
// Copies the smash velocity so it can decay without altering the array.
moveVelocityThisState = moveVelocity[(int)state];
movingPosOffset = new Vector3(0f, 0f, 0f);
}

public void LandedInPlugHole (PlugHole inPlugHole) {
// The transition fields reset only on first entry, so a repeated call just switches holes.
if (state != State.kPlugHole) {
transitioning = true;
transitTimer = 0f;
transitFrom = transform.position;
}
state = State.kPlugHole;
inWhichPlughole = inPlugHole;
lookAtObject.followingObject = inPlugHole.gameObject;
lookAtObject.followingBall = false;
lookAtObject.lag = 0.015f;
}

// Update is called once per frame
void Update () {
// change lag depending on state
if (desiredLag != lag) {
// Example: fromLag 0.1, desiredLag 0.3 and 0.75 s left give a proportion of 0.25, so lag is 0.15.
// Once time runs out, lag snaps to desiredLag and this block stops running.
changeLagTime -= Time.deltaTime;
if (changeLagTime <= 0f) {
lag = desiredLag;
} else {
float lerpProportion = 1f - (changeLagTime / changeLagDuration);
lag = fromLag + ((desiredLag - fromLag) * lerpProportion);
}
}

switch (state) {
case State.kNormalPlay: UpdateNormalPlay(); break;
case State.kPlugHole: UpdatePlugHole(); break;
case State.kToilet: UpdateToilet (); break;
case State.kExitFromMirror: UpdateExitFromMirror(); break;
case State.kFollowingPipes: UpdatePiping (); break;
case State.kSmashCam: UpdateSmashCam(); break;
}

// LAG TO POSITION
if (state != State.kExitFromMirror) {
Vector3 currentPos = gameObject.transform.position;
Gardadex_Utils.LagTo(ref currentPos, targetPos, lag);
gameObject.transform.position = currentPos;
}
}

void UpdateSmashCam () {
Vector3 currentPos = transform.position;
Gardadex_Utils.LagTo(ref currentPos, targetPos, lag);
// The offset grows by a velocity that shrinks by 0.985 per frame, not per second; after 100 frames
// the velocity is about 22% of its start.
movingPosOffset += (moveVelocityThisState * moveVelocityMultiplier);
moveVelocityThisState *= 0.985f;
currentPos += movingPosOffset;
transform.position = currentPos;
}

void UpdatePiping () {
// Once the route is finished, this restores the look-at lag and resets the ball; targetPos keeps
// its last value.
if (Singleton<PinballManager>.Instance.cameraThroughPiping.UpdatePipingPoint()) {
lookAtObject.SetNormalLag();
Singleton<PinballManager>.Instance.templeton.ResetBall();
return;
}


targetPos = Singleton<PinballManager>.Instance.cameraThroughPiping.GetToNextPipingPoint();
targetPos += camOffsetFromPositionForState[(int)state];
}

void UpdatePlugHole () {
// Refilling changeLagTime every frame means each frame closes only a deltaTime share of the gap.
// For example, at dt 0.02 a lag of 0.2 becomes about 0.1966.
targetPos = inWhichPlughole.cameraPosition.gameObject.transform.position + camOffsetFromPositionForState[(int)state];
desiredLag = 0.03f;
changeLagTime = changeLagDuration;
fromLag = lag;
}

void UpdateToilet () {
Vector3 currentPos = transform.position;
targetPos = toiletBowlCameraPos.transform.position + camOffsetFromPositionForState[(int)state];
Gardadex_Utils.LagTo(ref currentPos, targetPos, 0.06f);
transform.position = currentPos;
}


void UpdateNormalPlay () {
// Only the ball's local z is followed; x and y stay at the camera's start values, and
// cameraPosCube converts the result to world space.
Vector3 followingPosition = templeton.transform.localPosition;
followingPosition.y = startPos.y;
followingPosition.x = startPos.x;
followingPosition += camOffsetFromPositionForState[(int)state];
cameraPosCube.transform.localPosition = followingPosition;
targetPos = cameraPosCube.transform.position;
}

void UpdateExitFromMirror () {
Vector3 followingPosition = templeton.transform.localPosition;
// Uses the same 2.1 cap that LookAtObject applies in this state.
if (followingPosition.z > 2.1f)
followingPosition.z = 2.1f;

followingPosition += camOffsetFromPositionForState[(int)state];

//ALT THESE MOVING POSITION ONLY HAPPEN WHEN NOT PAUSED
if (Globals.g_mainLoop.gameState != GameState.kPaused) {
// Unlike the smash state, the velocity here is read fresh each frame, so the offset grows linearly
// while the game is unpaused.
movingPosOffset += (moveVelocity[(int)state] * moveVelocityMultiplier);
followingPosition += movingPosOffset;
}

transform.localPosition = followingPosition;
}


/// <summary>
/// Values index the per-state arrays; reordering members changes which entry each state reads.
/// </summary>
public enum State {
kNormalPlay = 0,
kPlugHole,
kToilet,
kExitFromMirror,
kFollowingPipes,
kSmashCam
}
}
}
