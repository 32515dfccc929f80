/*
 * Moves a flipper between its starting local rotation and that rotation plus a fixed Euler offset,
 * using short HOTween tweens. Update polls the flipper's own key. The four Messenger input events
 * also drive it when that key is an arrow key. Listeners are added in Awake and removed in
 * OnDestroy. Start records the rest rotation that both tweens aim at. FlipperUp also broadcasts
 * FLIPPER_ACTIVATED to other listeners.
 */
using UnityEngine;
using Holoville.HOTween;

public class Flipper : MonoBehaviour {

	[SerializeField] private KeyCode useKey;
	/// <summary>
	/// Euler degrees added to the rest rotation when the flipper is raised. For example, rest
	/// (0,0,0) with an amount of (0,0,45) raises it to z = 45. The zero default gives no visible
	/// swing.
	/// </summary>
	[SerializeField] private Vector3 rotationAmount = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Rest rotation captured in Start. Both tweens aim at values derived from it, so it must be
	/// set before any input arrives.
	/// </summary>
	private Quaternion originalLocalRot;
	
	public Flipper()
	{

	}
	
	private void Awake()
	{
		AddListeners();
	}
	
	private void OnDestroy()
	{
		RemoveListeners();
	}
	
	private void AddListeners()
	{
		Messenger.AddListener(PinballEvents.INPUT_LEFT_DOWN, new Callback(OnLeftDown));
		Messenger.AddListener(PinballEvents.INPUT_RIGHT_DOWN, new Callback(OnRightDown));
		Messenger.AddListener(PinballEvents.INPUT_LEFT_UP, new Callback(OnLeftUp));
		Messenger.AddListener(PinballEvents.INPUT_RIGHT_UP, new Callback(OnRightUp));

	}
	
	private void RemoveListeners()
	{
		// Fresh Callback instances still remove the handlers added in AddListeners, because
		// delegates compare equal by target and method.
		Messenger.RemoveListener(PinballEvents.INPUT_LEFT_DOWN, new Callback(OnLeftDown));
		Messenger.RemoveListener(PinballEvents.INPUT_RIGHT_DOWN, new Callback(OnRightDown));
		Messenger.RemoveListener(PinballEvents.INPUT_LEFT_UP, new Callback(OnLeftUp));
		Messenger.RemoveListener(PinballEvents.INPUT_RIGHT_UP, new Callback(OnRightUp));
	} 
	
	private void OnLeftDown()
	{
		// Only LeftArrow and RightArrow flippers answer the shared tap events; any other key works
		// only through Update, which also handles the press and release of this flipper's own key.
		if (useKey == KeyCode.LeftArrow && !Input.GetKeyDown(useKey))
		{
			FlipperUp();
		}
	}
	
	private void OnRightDown()
	{
		// The GetKeyDown test skips the frame in which Update has already raised the flipper from
		// the same key, so one press does not start two tweens.
		if (useKey == KeyCode.RightArrow && !Input.GetKeyDown(useKey))
		{
			FlipperUp();
		}
	}
	
	private void OnLeftUp()
	{
		// Mirrors the press check: a release that Update already handled this frame is not applied
		// twice.
		if (useKey == KeyCode.LeftArrow && !Input.GetKeyUp(useKey))
		{
			FlipperDown();
		} 
	}
	
	private void OnRightUp()
	{
		if (useKey == KeyCode.RightArrow && !Input.GetKeyUp(useKey))
		{
			FlipperDown();
		} 
	}
	void Start ()
	{
		originalLocalRot = transform.localRotation;
	}
	
	void Update ()
	{
		if (Input.GetKeyDown (useKey))
		{	
			FlipperUp();
		}
		
		if (Input.GetKeyUp (useKey))
		{
			FlipperDown();
		}
	}
	
	void FlipperUp()
	{
		Messenger.Broadcast(PinballEvents.FLIPPER_ACTIVATED);
		// The raised target is computed as Euler angles (rest plus rotationAmount) and reached in
		// 0.08 seconds.
		HOTween.To (transform, 0.08f, new TweenParms().Prop ("localRotation", originalLocalRot.eulerAngles + rotationAmount));
	}
	
	void FlipperDown()
	{
		// Lowering returns to the stored rest rotation itself, so repeated flips do not drift.
		HOTween.To (transform, 0.08f, new TweenParms().Prop ("localRotation", originalLocalRot));
	}
}
