using UnityEngine;

namespace Pinball {
	public class PlugHole : MonoBehaviour {
		public GameObject cameraPosition;
		public int scorePlus = 100; // score gifts!
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		void OnTriggerEnter( Collider other )
		{
			// can't fear what you can't see...
			if (Globals.g_mainLoop.player.isRocketPropelled) {
				return;
			}
			Gardadex_Utils.Log("Plughole Trigered " + other.gameObject.name);
			// HitPlugHole ignores this unless the ball is in play, but the score below is still
			// added.
			Globals.g_mainLoop.player.HitPlugHole(gameObject);
			
			Globals.g_mainLoop.AddScore(scorePlus);
		}
	}
}
