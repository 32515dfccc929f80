/*
 * Forwards a trigger hit to the PowerUp and disables its collider until DropInRocket re-enables
 * it.
 */
using UnityEngine;

namespace Pinball
{
	public class PowerUpCollider : MonoBehaviour {
		public PowerUp powerUp;
		void Start () {
			collider.enabled = true;
		}
		
		void OnTriggerEnter(Collider col) {
			powerUp.GotHit();	
			collider.enabled = false;
		}
	}
}
