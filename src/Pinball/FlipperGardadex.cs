/*
 * Drives a flipper by pushing its Rigidbody rather than tweening it. A press of the flipper's key,
 * or a matching arrow-key input event, calls FlipperUp, which applies an impulse and starts a step
 * countdown. FixedUpdate then adds further impulses for numFramesToApplyForce physics steps, then
 * a steady holding force while the flipper is held, and a steady downward force once it is
 * released. Every force is scaled by overallMultiplier and by the shared globalFlipperWelly on
 * Globals.g_mainLoop.
 */
using UnityEngine;

namespace Pinball
{
	public class FlipperGardadex : MonoBehaviour {	
		
		[SerializeField] private KeyCode useKey;
		[SerializeField] private Vector3 rotationAmount = new Vector3(0, 0, 0);
		
		/// <summary>
		/// Number of FixedUpdate steps after the press that each add another impulse. For example,
		/// 3 gives four impulses, counting the one in FlipperUp.
		/// </summary>
		public int numFramesToApplyForce;
		public float overallMultiplier;
		public Vector3 forceVec;
		public Vector3 downGravVec;
		public Vector3 upHeldVec;
		public bool leftFlipper;
		/// <summary>
		/// Set by FlipperUp and cleared by FlipperDown. It selects which force FixedUpdate applies.
		/// </summary>
		public bool flipperBeingHeld;
		/// <summary>
		/// Countdown of extra impulse steps. FixedUpdate reduces it by one per step while the
		/// flipper is held.
		/// </summary>
		int framesToApplyForce;
		
		Quaternion originalLocalRot;
		
		public FlipperGardadex()
		{
			
		}
		
		void Awake()
		{
			AddListeners();
		}
		
		void Start ()
		{
			flipperBeingHeld = false;
			originalLocalRot = transform.localRotation;
			framesToApplyForce = 0;
		}
		
		void OnDestroy()
		{
			RemoveListeners();
		}
		
		void AddListeners()
		{
			Messenger.AddListener(PinballEvents.INPUT_LEFT_DOWN, new Callback(OnLeftDown));
			Messenger.AddListener(PinballEvents.INPUT_RIGHT_DOWN, new Callback(OnRightDown));
			Messenger.AddListener(PinballEvents.INPUT_LEFT_UP, new Callback(OnLeftUp));
			Messenger.AddListener(PinballEvents.INPUT_RIGHT_UP, new Callback(OnRightUp));
			
		}
		
		void RemoveListeners()
		{
			Messenger.RemoveListener(PinballEvents.INPUT_LEFT_DOWN, new Callback(OnLeftDown));
			Messenger.RemoveListener(PinballEvents.INPUT_RIGHT_DOWN, new Callback(OnRightDown));
			Messenger.RemoveListener(PinballEvents.INPUT_LEFT_UP, new Callback(OnLeftUp));
			Messenger.RemoveListener(PinballEvents.INPUT_RIGHT_UP, new Callback(OnRightUp));
		} 
		
		void OnLeftDown()
		{
			// The GetKeyDown check skips the frame in which Update already raised the flipper and
			// rebroadcast the event, so the impulse is not applied twice.
			if (useKey == KeyCode.LeftArrow && !Input.GetKeyDown(useKey))
			{
				FlipperUp();
			}
		}
		
		void OnRightDown()
		{
			if (useKey == KeyCode.RightArrow && !Input.GetKeyDown(useKey))
			{
				FlipperUp();
			}
		}
		
		void OnLeftUp()
		{
			// Same guard for release, so the downward impulse from Update is not doubled by its
			// own rebroadcast.
			if (useKey == KeyCode.LeftArrow && !Input.GetKeyUp(useKey))
			{
				FlipperDown();
			} 
		}
		
		void OnRightUp()
		{
			if (useKey == KeyCode.RightArrow && !Input.GetKeyUp(useKey))
			{
				FlipperDown();
			} 
		}
		
		void FixedUpdate ()
		{
			if (!flipperBeingHeld)
			{	
				// While released, a continuous downward force on every physics step keeps the
				// flipper pressed against its rest position.
				rigidbody.AddForce(downGravVec*overallMultiplier*Globals.g_mainLoop.globalFlipperWelly, ForceMode.Force);
			}
			else
			{
			
				// While held, the flipper gets impulses until the countdown reaches zero, then
				// switches to the continuous upHeldVec force.
				if (framesToApplyForce > 0)
				{
					--framesToApplyForce;
					
					rigidbody.AddForce(forceVec*overallMultiplier*Globals.g_mainLoop.globalFlipperWelly, ForceMode.Impulse);
				}
				else
				{
					rigidbody.AddForce(upHeldVec*overallMultiplier*Globals.g_mainLoop.globalFlipperWelly, ForceMode.Force);
				}		
			}		
		}
		
		void Update ()
		{
			
			if (Input.GetKeyDown (useKey))
			{
				FlipperUp();
				// Rebroadcasts the key press as an input event so other listeners react; this
				// object's own handlers skip the press and release of its own key.
				if (leftFlipper)
				{	
					Messenger.Broadcast(PinballEvents.INPUT_LEFT_DOWN);
				}
				else
				{
					Messenger.Broadcast(PinballEvents.INPUT_RIGHT_DOWN);
				}
			}
			
			if (Input.GetKeyUp (useKey))
			{
				FlipperDown();
				if (leftFlipper)
				{
					Messenger.Broadcast(PinballEvents.INPUT_LEFT_UP);
				}
				else
				{
					Messenger.Broadcast(PinballEvents.INPUT_RIGHT_UP);
				}
			}		
		}

		void FlipperUp()
		{
			// While the player is rocket propelled, a press does nothing: no impulse, no held flag
			// and no broadcast. A release still runs FlipperDown.
			if (Globals.g_mainLoop.player.isRocketPropelled)
				return;
			flipperBeingHeld = true;
			Messenger.Broadcast(PinballEvents.FLIPPER_ACTIVATED);
			rigidbody.AddForce(forceVec*overallMultiplier*Globals.g_mainLoop.globalFlipperWelly, ForceMode.Impulse);
			// The countdown restarts on every press, even one that arrives mid-countdown.
			framesToApplyForce = numFramesToApplyForce;
		}
		
		void FlipperDown()
		{
			// The release gives one downward impulse. FixedUpdate then keeps applying the same
			// vector as a continuous force.
			rigidbody.AddForce(downGravVec*overallMultiplier*Globals.g_mainLoop.globalFlipperWelly, ForceMode.Impulse);
			flipperBeingHeld = false;
		}
	}

} // namespace
