/*
 * A physics piece under an obstacle that stays kinematic at its recorded local pose until
 * DoInteraction launches it. Awake records that pose, and OnSpawned restores the pose and the
 * kinematic state so reused pooled obstacles look untouched. DoInteraction reads its tuning from
 * the AbstractObstacle on the parent, so the parent must have one.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
[RequireComponent (typeof (Rigidbody))]

public class ChildObstacle : MonoBehaviour {

	private Vector3 originalLocalPos;
	private Quaternion originalLocalRot;

	// Use this for initialization
	void Awake () {
		originalLocalPos = transform.localPosition;
		originalLocalRot = transform.localRotation;

		rigidbody.isKinematic = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnSpawned() {
		rigidbody.isKinematic = true;

		transform.localPosition = originalLocalPos;
		transform.localRotation = originalLocalRot;
	}

	private void OnDespawned() {
	}

	public void DoInteraction(Vector3 playerPos) {
		rigidbody.isKinematic = false;

		Vector3 playerPosition = playerPos;
		playerPosition.y -= 0.5f;
		playerPosition.x -= 0.5f;

		float sideFlyBit = gameObject.transform.parent.GetComponent<AbstractObstacle>().sideRandomFlyWhenHit;

		// The impulse has x set to 0, y random between yJumpMin and yJumpMax (2.4 to 3.4 by
		// default), and z random within plus or minus sideRandomFlyWhenHit.
		Vector3 force = new Vector3(0.0f, Gardadex_Utils.GetRandBetween( gameObject.transform.parent.GetComponent<AbstractObstacle>().yJumpMin, gameObject.transform.parent.GetComponent<AbstractObstacle>().yJumpMax ), Gardadex_Utils.GetRandBetween(-sideFlyBit, sideFlyBit));

		// With Becky's shield active, the whole force is doubled, so a y of 3.0 becomes 6.0. A
		// shieldJumpValue of zero or more then replaces y outright.
		if( AiNoCorridor.Globals.g_mainLoop.becky.GetComponent<AiNoCorridor.AiNoCorridorBeckyController>().woodenShield.GetComponent<AiNoCorridor.ShieldOnPlayer>().active ) {
			force *= 2.0f;
			if( gameObject.transform.parent.GetComponent<AbstractObstacle>().shieldJumpValue >= 0 ) {
				force.y = gameObject.transform.parent.GetComponent<AbstractObstacle>().shieldJumpValue;
			}
		}

		// Impulse mode applies the whole force at once, scaled by the body's mass.
		rigidbody.AddForce(force, ForceMode.Impulse);
	}
}
