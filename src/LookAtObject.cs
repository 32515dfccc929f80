/*
 * Eases this object toward a target each frame with LagTo and the current lag. CameraFollow
 * reassigns followingObject, followingBall and lag, and its state picks an extra offset.
 */
using UnityEngine;

public class LookAtObject : MonoBehaviour {

public GameObject followingObject;
public float lag;
public Pinball.CameraFollow cameraFollow;
public bool followingBall;

[SerializeField] float xFactor;
[SerializeField] Vector3[] lookatOffsetForState;
float normalLag;

	// Use this for initialization
	void Start () {
	// Keeps the inspector lag so SetNormalLag can restore it after CameraFollow changes lag.
	normalLag = lag;
	followingBall = true;
	}

	public void SetNormalLag () {
	lag = normalLag;
	}
	
	// Update is called once per frame
	void Update () {
	
	Vector3 currentPosition = transform.position;
	Vector3 followingPosition = followingObject.transform.position;

	if (cameraFollow.state == Pinball.CameraFollow.State.kExitFromMirror) {
	Vector3 localPos = followingObject.transform.localPosition;
	Vector3 originalPos = localPos;
	localPos += lookatOffsetForState[(int)cameraFollow.state];
	// The offset is used only when it pushes local z past 2.1. The target is moved briefly to read
	// the world position of the capped point, then put back.
	if (localPos.z > 2.1f) {
	localPos.z = 2.1f;
	followingObject.transform.localPosition = localPos;
	followingPosition = followingObject.transform.position;
	followingObject.transform.localPosition = originalPos;
	}
	}

	if (followingBall) {
	// Scales x about -0.85. For example, xFactor 0.5 and x -0.45 give dif -0.4, then -0.2, so x
	// becomes -0.65.
	float dif = -0.85f - followingPosition.x;
	dif *= xFactor;
	followingPosition.x = -0.85f - dif;
	}

	Gardadex_Utils.LagTo (ref currentPosition, followingPosition, lag);
	transform.position = currentPosition;
	}
}
