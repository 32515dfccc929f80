/*
 * Controls one selectable rap battle card through a small state machine. StartFlying or
 * StartFlyingFrom activates the card and sends it toward the local position recorded in Awake. It
 * either eases in from a spawn object or is thrown from a world position with a spin. GotTapped,
 * WonBattle, LostBattle and StartFalling change state. The Update and FixedUpdate branches then
 * animate the card using curves and tuning values from the shared cardController. Update also
 * plays a tap knock-back whenever tapActionTimer is positive, whatever the state.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

namespace RapBattle
{
	public class Card : MonoBehaviour {

        public  enum State
		{
            kStart = 0,
			kSelected,
			kFallingOff,
			kWinner,
			kLoser,
            /// <summary>
            /// Handled ahead of the switch in FixedUpdate. While in this state, no other state's
            /// physics-step movement runs.
            /// </summary>
            kStartingFromWill
		}
		
		public State state;
		
		public ParticleSystem tappedParticles;

		public ePlayerOption cardType;

        public CardController cardController;
        public CardModel cardModel;
        public GameObject camera;

        private Vector3 toCameraVector;
        private float moveSpeed;
        public float moveAcceleration;
        public float moveStartSpeed;

        //this is filled on awake
        private Vector3 startPosition;
        /// <summary>
        /// Rest rotation from Awake. kStart eases z back toward it, and StartFlying offsets it by
        /// spinStartPlus.
        /// </summary>
        private Vector3 startRotation;

        private Vector3 targetPosition;
        public Vector2 targetScreenPosition;
        public float zDistFromCam;
        public GameObject startPositionObject;
		
		public float spinSpeedWill;
		
		public float throwLag;
		
		
		/// <summary>
		/// When false, kStart only eases the rotation and leaves the card where StartFlying placed
		/// it.
		/// </summary>
		public bool lagToPosition;
		public float lagValue;
		public float spinStartPlus;
		public float lagValueSpin;
		
		private float showWinTimer;
		private float willThrowTimer;
		private float tapActionTimer;
		
		/// <summary>
		/// Reset to zero when falling begins. It then grows by fallGravity on each physics step and
		/// is added to y.
		/// </summary>
		private float fallVelocity;
        public void StartFalling(float fallTime)
        {
            // The state changes only after fallTime seconds, so until then the card keeps its
            // current behaviour.
            StartCoroutine(StartFallingSoon(fallTime));
        }
        IEnumerator StartFallingSoon(float fallTime)
        {
            yield return new WaitForSeconds(fallTime);
			fallVelocity = 0;
            state = State.kFallingOff;
        }
		
		private float yJumpTimer;
		private float yJumpDuration;
		
		Vector3 loseRotation;
		Vector3 loseFallVelocity;
		public void LostBattle()
		{
			StartCoroutine("LostBattleWithDelay");
		}
		
        IEnumerator LostBattleWithDelay()
		{
            yield return new WaitForSeconds(0.3f);

			// Losing begins 0.3 seconds after the call. The random step drawn below is added to
			// the rotation once per Update frame from then on.
			state = State.kLoser;
			
			loseRotation.x = Gardadex_Utils.GetRandBetween(-3f, 3f);
			loseRotation.y = Gardadex_Utils.GetRandBetween(-3f, 3f);
			loseRotation.z = Gardadex_Utils.GetRandBetween(-3f, 3f);
						
			// Copied from the controller so that adding gravity each frame changes only this
			// card's velocity.
			loseFallVelocity = cardController.loseFallVelocity;
		}

		public void WonBattle()
		{
			state = State.kWinner;
			
			// Tweens x and y to wonCardPos over 0.3 seconds with EaseOutQuart. It keeps the
			// current z, which the winner branch of Update drives.
			HOTween.To (transform, 0.3f, new TweenParms().Prop ("localPosition", new Vector3(cardController.wonCardPos.transform.localPosition.x, cardController.wonCardPos.transform.localPosition.y, transform.localPosition.z)).Ease(EaseType.EaseOutQuart));
			// Rotation is zeroed so the winner branch can turn z up toward 359.9 from a known
			// start.
			transform.localEulerAngles = new Vector3(0, 0, 0);
			
			showWinTimer = cardController.showWinDuration;	
			
			if (cardModel.GetComponent<BoomShake>() != null)
			{
				cardModel.GetComponent<BoomShake>().StartShake();
			}
		}
		
		public void GotTapped()
		{
			state = State.kSelected;
			// Starts the knock-back timer. Update counts it down. kSelected in FixedUpdate waits
			// until it drops below -0.3, which is 0.3 seconds after the knock-back ends.
			tapActionTimer = cardController.tapActionDuration;
			if (cardModel.GetComponent<BoomShake>() != null)
			{
				cardModel.GetComponent<BoomShake>().StartShake();
			}
			
			if (tappedParticles != null)
			{
				tappedParticles.Play();
			}
			
			// Records the chosen option for the battle logic.
			RapBattleData.SetPlayerSelectedOption(cardType);
		}
		void Awake()
		{
			// The card is hidden until one of the StartFlying methods activates it. Its rest pose
			// is stored before it is first moved.
			gameObject.SetActive(false);
			startPosition = transform.localPosition;
			startRotation = transform.localEulerAngles;
		}
		
		void Start () 
		{
		
		}
		
		public void StartFlyingFrom(Vector3 worldPos)
		{
            transform.position = worldPos;
            gameObject.SetActive(true);
            // The target is a local position, while the starting point is a world position.
            targetPosition = startPosition;
			cardModel.StartFlying();
            willThrowTimer = cardController.willThrowDuration;
			state = State.kStartingFromWill;
			
		}
		public void StartFlying()
		{
			gameObject.SetActive(true);
			state = State.kStart;
			transform.position = startPositionObject.transform.position;
			targetPosition = startPosition;
			// The extra spin on z is eased back to startRotation.z by the kStart branch.
			transform.localEulerAngles = new Vector3(startRotation.x, startRotation.y, startRotation.z + spinStartPlus);
		}
		
		void Update () 
		{
		
			// Counts down on every frame, even with no tap, so the timer goes negative. kSelected
			// relies on this to know when to move.
			tapActionTimer -= Time.deltaTime;
			
			Vector3 pos = transform.localPosition;
			if (tapActionTimer > 0f)
			{
				
				if (tapActionTimer <= 0.0f)
				{
					tapActionTimer = 0.0f;
				}
				
				// Progress from 0 to 1 over the tap. For example, a duration of 0.5 with 0.2 left
				// gives 0.6.
				float actionAmount = 1f - tapActionTimer/(cardController.tapActionDuration);
				
				float knockBackSize = -cardController.cardSelectedCurve.Evaluate(actionAmount);
				
				// z is pushed from its rest value by the negated curve value times knockBackSize.
				pos.z = startPosition.z + knockBackSize * cardController.knockBackSize;
	            transform.localPosition = pos;
			}
		
		switch (state)
		{
			case State.kLoser:
	            Vector3 rotation = transform.localEulerAngles;
   	
                rotation += loseRotation;
                
                transform.localEulerAngles = rotation;
				
				pos = transform.localPosition;
				
				// Gravity is added once per frame, and the velocity is then added to the position.
				loseFallVelocity.y += cardController.loseFallGravity;
				pos += loseFallVelocity;
				
                transform.localPosition = pos;
			break;
			case State.kWinner:
				rotation = transform.localEulerAngles;
				// z is moved toward 500 by LagTo and capped at 359.9, so the angle stops just
				// short of a full turn instead of wrapping to 0.
				Gardadex_Utils.LagTo(ref rotation.z, 500, 0.1f);
				
				
				
				if (rotation.z > 359.9f)
				{
					rotation.z = 359.9f;	
				}
				transform.localEulerAngles = rotation;
			
					
				showWinTimer -= Time.deltaTime;
				
				if (showWinTimer <= 0f) 
				{
					showWinTimer = 0.0f;
				}
				
				// Progress from 0 to 1 over showWinDuration. For example, 1.0 with 0.25 left gives
				// 0.75. The z offset is the negated curve value times 0.18.
				float outAmount = 1f - showWinTimer/(cardController.showWinDuration);
				
				float backVal = -cardController.showWinCurve.Evaluate(outAmount) * 0.18f;
                
                pos.z = startPosition.z + backVal;
	            transform.localPosition = pos;
				
			break;
		}
			
		}
		void FixedUpdate()
		{
            if (state == State.kStartingFromWill)
            {
				willThrowTimer -= Time.deltaTime;
				
				Vector3 rotation = transform.localEulerAngles;
				// When the throw time is up, the y spin is cleared. Unless another call changes
				// state, every later step returns here and clears it again.
				if (willThrowTimer <= 0f)
				{
					//reset rotation
					rotation.y = 0;
					transform.localEulerAngles = rotation;
					
					return;
				}
				
				// Throw progress from 0 to 1. For example, a duration of 0.8 with 0.2 left gives
				// 0.75.
				float throwAmount = 1f - willThrowTimer/(cardController.willThrowDuration);
				
                float throwVal = -cardController.willThrowCurveZ.Evaluate(throwAmount);
                
                Vector3 localPos = transform.localPosition;
				
				
				// x and y are eased back to the rest position by throwLag. z follows
				// willThrowCurveZ scaled by willThrowBackSize.
				Gardadex_Utils.LagTo(ref localPos.x, startPosition.x, throwLag);
				Gardadex_Utils.LagTo(ref localPos.y, startPosition.y, throwLag);
				
				localPos.z = startPosition.z + throwVal * (cardController.willThrowBackSize);
	            transform.localPosition = localPos;

				// Spins about y at spinSpeedWill degrees per second.
				rotation.y += spinSpeedWill*Time.deltaTime;
				transform.localEulerAngles = rotation;
				
				
                return;
            }
            
            switch (state)
            {
                case State.kStart:

                    Vector3 targetLocation = gameObject.transform.localPosition;
					
					Vector3 rotation = gameObject.transform.localEulerAngles;
					
					Gardadex_Utils.LagTo(ref rotation.z, startRotation.z, lagValueSpin);
					
					gameObject.transform.localEulerAngles = rotation;

					if (lagToPosition)
					{
						Gardadex_Utils.LagTo(ref targetLocation, targetPosition, lagValue);
						gameObject.transform.localPosition = targetLocation;
					}

                break;
                
                case State.kFallingOff:
                    Vector3 fallTargetLocation = gameObject.transform.localPosition;
					
					// Gravity accumulates per physics step, so the fall speeds up over time.
					fallVelocity += cardController.fallGravity;
					
					fallTargetLocation.y += fallVelocity;
					
                    gameObject.transform.localPosition = fallTargetLocation;                
            	break;
			
				case State.kSelected:
					// Waits until 0.3 seconds after the knock-back ended, when the timer has gone
					// below -0.3.
					if (tapActionTimer > -0.3f)
					{	
						break;	
					}
					// Takes the opponent card's rest position and mirrors x. Conversion to Vector2
					// drops z, and x and y are then eased toward it.
					Vector2 targetMovePos2D = cardController.opponentCard.startPosition;
					targetMovePos2D.x = -(targetMovePos2D.x);
					
		            Vector3 targetMovePos = gameObject.transform.localPosition;
					
					Gardadex_Utils.LagTo(ref targetMovePos.x, targetMovePos2D.x, cardController.selectedCardMoverLag);
					Gardadex_Utils.LagTo(ref targetMovePos.y, targetMovePos2D.y, cardController.selectedCardMoverLag);
					
					gameObject.transform.localPosition = targetMovePos;
					
					Vector3 rotationSel = gameObject.transform.localEulerAngles;
					
					// Turns z toward 359.9, the same stop short of a full turn that winners use.
					Gardadex_Utils.LagTo(ref rotationSel.z, 359.9f, 0.1f);
					
					gameObject.transform.localEulerAngles = rotationSel;
				break;
            }
				
		}
	}
}
