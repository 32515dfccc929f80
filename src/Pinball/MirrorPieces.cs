/*
 * Blasts each child rigidbody away from a point 0.2 lower on z and 0.5 lower on y than
 * explodePosMiddle.
 */
using UnityEngine;

namespace Pinball {
public class MirrorPieces : MonoBehaviour {
	public Vector3 crashDirection;
	public GameObject explodePosMiddle;
	
	void Start () {
	}

	void Update () {
	}

	public void Explode () {
	Vector3 pos = explodePosMiddle.transform.position;
	pos.z -= 0.2f;
	pos.y -= 0.5f;
	foreach (Transform child in transform) {
	// A radius of 0 applies the full force whatever the distance.
	child.rigidbody.AddExplosionForce (20000f, pos, 0f);
	}
	}
}
}
