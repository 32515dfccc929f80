/*
 * Pushes its rigidbody with the constant force myGravity on each physics step.
 */
using UnityEngine;

public class MirrorPiece : MonoBehaviour {
	public Vector3 myGravity;
	
	void Start () {
	}

	void FixedUpdate () {
	rigidbody.AddForce (myGravity);
	}
}
