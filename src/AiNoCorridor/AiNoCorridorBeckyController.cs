/*
 * Runs the player in a three-lane corridor minigame. Each unpaused Update advances the jump
 * height, checks the distance to the coming wall, decays panic, adds time-based score, reads arrow
 * keys, moves along -X on an acceleration curve and retries a queued jump. Swipe messages and keys
 * go through the same lane-change and jump methods. Lane changes tween Z to a lane position, while
 * UpdateJumping sets Y from startY. OnTriggerEnterCall handles doors, pickups and obstacles. Panic
 * at 1 ends the run, and the end waits until the player is near the ground.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

namespace AiNoCorridor
{
	public class AiNoCorridorBeckyController : MonoBehaviour
	{
		public Vector3 startLocalPosition;
		
		[SerializeField] Animator animator;

		public float panicMultiplier = 1.0f;
		/// <summary>
		/// Subtracted from accelerationTime when a wall forces a lane change, so speed drops back
		/// down accelerationCurve.
		/// </summary>
		[SerializeField] float accDecreaseWhenHitWall;

		public float kTimeScoreMultiplier;

		public float panicLevel;

		public float panicCooldownSpeed;

		public float score;
		/// <summary>
		/// Integer score last sent to the UI; the UI score is only pushed when the integer part
		/// changes.
		/// </summary>
		int lastScoreShown;
		
		/// <summary>
		/// Next score threshold that flashes the score. After each flash it grows by
		/// scoreFlashAmount, so with 100 flashes come at 100, 200 and so on.
		/// </summary>
		int nextFlashScore;

		/// <summary>
		/// Multiplies the jump curve value to give height above startY.
		/// </summary>
		[SerializeField] float maxHeight;

		/// <summary>
		/// Peak forward speed. MoveForward multiplies it by accelerationCurve evaluated at
		/// accelerationTime, which is clamped to at most 1.
		/// </summary>
		[SerializeField] public float maxVelocityPerSecond;

		public GameObject normalCollider;

		public GameObject colliderWithShield;

		bool gameOverQueued;

		public GameObject woodenShield;

		[SerializeField] float accelerationModifierWhenHitObstacle;

		[SerializeField] AnimationCurve accelerationCurve;

		[SerializeField] AnimationCurve laneSwapLeftCurve;

		[SerializeField] AnimationCurve laneSwapRightCurve;

		[SerializeField] private AnimationCurve jumpCurve;
		[SerializeField] private AnimationCurve sideJumpCurve;
		[SerializeField] float laneTransitionSpeed;

		public float invincibilityDuration = 2f;
		[SerializeField] AnimationCurve invincibilityAlpha;
		public bool invincibilityAfterImpact;

		/// <summary>
		/// Compared with the current animator state's nameHash: animJump in
		/// PlayCollidedWithObstacle, animIdleWalkRun in CheckJumpState.
		/// </summary>
		int animJumpLeft = Animator.StringToHash("Base Layer.JumpLeft");
		int animJumpRight = Animator.StringToHash("Base Layer.JumpRight");
		int animJump = Animator.StringToHash("Base Layer.Jump");
		int animCrash = Animator.StringToHash("Base Layer.Crash");
		int animIdleWalkRun = Animator.StringToHash("Base Layer.IdleWalkRun");

		/// <summary>
		/// Set when an up jump is requested during an animator transition; UpdateQueuedJumps
		/// retries it once the transition ends.
		/// </summary>
		private bool jumpQueued;

		AiNoCorridorBeckyController.JumpType queuedJumpType;

		public enum JumpType
		{
			kNone = -1,
			kToLeft,
			kToRight,
			kInAir
		};

		/// <summary>
		/// While true, LateUpdate polls CheckJumpState until the animator is back in IdleWalkRun,
		/// then PLAYER_LAND is broadcast.
		/// </summary>
		private bool isCharacterJumping;

		private bool isSidewaysJumping;

		private float jumpTimer;

		/// <summary>
		/// Ground height taken in Start. Every jump height is offset from it, and a finished jump
		/// snaps back to it.
		/// </summary>
		private float startY;

		private Channels channels;

		/// <summary>
		/// Picks the short side-hop curve (0.5 s) over the up-jump curve (0.9 s) in UpdateJumping.
		/// </summary>
		private bool isJumpingToSide = false;

		private bool isJumping = false;

		public float kSwipeDownEndAnimSpeed;

		/// <summary>
		/// Checked against Time.realtimeSinceStartup, so time scale does not change this gap.
		/// </summary>
		public float kMinTimeBetweenJumps;

		private float lastJumpUpTime;

		/// <summary>
		/// When set, UpdateJumping advances the jump clock twice per frame, so the rest of the jump
		/// plays at double speed.
		/// </summary>
		private bool finishingJumpEarly = false;
		private float timeSinceJumpStarted = 0f;
		
		/// <summary>
		/// Refreshed by CheckSpeed. Its y is the airborne test: above 0.05 defers game over, and
		/// 0.354 or more means a mid-lane wall crash.
		/// </summary>
		Vector3 currentPos;

		Vector3 lastPos;

		public float currentSpeed;

		public float accelerationTime;

		/// <summary>
		/// Set when a wall forces a lane change and cleared once distanceFromEnd goes below zero;
		/// while set, DoJumpLeft and DoJumpRight return at once.
		/// </summary>
		bool leftRightLocked;

		/// <summary>
		/// Allows one wall reaction per approach; UpdateDontGoThroughWalls re-arms it once the
		/// distance grows past the trigger area.
		/// </summary>
		bool checkingForBump;

		/// <summary>
		/// Once true, the Update gameplay block and all player input stop.
		/// </summary>
		public bool isEndSequence;

		bool isInvincible;

		float invincibleTime;

		public GameObject invincibilityMarker;

		/// <summary>
		/// Listeners live from Awake to OnDestroy. The local start position is saved before Start
		/// moves the player.
		/// </summary>
		void Awake()
		{
			AddListeners();
			startLocalPosition = transform.localPosition;
		}

		void OnDestroy()
		{
			RemoveListeners();
		}

		void AddListeners()
		{
			Messenger.AddListener(AiNoCorridorEvents.SWIPE_LEFT, OnSwipeLeft);
			Messenger.AddListener(AiNoCorridorEvents.SWIPE_RIGHT, OnSwipeRight);
			Messenger.AddListener(AiNoCorridorEvents.SWIPE_UP, OnSwipeUp);
			Messenger.AddListener(AiNoCorridorEvents.SWIPE_DOWN, OnSwipeDown);
		}

		void RemoveListeners()
		{
			Messenger.RemoveListener(AiNoCorridorEvents.SWIPE_LEFT, OnSwipeLeft);
			Messenger.RemoveListener(AiNoCorridorEvents.SWIPE_RIGHT, OnSwipeRight);
			Messenger.RemoveListener(AiNoCorridorEvents.SWIPE_UP, OnSwipeUp);
			Messenger.RemoveListener(AiNoCorridorEvents.SWIPE_DOWN, OnSwipeDown);
		}

		void OnSwipeLeft()
		{ 
			// prevent swiping while paused
			if (Globals.g_mainLoop.gameState == GameState.kPaused || Globals.g_mainLoop.gameState == GameState.kDoing321)
				return;
			DoJumpLeft(false);
		}

		void OnSwipeRight()
		{
			// prevent swiping while paused
			if (Globals.g_mainLoop.gameState == GameState.kPaused || Globals.g_mainLoop.gameState == GameState.kDoing321)
				return;
			DoJumpRight(false);
		}

		/// <summary>
		/// Unlike left and right, up and down swipes are not gated on game state here; DoJumpUp and
		/// EndJumpEarly only check isEndSequence.
		/// </summary>
		void OnSwipeUp()
		{
			Gardadex_Utils.Log("---------      ---------      ---------      ---------      OnSwipeUp");
			DoJumpUp();
		}

		void OnSwipeDown()
		{
			EndJumpEarly();
		}

		/// <summary>
		/// Resets per-run state. The player faces 180 degrees at z plus 0.22, the pose
		/// TurnAroundAtStart tweens back from.
		/// </summary>
		void Start()
		{	
			Gardadex_Utils.Log("BECKY - Start");
			gameOverQueued = false;
			checkingForBump = true;
			leftRightLocked = false;
			isJumping = false;
			jumpQueued = false;
			nextFlashScore = Globals.g_mainLoop.scoreFlashAmount;
			score = 0f;
			panicLevel = 0f;
			channels = Singleton<AiNoCorridorManager>.Instance.channels;
			startY = transform.position.y;
			ResetCurrentSpeed();
			animator.SetFloat("Speed", 0f, 1f, Time.deltaTime);

			lastJumpUpTime = 0f;

			queuedJumpType = JumpType.kNone;

			// reset shield
			woodenShield.GetComponent<ShieldOnPlayer>().StartGame();

			normalCollider.SetActive(true);
			colliderWithShield.SetActive(false);

			gameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			Vector3 startPos = startLocalPosition;
			startPos.z += 0.22f;
			transform.localPosition = startPos;
		}

		/// <summary>
		/// Both 1.4 s tweens run at once, moving x and y to 0 and z to the start z while rotating
		/// to 0.
		/// </summary>
		public void TurnAroundAtStart()
		{
			HOTween.To(transform, 1.4f, new TweenParms()
               .Prop("localPosition", new Vector3(0f, 0f, startLocalPosition.z))
               .Ease(EaseType.EaseInOutSine));
			HOTween.To(transform, 1.4f, new TweenParms()
               .Prop("rotation", new Vector3(0f, 0f, 0f))
               .Ease(EaseType.EaseInOutSine));
		}

		public void StartGame()
		{
			animator.SetTrigger("StartGame");
			// The measured speed starts from here, not from the origin or the pre-turn spot.
			lastPos = transform.position;
		}

		/// <summary>
		/// Wall handling by distance to the segment end. A trigger area is 0.18, or 0.6 with the
		/// shield, outside a 0.03 tolerance. In that area, lane 0 is pushed right and lane 2 pushed
		/// left with the crash animation. The middle lane reacts only when airborne, crashing and
		/// ending the jump early. If the player is already inside 0.03 when first checked, nothing
		/// happens and checking pauses until the distance exceeds the trigger area.
		/// </summary>
		void UpdateDontGoThroughWalls()
		{
			float distanceFromEnd = Singleton<AiNoCorridorManager>.Instance.segmentController.GetDistanceFromEnd(gameObject.transform.position.x);
			float areaToTriggerBump = 0.18f;
			float areaTolerance = 0.03f;

			// if has shield then trigger the bump really early so dont have to anim backwards
			if (woodenShield.GetComponent<ShieldOnPlayer>().active)
			{
				areaToTriggerBump = 0.6f;
			}

			// if checking for bump
			if (checkingForBump)
			{
				// if hittin the wall
				if (distanceFromEnd < areaTolerance)
				{
					// Too close to react; disarm without a bump until the next approach.
					checkingForBump = false;
				}
				// if about to hit a door
				else if (distanceFromEnd < areaToTriggerBump)
				{
					// if at last lane then move out of the way
					bool hitDoorEffect = false;
					// if jumping to right
					if (channels.currentchannel == 0)
					{
						hitDoorEffect = true;
						DoJumpRight(true);
					}
					// if jumping to left
					else if (channels.currentchannel == 2)
					{
						hitDoorEffect = true;
						DoJumpLeft(true);
					}
					// if jumping into air then play crash anim
					else if (currentPos.y >= 0.354f)
					{
						animator.SetTrigger("TriggerCrash");
						hitDoorEffect = true;
						finishingJumpEarly = true;
					}
					if (hitDoorEffect)
					{
						Globals.g_sfxController.HandleHitDoorWall();
						AddToPanicLevel(0.2f);
						// Wall shake uses GetRatio of currentSpeed against 2 and 3.5, scaled by 1.
						float shakeAmount = Gardadex_Utils.GetRatio(currentSpeed, 2f, 3.5f);
						Globals.g_mainLoop.mainCam.GetComponent<BoomShake>().StartShakeWithSizeMultiplier(shakeAmount * 1f);
						accelerationTime -= accDecreaseWhenHitWall;
						// The lock is set after the forced lane change because DoJumpLeft and
						// DoJumpRight return early while locked.
						leftRightLocked = true;
						checkingForBump = false;
					}
				}
			}
			// if not just wait until he passes the door
			else
			{
				// if locked by door look out for end of door
				if (leftRightLocked && distanceFromEnd < 0f)
				{
					leftRightLocked = false;
				}
				if (distanceFromEnd > areaToTriggerBump)
				{
					checkingForBump = true;
				}
			}
		}

		/// <summary>
		/// The nested ifs gate only the gameplay block; CheckSpeed below runs every frame and
		/// applies its own pause check.
		/// </summary>
		void Update()
		{
			if (!isEndSequence) 
			if (Globals.g_mainLoop.gameState != GameState.kPaused && Globals.g_mainLoop.gameState != GameState.kDoing321)
			{
				// currentPos comes from the previous frame's CheckSpeed, so a queued game over
				// fires on the first frame the player is within 0.05 of the ground.
				if (gameOverQueued && currentPos.y <= 0.05f)
				{
					GameOverNow();
					gameOverQueued = false;
				}

				UpdateJumping ();

				UpdateDontGoThroughWalls();

				// Panic
				if (panicLevel > 0f)
				{
					// Linear decay. With panicCooldownSpeed 0.5, full panic drains in 2 s. The
					// clamp below caps values AddToPanicLevel pushed past 1.
					panicLevel -= Time.deltaTime * panicCooldownSpeed;
					if (panicLevel < 0f)
					{
						panicLevel = 0f;
					}
				}
				if (panicLevel > 1f)
				{
					panicLevel = 1f;
				}
				// The bar runs from 1.0 when calm down to 0.2 at full panic; GameOverNow sets it
				// to 0.
				SELTADEX.UIController.SetMiniGameValueBar(1f - (panicLevel * 0.8f));
				Globals.g_sfxController.UpdatePanicSound(panicLevel);

				// Update score
				float scoreMult = 1f;
				if (woodenShield.GetComponent<ShieldOnPlayer>().active)
				{
					scoreMult = 2f;
				}


				// Points per second equal kTimeScoreMultiplier times 0.1, doubled with the shield.
				// A multiplier of 10 gives 1 per second, or 2 with the shield.
				Globals.g_mainLoop.AddScore(Time.deltaTime * (kTimeScoreMultiplier * scoreMult) * 0.1f);
				// Reads the global total, so collectible and shield bonuses count toward flashes.
				score = Globals.g_mainLoop.score;

				if ((int)score != lastScoreShown)
				{
					SELTADEX.UIController.SetMiniGameScore(SELTADEX.EnumMiniGames.eBeckysBlitz, (int)score);
				}

				// Only one threshold step per frame, so a jump past several thresholds flashes on
				// successive frames until caught up.
				if (score >= nextFlashScore)
				{
					nextFlashScore += Globals.g_mainLoop.scoreFlashAmount;
					SELTADEX.UIController.FlashMiniGameScore();
				}
				lastScoreShown = (int)score;

				CheckInput ();

				MoveForward();
				UpdateQueuedJumps ();
				
				if(isInvincible){
					AnimateInvincibility();
				}
			}
			// Runs even during the end sequence, so measured speed and the animator's Speed keep
			// updating.
			CheckSpeed();
		}

		/// <summary>
		/// Marker scale is the curve at elapsed/duration, clamped to 0..1 and times 0.1. The spin
		/// is 3 degrees per frame, so it depends on frame rate. It hides and resets after
		/// invincibilityDuration.
		/// </summary>
		void AnimateInvincibility(){
			invincibilityMarker.SetActive(true);
			float scale = Mathf.Clamp (invincibilityAlpha.Evaluate (invincibleTime/ invincibilityDuration),0f,1f)*0.1f;
			invincibilityMarker.transform.localScale = new Vector3 (scale,scale,scale);

			invincibilityMarker.transform.Rotate(new Vector3(0f,3f,0f));

			invincibleTime += Time.deltaTime;
			if (invincibleTime > invincibilityDuration) {
				isInvincible = false;
				invincibleTime = 0f;
				invincibilityMarker.SetActive(false);
			}
		}

		/// <summary>
		/// Retries once the animator leaves its transition. DoJumpUp still applies the minimum gap,
		/// so the queued jump can be dropped because the flag is cleared either way.
		/// </summary>
		void UpdateQueuedJumps()
		{
			if (jumpQueued && !animator.IsInTransition(0))
			{
				DoJumpUp ();

				jumpQueued = false;
			}
		}

		/// <summary>
		/// Runs after the Animator's default update, so CheckJumpState sees this frame's state.
		/// </summary>
		void LateUpdate()
		{
			if (isCharacterJumping)
				CheckJumpState ();
		}


		/// <summary>
		/// TriggerLoseSoon is started by name, so renaming that coroutine breaks this call.
		/// </summary>
		void GameOverNow()
		{
			Globals.g_sfxController.StopPanic();
			SELTADEX.UIController.SetMiniGameValueBar(0f);
			ResetCurrentSpeed ();
			isEndSequence = true;
			StartCoroutine("TriggerLoseSoon");
		}

		/// <summary>
		/// At 1 or more, an airborne player only queues game over so the lose sequence starts on
		/// the ground; otherwise it ends now.
		/// </summary>
		void AddToPanicLevel(float howMuch)
		{
			panicLevel += howMuch;
			if (panicLevel >= 1f)
			{
				if (currentPos.y > 0.05f)
				{
					gameOverQueued = true;
					return;
				}

				GameOverNow();
			}
		}

        /// <summary>
        /// Door colliders must carry an AbstractDoorTrigger. Other colliders need an
        /// ObstacleCollider, and their parent needs an AbstractObstacle, whose obstacleType picks
        /// the branch below.
        /// </summary>
        public void OnTriggerEnterCall(Collider other)
        {
			// if is a door ignore stuff below
			if (other.CompareTag("AiNoCorridorDoors")){
				Debug.Log("AbstractDoorTrigger="+other.GetComponent<AbstractDoorTrigger>());
				other.GetComponent<AbstractDoorTrigger>().DoTrigger();
				return;
			}

			other.GetComponent<ObstacleCollider>().DoTrigger();
			
			// go backwards up 3 levels
			AbstractObstacle.ObstacleType hitObstacleType = other.transform.parent.gameObject.GetComponent<AbstractObstacle>().obstacleType;
            // Sweater gives the shield. Collectible adds a floaty score and scoreForCollectable.
            // Anything else is a hit: without the shield it shakes by speed and raises panic, and
            // with it it awards scoreForCollectable. PlayCollidedWithObstacle then does nothing
            // while shielded.
            if (hitObstacleType == AbstractObstacle.ObstacleType.kWoodenSweater)
            {
                Globals.g_sfxController.HandlePlayerGotPowerup(hitObstacleType);
				GotPowerup(other.gameObject);
            }
            else
            if (hitObstacleType == AbstractObstacle.ObstacleType.kCollectible)
            {
                Globals.g_sfxController.HandlePlayerGotCollectible(hitObstacleType);

                GotCollectible(other.gameObject);

                Globals.g_mainLoop.AddScore(Globals.scoreForCollectable);
            }
            else
            {
                Globals.g_sfxController.HandlePlayerHitObject(other.gameObject);

				// if has shield dont triger bump numbers
				if (!woodenShield.GetComponent<ShieldOnPlayer>().active)
				{
					float shakeAmount = other.transform.parent.gameObject.GetComponent<AbstractObstacle>().shakeAmount;
					if (shakeAmount > 0f)
					{
						float speedMultiplier = Gardadex_Utils.GetRatio(currentSpeed,2f,3.5f);
						Globals.g_mainLoop.mainCam.GetComponent<BoomShake>().StartShakeWithSizeMultiplier(speedMultiplier * shakeAmount);
					}
					AddToPanicLevel(other.transform.parent.gameObject.GetComponent<AbstractObstacle>().panicIncrease);
				}
				else
				{
					// if has shield
					Globals.g_mainLoop.AddScore(Globals.scoreForCollectable);
				}
				
                PlayCollidedWithObstacle(other.gameObject);
            }
        }

        void PlayLoseAnimation()
        {
            animator.SetTrigger("TriggrLose");
        }

		/// <summary>
		/// Timeline: 0.35 s wait, 0.8 s turn to face 180, the lose trigger, then GAME_OVER_LOSE 2 s
		/// later. WaitForSeconds uses scaled time.
		/// </summary>
		private IEnumerator TriggerLoseSoon()
        {
            yield return new WaitForSeconds(0.35f);
			HOTween.To(transform, 0.8f, new TweenParms()
               .Prop("rotation", new Vector3(0f, 180f, 0f))
               .Ease(EaseType.EaseInOutSine));
			animator.SetTrigger("TriggrLose");
            yield return new WaitForSeconds(2f);

            Messenger.Broadcast(AiNoCorridorEvents.GAME_OVER_LOSE);
        }

		/// <summary>
		/// Exactly one of the two colliders is active at a time.
		/// </summary>
		public void SetUsingShield(bool usingShield)
		{
			if (!usingShield)
			{
				normalCollider.SetActive(true);
				colliderWithShield.SetActive(false);
			}
			else
			{
				normalCollider.SetActive(false);
				colliderWithShield.SetActive(true);
			}
		}

		/// <summary>
		/// Win path: stops speed and gameplay and triggers the win animation, but broadcasts
		/// nothing here.
		/// </summary>
		public void DoEndSequence()
		{
			ResetCurrentSpeed();
			isEndSequence = true;
			animator.SetTrigger("TriggerWin");
		}

		public void GotCollectible(GameObject whichObstacle)
		{
            // Drift of -currentSpeed on X matches the player's own motion along -X.
            Globals.g_mainLoop.AddFloatyScore(0, gameObject.transform.position, new Vector3(-currentSpeed,0,0));
		}

		public void GotPowerup(GameObject whichObstacle)
		{
            // show shield
            woodenShield.GetComponent<ShieldOnPlayer>().Show();
		}

		/// <summary>
		/// Both branches slow the player; the crash animation is only triggered when not in the
		/// Jump state.
		/// </summary>
		public void PlayCollidedWithObstacle(GameObject whichObstacle)
		{
			if (!woodenShield.GetComponent<ShieldOnPlayer>().active && !isEndSequence)
			{
				if (animator.GetCurrentAnimatorStateInfo(0).nameHash == animJump)
				{
					SlowDownAfterHitObstacle(whichObstacle);
				}else{

					SlowDownAfterHitObstacle(whichObstacle);
					animator.SetTrigger("TriggerCrash");
				}
			}
		}

		private void SlowDownAfterHitObstacle(GameObject whichObstacle)
		{
			// Loss scales with the obstacle's holdUpWeight/10. With modifier 0.5 and weight 4, 0.2
			// is taken, so 0.9 becomes 0.7. The clamp at 0 restarts from the curve's start.
			float accelerationLoss = accelerationModifierWhenHitObstacle*(whichObstacle.transform.parent.gameObject.GetComponent<AbstractObstacle>().holdUpWeight/10f);

			accelerationTime -= accelerationLoss;
			if (accelerationTime < 0f)
				accelerationTime = 0f;
		}

		void ResetCurrentSpeed()
		{
			currentSpeed = 0f;
			accelerationTime = 0f;
		}

		/// <summary>
		/// accelerationTime counts smoothed seconds up to 1. Speed is curve(t) times
		/// maxVelocityPerSecond, so a curve value of 0.6 with max 4 moves 2.4 units per second
		/// along local left.
		/// </summary>
		private void MoveForward()
		{
			if (Globals.g_mainLoop.gameState == GameState.kDoing321) {
				return;
			}

			accelerationTime += Time.smoothDeltaTime;
			if (accelerationTime > 1f)
				accelerationTime = 1f;
			
			float actualSpeed = accelerationCurve.Evaluate(accelerationTime)*maxVelocityPerSecond;

			transform.Translate (Vector3.left * (Time.smoothDeltaTime * actualSpeed));
		}

		/// <summary>
		/// currentSpeed is true displacement per frame, so it includes jump height and lane tweens,
		/// not just forward motion.
		/// </summary>
		private void CheckSpeed()
		{
			// Speed
			if (Globals.g_mainLoop.gameState != GameState.kPaused && Globals.g_mainLoop.gameState != GameState.kDoing321)
			{
				currentPos = transform.position;
				float distanceTravelled = Vector3.Distance(lastPos, currentPos);
				currentSpeed = distanceTravelled / Time.deltaTime;
				
				if (Time.deltaTime > 0f)
				{
					animator.SetFloat("Speed", currentSpeed, 1f, Time.deltaTime);
				}

				// Updated only while unpaused; MoveForward does not run during a pause either, so
				// the first frame after it measures no false jump.
				lastPos = currentPos;
			}
		}

		/// <summary>
		/// Y is set from time, not physics: startY plus curve(elapsed/duration) times maxHeight. An
		/// up jump 0.45 s in evaluates curve(0.5). At the duration the player snaps to startY.
		/// </summary>
		private void UpdateJumping(){
			if (isJumping) {

					float jumpTime;

					AnimationCurve curve;
					if(isJumpingToSide)
					{
						curve = sideJumpCurve;
						jumpTime = 0.5f; 
					}else{
						curve = jumpCurve;
						jumpTime = 0.9f; 
					}

					Vector3 jumpPos = transform.position;
					timeSinceJumpStarted += Time.deltaTime;
					if(finishingJumpEarly)
						timeSinceJumpStarted+=Time.deltaTime;
					if(timeSinceJumpStarted >= jumpTime){
						jumpPos.y = startY;
						isJumping = false;
					}else{
						jumpPos.y = startY + curve.Evaluate(timeSinceJumpStarted/jumpTime) * maxHeight;
					}

					transform.position = jumpPos;
			}
		}
		
		/// <summary>
		/// Landing means the animator is in IdleWalkRun and not in transition; this also restores
		/// animator.speed to 1.
		/// </summary>
		private void CheckJumpState(){
			// Jump/jumpside
			bool shouldBeOver = true;
			if(animator.GetCurrentAnimatorStateInfo(0).nameHash == animIdleWalkRun)
			{
				if (!(animator.IsInTransition (0))) {
					animator.speed = 1f;
					shouldBeOver = true;
				} else {
					shouldBeOver = false;
				}
			}else{
				shouldBeOver = false;
			}
			
			if(shouldBeOver)
			{
				Debug.Log("character finished jump");
				isCharacterJumping = false;
				isSidewaysJumping = false;
				Messenger.Broadcast(AiNoCorridorEvents.PLAYER_LAND);
			}
		}
		
		/// <summary>
		/// Only one key per frame is used, in the order left, right, up, down.
		/// </summary>
		private void CheckInput()
		{
			// Left jump
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				DoJumpLeft(false);
			}
			// Right jump
			else if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				DoJumpRight(false);
			}
			// Up jump
			else if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				DoJumpUp();
			}
			// end jump early
			else if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				EndJumpEarly();
			}
		}
		
		/// <summary>
		/// Lanes are 0 to 2. The index changes before the tween, so wall checks see the target lane
		/// at once. Only Z tweens, over laneTransitionSpeed seconds. isCrash swaps in the crash
		/// animation for wall-forced moves.
		/// </summary>
		private void DoJumpLeft(bool isCrash)
		{
			if (leftRightLocked) {
				return;
			}

			// no more player input at last 
			if (isEndSequence)
				return;
			
			queuedJumpType = JumpType.kNone;

			if(channels.currentchannel == 0)
				return;

			Gardadex_Utils.Log("---------      ---------      DoJumpLeft ");
            channels.currentchannel -= 1;
            isCharacterJumping = true;
            isSidewaysJumping = true;
            Globals.g_sfxController.HandlePlayerJumpLeftOrRight();

            HOTween.To(transform, laneTransitionSpeed, new TweenParms()
                .Prop("position", new PlugVector3Z(channels.channels[channels.currentchannel].position.z))
				.Ease(laneSwapLeftCurve)
                .OnComplete(OnSidewaysJumpComplete));
			if(isCrash){
				animator.SetTrigger("TriggerCrash");
			}else{
				animator.SetTrigger("TriggerJumpLeft"); 
			}

            Messenger.Broadcast(AiNoCorridorEvents.PLAYER_JUMP_SIDEWAYS);

			// A side hop only starts the height curve when not already airborne, so an up jump
			// keeps its taller curve.
			if (!isJumping) {
				isJumpingToSide = true;
				timeSinceJumpStarted = 0f;
				isJumping = true;
				finishingJumpEarly = false;
			}

		}

		/// <summary>
		/// Mirror of DoJumpLeft; lane 2 is the rightmost and blocks further right moves.
		/// </summary>
		private void DoJumpRight(bool isCrash)
		{	
			if (leftRightLocked) {
				return;
			}

			// no more player input at last 
			if (isEndSequence)
				return;

			queuedJumpType = JumpType.kNone;

			if(channels.currentchannel == 2)
				return;

			Gardadex_Utils.Log("---------      ---------      DoJumpRight ");
            Globals.g_sfxController.HandlePlayerJumpLeftOrRight();
            channels.currentchannel += 1;
            isCharacterJumping = true;
            isSidewaysJumping = true;

            HOTween.To(transform, laneTransitionSpeed, new TweenParms()
                .Prop("position", new PlugVector3Z(channels.channels[channels.currentchannel].position.z))
				.Ease(laneSwapRightCurve)
                .OnComplete(OnSidewaysJumpComplete));
			if(isCrash){
				animator.SetTrigger("TriggerCrash");
			}else{
				animator.SetTrigger("TriggerJumpRight"); 
			}

            Messenger.Broadcast(AiNoCorridorEvents.PLAYER_JUMP_SIDEWAYS);

			if (!isJumping) {
				isJumpingToSide = true;
				timeSinceJumpStarted = 0f;
				isJumping = true;
				finishingJumpEarly = false;
			}

		}

		private void OnSidewaysJumpComplete()
		{
			Debug.Log("OnSidewaysJumpComplete");
			isSidewaysJumping = false;
		}

		/// <summary>
		/// During an animator transition the jump is queued. Otherwise it needs
		/// kMinTimeBetweenJumps of real time since the last up jump. A jump restarts the clock on
		/// the up curve even in the middle of a side hop.
		/// </summary>
		private void DoJumpUp()
		{
			// no more player input at last 
			if (isEndSequence)
				return;

			float diff = Time.realtimeSinceStartup - lastJumpUpTime;
			Gardadex_Utils.Log("Try to jump " + diff);
			bool canDo = false;
			
			if (animator.IsInTransition(0)) {
				canDo = true;
			}
			
			if (canDo) {
				jumpQueued = true;
			}else if(diff >= kMinTimeBetweenJumps){
				Gardadex_Utils.Log("---------      ---------      ---------      ---------      DoJumpUp");

				Globals.g_sfxController.HandlePlayerJump();
				
				lastJumpUpTime = Time.realtimeSinceStartup;

				Debug.Log("START JUMP");
				isSidewaysJumping = false;
				isCharacterJumping = true;
				
				animator.SetTrigger("TriggerJump");
				Messenger.Broadcast(AiNoCorridorEvents.PLAYER_JUMP_UP);
				
				isJumpingToSide = false;
				timeSinceJumpStarted = 0f;
				isJumping = true;
				finishingJumpEarly = false;
			}
		}

		/// <summary>
		/// Only affects a jump in progress; UpdateJumping then runs its clock at double speed.
		/// </summary>
		private void EndJumpEarly()
		{
			// no more player input at last 
			if (isEndSequence)
				return;
			
			
			if(isJumping)
			{
				Debug.Log("END JUMP");
				finishingJumpEarly = true;
			}
		}
	}
}
