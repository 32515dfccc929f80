/*
 * Moves and turns this object by the same amount objectToCopy has moved and turned since Awake,
 * which keeps their starting offset.
 */
using UnityEngine;

public class CopyHandle : MonoBehaviour {

	public GameObject objectToCopy;

	private Vector3 myStartPos;
	private Vector3 myStartRot;
	private Vector3 startPos;
	private Vector3 startRot;

	void Awake () {
	startPos = objectToCopy.transform.position;
	startRot = objectToCopy.transform.localEulerAngles;
	myStartPos = transform.position;
	myStartRot= transform.localEulerAngles;
	}

	void Update () {
	// dif is start minus current, so subtracting it adds the other object's motion: if it moved +1
	// on x, this object also moves +1.
	Vector3 dif = startPos - objectToCopy.transform.position;
	transform.position = myStartPos - dif;

	Vector3 difRot = startRot - objectToCopy.transform.localEulerAngles;
	transform.localEulerAngles = myStartRot - difRot;
	}
}
