/*
 * Moves the camera target along a list of pipe waypoints, advancing one point every timePerPoint
 * seconds. CameraFollow calls StartGoingThroughPipe on entry, then each frame calls
 * UpdatePipingPoint and GetToNextPipingPoint.
 */
using UnityEngine;

namespace Pinball {
public class CameraThroughPiping : MonoBehaviour {

	[SerializeField] public GameObject[] pipePositions;
	[SerializeField] float timePerPoint;

	int currentPipePosition;
	float timeAtPoint;

	public bool done;

	public void StartGoingThroughPipe () {
	currentPipePosition = 0;
	timeAtPoint = 0f;
	done = false;
	}

	void Awake () {
	Singleton<PinballManager>.Instance.cameraThroughPiping = this;
	}

	void Update () {
	}

	//RETURNS TRUE IF FINISHED
	public bool UpdatePipingPoint () {
	if (!done) {
	timeAtPoint += Time.deltaTime;
	if (timeAtPoint >= timePerPoint) {
	if (currentPipePosition < pipePositions.Length - 1) {
	currentPipePosition++;
	//set camera to follow new pipePosition
	Singleton<PinballManager>.Instance.mainCamera.lookAtObject.followingObject = pipePositions[currentPipePosition];
	} else {
	// done is set only after the last point has been held for a full timePerPoint.
	done = true;
	}
	// Subtracting keeps leftover time; for example, 0.53 s elapsed with 0.5 s per point carries
	// 0.03 s forward.
	timeAtPoint -= timePerPoint;
	}
	}
	return done;
	}

	public Vector3 GetToNextPipingPoint () {
	Vector3 position = pipePositions[currentPipePosition].gameObject.transform.position;
	Gardadex_Utils.Log ("pipePos" + currentPipePosition + " is " + position);
	return position;
	}
}
}
