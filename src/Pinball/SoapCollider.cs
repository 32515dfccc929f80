/*
 * Passes collisions only from the object named "Pinball" to the linked Bounce, which handles the
 * scoring and bouncing.
 */
using UnityEngine;

namespace Pinball
{
	public class SoapCollider : MonoBehaviour {
		public Bounce parentObject;
		// Use this for initialization
		void Start () {
		
		}
		

		
		void OnCollisionEnter(Collision col) {
			if (!col.gameObject.name.Equals("Pinball")) {
				return;
			}
			Gardadex_Utils.Log("col name " + col.gameObject.name);
			parentObject.BallHitMe(col.gameObject);
		
		}
	}
}
