/*
 * Represents one collectable placed in the scene. It shows or hides its waypoint, item mesh and
 * collider when its group is enabled or disabled over the messenger. It destroys itself if the
 * saved game state already marks its type collected, or once the collection sequence for its type
 * completes. CollectItem broadcasts the sequence start and starts the item's effect; when the
 * effect completes, this object broadcasts SCHOOL_COLLECTABLE_COLLECTED, and CollectableController
 * answers later with the sequence-complete event. Around capsule cutscenes it saves its pose,
 * snaps onto a capsule socket, plays an explosion, and restores itself after one second or when
 * the cutscene is skipped.
 */
using UnityEngine;

public class AbstractCollectable : MonoBehaviour {

    /// <summary>
    /// Matched against the type carried by the collected and sequence-complete events, and used to
    /// look up the saved flag; every instance sharing this type is destroyed together.
    /// </summary>
    [SerializeField] public eCollectableType collectableType;
    /// <summary>
    /// Group this collectable belongs to; enable and disable broadcasts act only on instances whose
    /// group matches.
    /// </summary>
    [SerializeField] public eCollectableItemType collectableItemType;
    
	[SerializeField] protected Transform navDest;       // all collectables have a waypoint created in the scene - this holds a reference to the waypoint
	/// <summary>
	/// Item mesh child. Its local position and rotation define the offset used when snapping onto a
	/// capsule, and its effect-complete event drives the collected broadcast.
	/// </summary>
	[SerializeField] private AbstractCollectableItem collectableItem;
	/// <summary>
	/// Receives a back-reference to this component in Start.
	/// </summary>
	[SerializeField] private CollectableCollider collectableCollider;
	
	/// <summary>
	/// Item active state captured at capsule animation start and put back when the explosion ends.
	/// </summary>
	private bool wasActiveBeforeExplosion;
	private Vector3 positionBeforeExplosion;
	private Quaternion rotationBeforeExplosion;
	/// <summary>
	/// Guards the restore so it runs once per capsule animation, whether the one-second timer or
	/// the skip event arrives first; reset at each animation start.
	/// </summary>
	private bool explosionEnded = false;
    /// <summary>
    /// Optional socket that overrides the transform sent with the capsule events.
    /// </summary>
    public Transform capsulePositioning;
    /// <summary>
    /// True snaps onto the capsule when its animation starts; false waits until the explosion
    /// starts.
    /// </summary>
    public bool enableOnCapsuleAnimStart = true;
	
	/// <summary>
	/// Listeners are added in Awake, so broadcasts sent from other objects' Start methods already
	/// reach this instance.
	/// </summary>
	void Awake () {		
		AddListeners();
    }
	
	void Start () {
        // Start hands the collider its back-reference, then destroys the object at once if its
        // type is already saved as collected.
        collectableCollider.SetCollectable(this);
		CheckCollectionState();
	}
	
	/// <summary>
	/// Removes every subscription added in Awake, so the messenger keeps no handler of a destroyed
	/// object.
	/// </summary>
	private void OnDestroy() {
		RemoveListeners();
	}
	
	private void OnEnable() {
	}
	
	private void AddListeners() {
		collectableItem.OnCollectedEffectComplete += HandleCollectedEffectComplete;
		
		Messenger<eCollectableType>.AddListener (Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleSequenceComplete);
		Messenger<eCollectableItemType>.AddListener (Events.SCHOOL_COLLECTABLE_ENABLE_TYPE, HandleEnableItemType);
		Messenger<eCollectableItemType>.AddListener (Events.SCHOOL_COLLECTABLE_DISABLE_TYPE, HandleDisableItemType);
		
		Messenger<Transform>.AddListener(Events.CAPSULE_EXPLOSION_START, HandleCapsuleExplosionStart);
		Messenger<Transform>.AddListener(Events.CAPSULE_ANIMATION_START, HandleCapsuleAnimationStart);
	}
	
	private void RemoveListeners() {
		collectableItem.OnCollectedEffectComplete -= HandleCollectedEffectComplete;
		
		Messenger<eCollectableType>.RemoveListener (Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleSequenceComplete);
		Messenger<eCollectableItemType>.RemoveListener (Events.SCHOOL_COLLECTABLE_ENABLE_TYPE, HandleEnableItemType);
		Messenger<eCollectableItemType>.RemoveListener (Events.SCHOOL_COLLECTABLE_DISABLE_TYPE, HandleDisableItemType);
		
		Messenger<Transform>.RemoveListener(Events.CAPSULE_EXPLOSION_START, HandleCapsuleExplosionStart);
		Messenger<Transform>.RemoveListener(Events.CAPSULE_ANIMATION_START, HandleCapsuleAnimationStart);
	}
	
	/// <summary>
	/// Saves the current pose for the later restore, then places this root so that the item child
	/// lands exactly on the socket. With the socket at world (5,0,0) with no rotation and the item
	/// at localPosition (0,1,0), the root goes to (5,-1,0) and the item sits at (5,0,0). Scale is
	/// taken as one throughout.
	/// </summary>
	private void PositionOnCapsule(Transform capsuleTransform) {
		positionBeforeExplosion = transform.position;
		rotationBeforeExplosion = transform.rotation;
        
        Transform targetSocket = capsulePositioning != null ? capsulePositioning : capsuleTransform;
		Matrix4x4 offsetReference        = Matrix4x4.TRS(targetSocket.position, targetSocket.rotation, Vector3.one);
		Matrix4x4 inverseMeshTransformMatrix = Matrix4x4.TRS(collectableItem.transform.localPosition, collectableItem.transform.localRotation, Vector3.one).inverse;
		// The socket pose times the inverse of the item's local pose gives the root pose whose
		// child offset reaches the socket.
		Matrix4x4 finalOffsetMatrix          = offsetReference * inverseMeshTransformMatrix;
		
		transform.position = finalOffsetMatrix.MultiplyPoint(Vector3.zero);
		// Columns 2 and 1 of the matrix are its forward and up axes, turned back into a rotation.
		transform.rotation = Quaternion.LookRotation(finalOffsetMatrix.GetColumn(2), finalOffsetMatrix.GetColumn(1));
		
		// The item is shown while on the capsule even if it was hidden; the saved state brings the
		// old value back afterwards.
		collectableItem.gameObject.SetActive(true);
		
		// A skipped cutscene ends the explosion early; the end handler removes this subscription
		// itself.
		Messenger.AddListener(Events.SKIP_CUTSCENE, HandleCapsuleExplosionEnd);
	}
	
	private void HandleCapsuleAnimationStart(Transform capsuleTransform)
	{
		explosionEnded = false;
		// Only objects with an Animator take part in the capsule sequence; others ignore both
		// capsule events.
		if (GetComponent<Animator>() != null)
		{
			wasActiveBeforeExplosion = collectableItem.gameObject.activeSelf;

            //attach to capsule
			if(enableOnCapsuleAnimStart)
				PositionOnCapsule(capsuleTransform);
		}
	}

	private void HandleCapsuleExplosionStart(Transform capsuleTransform)
	{
		// Does nothing once the explosion has already ended for this animation, for example after
		// a skip.
		if (explosionEnded == false && GetComponent<Animator>() != null)
		{
            //attach to capsule
            if (!enableOnCapsuleAnimStart)
				PositionOnCapsule(capsuleTransform);

            //animate explosion
            GetComponent<Animator>().Play("Explode", 0, 0f);
            // The restore is scheduled by method name, one second after the explosion clip starts.
            Invoke("HandleCapsuleExplosionEnd", 1f);
		}
	}
    
	private void HandleCapsuleExplosionEnd()
	{
		// Unsubscribes first. A skip after the timer, or the timer after a skip, then finds the
		// flag already set and changes nothing.
		Messenger.RemoveListener(Events.SKIP_CUTSCENE, HandleCapsuleExplosionEnd);
		
		if (explosionEnded == false)
		{
			explosionEnded = true;
		    if (GetComponent<Animator>() != null)
		    {
			    // Puts back the item's active state and the pose saved in PositionOnCapsule, then
			    // plays the "None" state from its start.
			    collectableItem.gameObject.SetActive(wasActiveBeforeExplosion);
				transform.position = positionBeforeExplosion;
				transform.rotation = rotationBeforeExplosion;
				GetComponent<Animator>().Play("None", 0, 0f);
		    }
		}
	}
	
	/// <summary>
	/// Shows the waypoint, item and collider for a matching group, then rechecks the saved state,
	/// so an instance that was already collected is destroyed rather than shown.
	/// </summary>
	private void HandleEnableItemType(eCollectableItemType itemType) {
		if (collectableItemType == itemType) {
			navDest.gameObject.SetActive(true);
			collectableItem.gameObject.SetActive(true);
			collectableCollider.gameObject.SetActive(true);
			CheckCollectionState();
		}
	}
	
	private void HandleDisableItemType(eCollectableItemType itemType) {
		if (collectableItemType == itemType) {
			navDest.gameObject.SetActive(false);
			collectableItem.gameObject.SetActive(false);
			collectableCollider.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reached after the controller's display sequence ends; every instance of the collected type
	/// is destroyed, not only the one that was touched.
	/// </summary>
	private void HandleSequenceComplete(eCollectableType item) {
		if (item == collectableType) {
			Debug.Log ("Destroy " + this.gameObject);
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// True only when the player transform is strictly less than 0.25 units from the waypoint;
	/// exactly 0.25 counts as out of range.
	/// </summary>
	public bool isUserInRange() {
		if (Vector3.Distance(Singleton<SchoolSceneManager>.Instance.tempPlayerTF.position, navDest.position) < 0.25f) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Broadcasts the sequence start, then starts the item's effect; the collected broadcast comes
	/// later, from HandleCollectedEffectComplete.
	/// </summary>
	public void CollectItem() {
		Debug.Log ("collect item:" + gameObject.name);
		Messenger.Broadcast (Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_START);
		collectableItem.CollectItem();
	}
	
	protected void HandleCollectedEffectComplete() {
		Debug.Log ("HandleCollectedEffectComplete " + gameObject.name);
		Messenger<eCollectableType>.Broadcast(Events.SCHOOL_COLLECTABLE_COLLECTED, collectableType);
	}
	
	/// <summary>
	/// when a player connects with a collectable, this informs the nav system to plot a path to the destination
	/// </summary>
	public Transform GetNavDest()
	{
		return navDest;
	}
    
	/// <summary>
	/// Should a collectable of this type already be collected, this instance is removed from the scene.
	/// </summary>
	private void CheckCollectionState() {
		// Each type reads its own saved flag. A type with no case, such as NONE, stays uncollected
		// and the object is kept.
		bool isCollected = false;
		switch (collectableType) {
			case eCollectableType.TULIP :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableTulip;
				break;
			case eCollectableType.INQUISITOR :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableInquisitor;
				break;
			case eCollectableType.MIRROR :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableMirror;
				break;
			case eCollectableType.QUEEN :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableQueen;
				break;
			case eCollectableType.ROPE :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableRope;
				break;
			case eCollectableType.WHOOPIE :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableWhoopie;
				break;
			
			case eCollectableType.PART1 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectablePart1;
				break;
			case eCollectableType.PART2 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectablePart2;
				break;
			case eCollectableType.PART3 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectablePart3;
				break;
			case eCollectableType.PART4 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectablePart4;
				break;
			case eCollectableType.PART5 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectablePart5;
				break;
			case eCollectableType.PART6 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectablePart6;
				break;
				
			case eCollectableType.HOMEWORK1 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableHomework1;
				break;
			case eCollectableType.HOMEWORK2 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableHomework2;
				break;
			case eCollectableType.HOMEWORK3 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableHomework3;
				break;
			case eCollectableType.HOMEWORK4 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableHomework4;
				break;
			case eCollectableType.HOMEWORK5 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableHomework5;
				break;
			case eCollectableType.HOMEWORK6 :
				isCollected = Singleton<GameStateManager>.Instance.gameState.collectableHomework6;
				break;
		}
		
		if (isCollected) {
			Debug.LogWarning ("item already collected=" + collectableType);
			Destroy(this.gameObject);
		}
	}

}
