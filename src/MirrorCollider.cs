/*
 * On any collision, logs it and broadcasts MIRROR_COLLIDED, which MirrorController counts as a
 * hit.
 */
using UnityEngine;

public class MirrorCollider : MonoBehaviour {
	
	void Start () {
	}

	void OnCollisionEnter (Collision other) {
	Debug.Log ("Mirror Collision" + other);
	Messenger.Broadcast (PinballEvents.MIRROR_COLLIDED);
	}
}
