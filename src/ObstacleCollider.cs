/*
 * Relays a collision: DoTrigger raises OnCollided when anything is subscribed and otherwise does
 * nothing.
 */
using UnityEngine;

public class ObstacleCollider : MonoBehaviour {

	public event System.Action OnCollided;

	public void DoTrigger() {
		if( OnCollided != null) {
			OnCollided();
		}
	}
}
