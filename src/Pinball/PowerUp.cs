using UnityEngine;
using Holoville.HOTween;

namespace Pinball
{
#region
	/// <summary>
	/// Power-up bottle cycle: wait a random time, drop onto the table, follow the ball as a rocket,
	/// then fly off.
	/// </summary>
	public class PowerUp : MonoBehaviour {
		public enum State {
			 kNowhere,
			 kNotHitButOnTable,
			 kRocket,
			 kRocketingOff,
		};
		
		public BoomShake shakingObject;
		public State state;									// default is kNowhere;
		public GameObject[] spawnPoints;
		public GameObject colliderObject;		
		public ParticleSystem hitParticles;
		public GameObject bottleObject;						// mesh / model / model to represent it

		public GameObject ball;								// this is used to make the rocket follow the ball
		public Vector3 ballRocketOffset;
		
		public float dropTimeMin;							// the rocket will start falling at a random time a la vaus
		public float dropTimeMax;
		public float dropGravity;						
		private float dropVelocity;
		
		private float posLag;								// used to lerp the rocket to the pos of the ball

		public float rocketDuration;						// how long the rocket will last for (will be lagging behind a lot under 3000)
		public float zRocketOffSpeedAcceleration;			// how fast the rocket will accellerate off the screen

		private float rocketTimer;							// counts down the rocket time
		private float zRocketOffSpeed;						// how much it will move along z each frame
	
		private float timeTilDropRocket;					// the random timer that counts down
		private float tableHeight;

		public float dropFromHeight;

		private float stateTimer;							// to time the rocketing off
		
		private Vector3 startPos;
		
		void Awake() {
			Globals.g_powerUp = this;
			tableHeight = gameObject.transform.localPosition.y;		// like start i think...
			
			startPos = gameObject.transform.localPosition;
			
		}

		public void EndEarlyIf() {
			if (state == State.kRocket) {
				EndRocket();
			}
		}
		
		void Start () {
			state = State.kNowhere;
			timeTilDropRocket = Gardadex_Utils.GetRandBetween(dropTimeMin, dropTimeMax);
		}
		
		public void DropInRocket() {
			
			// GetRand(n) is used as an index, so spawnPoints must not be empty.
			int spawnPointIndex = Gardadex_Utils.GetRand(spawnPoints.Length);
			gameObject.transform.localPosition = spawnPoints[spawnPointIndex].transform.localPosition;
			gameObject.transform.localEulerAngles = new Vector3 (0, 0,0);
			state = State.kNotHitButOnTable;
			Gardadex_Utils.SetLocalPositionY(gameObject, dropFromHeight);
			
            // Re-enabled here because PowerUpCollider turns it off on each hit.
            colliderObject.collider.enabled = true;
		}
		
		
		void EndRocket() {
			state = State.kRocketingOff;
			zRocketOffSpeed  = 0;
			Globals.g_mainLoop.player.EndPowerUp();
			stateTimer = 0.0f;
		}
		
		void FixedUpdate () {
			
			stateTimer += Time.deltaTime;
			
			if (state == State.kNowhere) {
				
				if (Gardadex_Utils.Approach(ref timeTilDropRocket, 0, Time.deltaTime)) {
					DropInRocket();		
				}
				
			} else if (state == State.kNotHitButOnTable) {	
				
				// dropGravity should be negative for the bottle to fall.
				dropVelocity += dropGravity;
				Vector3 lp = gameObject.transform.localPosition;
				lp.y += dropVelocity;
				
				if (lp.y <= tableHeight) {
					// Landing bounces back at half speed, e.g. -0.2 becomes 0.1, so it settles on
					// the table.
					dropVelocity = -dropVelocity * 0.5f;
					lp.y = tableHeight;
				}
				gameObject.transform.localPosition = lp;
			} else if (state == State.kRocket) {
				rocketTimer -= Time.deltaTime;
				
				// The rocket also ends if the ball reaches the top of the table, not only when
				// time runs out.
				if ((rocketTimer <= 0) ||( gameObject.transform.localPosition.z >= 2.22f) ) {
					EndRocket();
				} else {
					
					Vector3 targetPos = ball.transform.position;
					targetPos += ballRocketOffset;		// rocket is smaller than most
					
					Vector3 pp = gameObject.transform.position;
					Gardadex_Utils.LagTo(ref pp, targetPos, posLag);
					gameObject.transform.position = pp;
					
					// The follow rate climbs from 0.15 by 0.01 per physics step up to about 0.9,
					// so the rocket catches up gradually.
					if (posLag < 0.9f) {
						posLag += 0.01f;
					}
					
				}
				
			} else if (state == State.kRocketingOff) {		// move off furture ...
				float targetY = 0.15f;
				Vector3 lp = transform.localPosition;
				
				Gardadex_Utils.LagTo(ref lp.y, targetY, 0.06f);
				zRocketOffSpeed += zRocketOffSpeedAcceleration;
				lp.z += zRocketOffSpeed;
				transform.localPosition = lp;
				
				// Five seconds of flying off before a new random drop time starts.
				if (stateTimer >= 5.0f) {		// this is for it to turn back to normal
					state = State.kNowhere;
					timeTilDropRocket = Gardadex_Utils.GetRandBetween(dropTimeMin, dropTimeMax);
				}
				
				
			}
		}
		
		public void GotHit() {
			
			// Only a bottle lying on the table can be collected, so repeat hits do nothing.
			if (state != State.kNotHitButOnTable) {
				return;
			}
			
			hitParticles.Play();
			
			Gardadex_Utils.Log("PowerUp HIT");
			
			posLag = 0.15f;
			
			Messenger.Broadcast(PinballEvents.GOT_POWERUP);
			
			HOTween.To(transform, 0.5f, new TweenParms().Prop("localRotation", new Vector3(-90.0f, 0,0)).Ease(EaseType.EaseInCirc) );
			
			state = State.kRocket;
			
			shakingObject.StartShake();
			
			rocketTimer = rocketDuration;
		} 
	}
}
#endregion
