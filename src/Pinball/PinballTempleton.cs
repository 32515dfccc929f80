/*
 * Drives the player ball through a state machine run in FixedUpdate. The ball waits behind the
 * mirror, is fired out onto the table and plays normally. When it hits a plughole it is pulled in,
 * sinks, is moved to the exit plughole chosen by the plughole manager, and jumps back into play. A
 * mirror smash instead locks it into drifting toward a target. stateTimer accumulates physics time
 * and is reset on each transition, so every threshold counts from entering its state. While in
 * play, Update tracks whether the ball is stuck and whether it is heading back toward the mirror.
 * Input events set steering flags that only act while the rocket power-up is on.
 */
using UnityEngine;

namespace Pinball {
	public class PinballTempleton : MonoBehaviour {
		/// <summary>
		/// Normal flow runs behind mirror, firing out, in play, then for a plughole: hit, sinking,
		/// camera wait, coming up, jumping up, and back to in play.
		/// </summary>
		public enum State {
			kBehindMirror_GetReady,
			kFiringOutOfMirror,
			kInPlay,
			kHitPlugHole,
			kSinkingThroughFloor,
			kWaitingForCamToCatchUp,
			kComingUpThroughFloor,
			kJumpingUpFromHole,
            kSmashingThroughMirror
		};


		/// <summary>
		/// Grows while the ball barely moves between frames; StartJiggle compares it with
		/// trappedTimeForJiggle.
		/// </summary>
		private float trappedTime;
		public float trappedTimeForJiggle;			// the amount of time in 1 place before it can be jiggled
		/// <summary>
		/// Above zero while a jiggle is active; the stuck check is skipped until it runs out.
		/// </summary>
		private float jiggleTimer;
		public float jiggleDuration;				// the amount of time that the ball is allowed to ignore gravity
		private Vector3 trappedBallPos;				// the position that the ball is left in after being jiggled
		/// <summary>
		/// Compared with a squared distance, so 0.01 here means a move of 0.1 units.
		/// </summary>
		public float minDistanceForTrapped;			// the min distace from trappedBallPos that counts as in same place still


		[SerializeField] private GameObject templetonMesh;
		[SerializeField] private GameObject ballStartPosition;
        [SerializeField]
        private GameObject smashMirrorTarget;

		public State state = State.kBehindMirror_GetReady;

		public Vector3 gravity;

		float stateTimer;

		//kSinkingThroughFloor ...
		float sinkVelocity;

		//////////////////////////////

		[SerializeField] private GameObject reappearInMirrorPosition;
		[SerializeField] private GameObject otherWorldTempleton;		// the one behind the mirror ..
		[SerializeField] private Vector3 jumpUpVector;
		[SerializeField] private float sinkGravity = 0.005f;
		[SerializeField] private Vector3 fireOutVelocity;
		[SerializeField] private Animator animator;

		//kRocketPropelled
		[SerializeField] private float rocketSteeringPower; 
		private float rocketVelocity;
		public bool isRocketPropelled = false;
		[SerializeField] private Vector3 rocketVector;					// a constant force up the table so it doesn't fall down the table

		GameObject inPlugHole;

		bool steeringLeft;
		bool steeringRight;

		///////
		
		void Awake() {
			// Subscribed in Awake rather than Start, so steering flags are tracked from the moment
			// the object exists.
			AddListeners();
		}
		
		// Use this for initialization
		void Start()
		{
			jiggleTimer = 0;
			// Places the ball kinematically at the start point and tells the camera it is emerging
			// from the mirror.
			ResetBall_Start();

			state = State.kBehindMirror_GetReady;
			templetonMesh.SetActive(false);
			// Kept kinematic so physics cannot move it until the firing-out step makes it dynamic.
			rigidbody.isKinematic = true;
			isRocketPropelled = false;

			steeringLeft = steeringRight = false;
		}

		
		
		void AddListeners()
		{
			Messenger.AddListener(PinballEvents.INPUT_LEFT_DOWN, HandleInputLeftDown);
			Messenger.AddListener(PinballEvents.INPUT_LEFT_UP, HandleInputLeftUp);
			Messenger.AddListener(PinballEvents.INPUT_RIGHT_DOWN, HandleInputRightDown);
			Messenger.AddListener(PinballEvents.INPUT_RIGHT_UP, HandleInputRightUp);

		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		void RemoveListeners()
		{
			Messenger.RemoveListener(PinballEvents.INPUT_LEFT_DOWN, HandleInputLeftDown);
			Messenger.RemoveListener(PinballEvents.INPUT_LEFT_UP, HandleInputLeftUp);
			Messenger.RemoveListener(PinballEvents.INPUT_RIGHT_DOWN, HandleInputRightDown);
			Messenger.RemoveListener(PinballEvents.INPUT_RIGHT_UP, HandleInputRightUp);
		}
		
		public void HandleInputLeftDown ()
		{
			Gardadex_Utils.Log ("HandleInputLeftDown");
			steeringLeft = true;
		}
		
		public void HandleInputLeftUp ()
		{
			Gardadex_Utils.Log ("HandleInputLeftUp");
			steeringLeft = false;
		}
		
		public void HandleInputRightDown ()
		{
			Gardadex_Utils.Log ("HandleInputRightDown");
			steeringRight = true;
		}
		
		public void HandleInputRightUp ()
		{
			Gardadex_Utils.Log ("HandleInputRightUp");
			steeringRight = false;
		}


		// Actually we dont have flippers any more :O
		void HandleFlipperActivated ( bool wasActivated)
		{
		}


		public void GotPowerUp()
		{
			Globals.g_mainLoop.AddScore(100);
			isRocketPropelled = true;
			// Zeroing velocity lets the rocket and steering forces start from rest.
			rigidbody.velocity = new Vector3(0, 0, 0);	// this will stop the ball going any which way
		}


		public void EndPowerUp()
		{
			isRocketPropelled = false;
		}




		public void SmashedThroughMirror()
		{
			// From here FixedUpdate only eases the ball toward smashMirrorTarget, and GoneOffTable
			// no longer resets it.
			rigidbody.isKinematic = true;
			state = State.kSmashingThroughMirror;
			animator.SetTrigger("StartUncurl");
		}

		
		
		
		// Handle the jiggle timer for the ball being trapped ...
		void UpdateBallTrapped ()
		{
			// During a jiggle the timer counts down. When it expires, collisions between layers 0
			// and 15 are restored. The early return skips updating trappedBallPos.
			if (jiggleTimer > 0) {
				jiggleTimer -= Time.deltaTime;

				if (jiggleTimer<=0) {
					jiggleTimer = 0.0f;
					Physics.IgnoreLayerCollision(0, 15, false);
				}
				return;
			} else {

				// trappedBallPos holds the previous frame's position, so this measures movement
				// per frame, not drift from one fixed spot.
				if ((transform.localPosition - trappedBallPos).sqrMagnitude <= minDistanceForTrapped) {

					trappedTime += Time.deltaTime;
				} else {
					trappedTime = 0.0f;
				}
			}
			trappedBallPos = transform.localPosition;
		}

		public void StartJiggle(float jiggleForce)
		{	
			// The timer always starts, but layer collisions are dropped only if the ball has been
			// stuck for at least trappedTimeForJiggle.
			jiggleTimer = jiggleDuration;

			if (trappedTime >= trappedTimeForJiggle) { 
				// set the ball to ignore the world gravity as i dont want it to go through obstables
				Physics.IgnoreLayerCollision(0, 15, true);
			}

			// get force forward and backwards ... (i use z in code to keep it clear)
			float z = jiggleForce;
			// Past z 2 the push is reversed. For example, jiggleForce 8 gives z = -8 there, and x
			// is a random 0 to 1 with a random sign.
			if (transform.localPosition.z > 2.0f) {
				z = -z;
			}
			// this is just to make it muve 
			float x = Gardadex_Utils.GetRandBetween(0, jiggleForce/8);		// allow us to go left/right slightly too
			if (Gardadex_Utils.GetRand(2) == 0) {
				x = -x;
			}
			
			Vector3 force = new Vector3(x, 0, z);
			rigidbody.AddForce(force, ForceMode.Impulse);
		}


		/////


		void UpdateNearMissComment()
		{
			// Counts as a near miss when the ball is past z 2.1 and moving toward lower z.
			if (transform.localPosition.z > 2.1f)
			{
				if (rigidbody.velocity.z < 0)
				{
					Globals.g_otherWorld.NearMiss();
				}
			}
		}
		
		void Update () {
		
			// Stuck and near-miss checks run only during normal play.
			if (state == State.kInPlay) {
				UpdateBallTrapped();
				UpdateNearMissComment();
			}
		}
		
		void FixedUpdate () {
		
			// add the rocket ship effect - if there is one ..
			if (isRocketPropelled) {
				if (steeringRight) {
					Gardadex_Utils.Log("SteeringRight");
					rigidbody.AddForce (new Vector3 (rocketSteeringPower, 0, 0), ForceMode.Force);
				}
				if (steeringLeft) {
					Gardadex_Utils.Log("SteeringLeft");
					rigidbody.AddForce (new Vector3 (-rocketSteeringPower, 0, 0), ForceMode.Force);
				}
				rigidbody.AddForce (rocketVector, ForceMode.Force);	// antigravity V_V
			}


			////
		
			stateTimer += Time.deltaTime;
		
			switch (state) {
			case State.kBehindMirror_GetReady:
				// The collider is turned off so the ball can leave through the mirror. The x
				// velocity is replaced by a random 0.3 to 0.6, negated half the time.
				if (stateTimer >= 3.8f) {		// when animation bends fully
					collider.enabled = false;
					rigidbody.isKinematic = false;

					Vector3 newVelocity = fireOutVelocity;
					templetonMesh.SetActive(true);
					newVelocity.x = Gardadex_Utils.GetRandBetween(0.3f, 0.6f);
					if (Gardadex_Utils.GetRand(2) == 0) {
						newVelocity.x = -newVelocity.x;
					}
					rigidbody.velocity = newVelocity;
					state = State.kFiringOutOfMirror;
					stateTimer = 0.0f;
					animator.SetTrigger("StartCurl");
				}
				break;
				
			case State.kFiringOutOfMirror:
				// Crossing below z 2.15 means the ball is on the table, so collisions and camera
				// following resume.
				if (transform.localPosition.z < 2.15f) {
					Singleton<PinballManager>.Instance.mainCamera.SetFollowingBall();

					collider.enabled = true;

					state = State.kInPlay;
					stateTimer = 0.0f;
				}
				break;
				
			case State.kHitPlugHole:
				Vector3 pos = base.gameObject.transform.position;
				// Eases toward the plughole by a factor of 0.1 each step for 0.4 seconds.
				Gardadex_Utils.LagTo(ref pos, inPlugHole.transform.position, 0.1f);
				base.gameObject.transform.position = pos;
				if (stateTimer >= 0.4f) {
					state = State.kSinkingThroughFloor;
					stateTimer = 0.0f;
					sinkVelocity = 0.0f;
				}
				break;
		
			case State.kSinkingThroughFloor:
				// Speed builds each step. With sinkGravity 0.005 the offsets are -0.005, -0.010,
				// -0.015, and so on for 0.5 seconds.
				sinkVelocity -= sinkGravity;
				Gardadex_Utils.AddToPositionY(base.gameObject, sinkVelocity);
				if (stateTimer >= 0.5f) {
					// The entry hole is replaced by the exit hole, and the camera is sent there.
					inPlugHole = Singleton<PinballManager>.Instance.plugHoleManager.GetOutPlughole(inPlugHole.GetComponent<PlugHole>()).gameObject;
					Singleton<PinballManager>.Instance.mainCamera.LandedInPlugHole(inPlugHole.GetComponent<PlugHole>());
					state = State.kWaitingForCamToCatchUp;
					stateTimer = 0.0f;
				}
				break;
				
			case State.kWaitingForCamToCatchUp:
				if (stateTimer >= 0.5f) {
					state = State.kComingUpThroughFloor;
					stateTimer = 0.0f;

					// The ball is teleported only after the camera has had 0.5 seconds to move.
					transform.position = inPlugHole.transform.position;
				}
				break;
				
			case State.kComingUpThroughFloor:
				if (stateTimer >= 0.2f) {

					// A random sideways push from -500 to 500 is added to jumpUpVector. The
					// collider stays off for 0.2 seconds, until kJumpingUpFromHole restores it.
					Vector3 vec = jumpUpVector;
					vec.x = Gardadex_Utils.GetRandBetween(-500, 500);
					rigidbody.isKinematic = false;
					collider.enabled = false;
					rigidbody.AddForce(vec, ForceMode.Impulse);
					state = State.kJumpingUpFromHole;
					stateTimer = 0.0f;
				}
				break;
				
			case State.kJumpingUpFromHole:
				if (stateTimer >= 0.2f) {
					collider.enabled = true;
					state = State.kInPlay;
					stateTimer = 0.0f;
					Singleton<PinballManager>.Instance.mainCamera.SetFollowingBall();
				}
				break;


            case State.kSmashingThroughMirror:
                Vector3 smashPos = base.gameObject.transform.position;
                Gardadex_Utils.LagTo(ref smashPos, smashMirrorTarget.transform.position, 0.1f);
                base.gameObject.transform.position = smashPos;
                break;


			}
		}
		
		public void HitPlugHole(GameObject whichPlughole)
		{
			// Accepted only in play, so repeated triggers while in a hole are ignored.
			if (state == State.kInPlay) {
				stateTimer = 0.0f;
				state = State.kHitPlugHole;
				rigidbody.isKinematic = true;
				Singleton<PinballManager>.Instance.mainCamera.LandedInPlugHole(whichPlughole.GetComponent<PlugHole>());
				inPlugHole = whichPlughole;
			}
		}
		
		void OnCollisionEnter(Collision collision) {
			// Contacts with objects tagged PinballTable are skipped, so only hits on other objects
			// broadcast the collision.
			if ( ! collision.collider.gameObject.CompareTag("PinballTable") ) {
				Messenger<Vector3>.Broadcast(PinballEvents.PLAYER_COLLIDED, collision.relativeVelocity);
			}
		}

		public void ResetBall_Start() {
			this.rigidbody.isKinematic = true;
			transform.position = ballStartPosition.transform.position;
			Singleton<PinballManager>.Instance.mainCamera.SetEmergingFromMirror();

		}
		
		// reset ball
		public void GoneOffTable() {
			// A ball smashing through the mirror is never reset.
			if ( state != State.kSmashingThroughMirror )
			    ResetBall();
		}
		/// <summary>
		/// Moves the ball to the entry hole and re-enables physics, but leaves state unchanged.
		/// </summary>
		public void ResetBall() {
			this.rigidbody.isKinematic = true;
			transform.position = Singleton<PinballManager>.Instance.entryHole.transform.position;
			rigidbody.isKinematic = false;
			Singleton<PinballManager>.Instance.mainCamera.SetFollowingBall();
		}
	}
}
