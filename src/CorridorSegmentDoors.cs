using UnityEngine;

public class CorridorSegmentDoors : AbstractSegment {

	[SerializeField] private Transform doorLeft;
	[SerializeField] private Transform doorRight;
	[SerializeField] protected OpenDoorTrigger openDoorTrigger;
	[SerializeField] protected NewAreaEnteredTrigger newAreaTrigger;
	[SerializeField] float rotationAmount = 90f;

	private Quaternion doorLeftOriginalRotation;
	private Quaternion doorRightOriginalRotation;

	/// <summary>
	/// Rotations are stored once so a pooled segment can be returned to closed doors on despawn.
	/// </summary>
	void Awake () {
		doorLeftOriginalRotation = doorLeft.localRotation;
		doorRightOriginalRotation = doorRight.localRotation;
	}

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void NewAreaHandler( ) {
		Messenger.Broadcast(Events.AINOCORRIDOR_NEW_AREA_TRIGGER);
	}

	void OpenDoorsHandler( ) {		 
		AiNoCorridor.Globals.g_sfxController.HandleOpenDoor();
		// Unsubscribes at once so the doors open, and the next section is built, only once per
		// spawn.
		openDoorTrigger.OnOpenDoors -= OpenDoorsHandler;

		// SegmentController reacts to this by adding the next section or the end segment.
		Messenger.Broadcast(Events.AINOCORRIDOR_CORRIDOR_DOOR_OPEN);		

		// Tweens the doors over one second by rotationAmount degrees about the Y axis, the right door
		// the other way round, so the pair swing open to the same side.
		Holoville.HOTween.HOTween.To(doorLeft.transform, 1.0f, new Holoville.HOTween.TweenParms().Prop( "localRotation", doorLeft.transform.localRotation.eulerAngles + new Vector3(0, -rotationAmount, 0)));
		Holoville.HOTween.HOTween.To(doorRight.transform, 1.0f, new Holoville.HOTween.TweenParms().Prop( "localRotation", doorRight.transform.localRotation.eulerAngles + new Vector3(0, rotationAmount, 0)));
	}

	/// <summary>
	/// Pool callback; subscriptions are made per spawn because pooled objects are reused.
	/// </summary>
	void OnSpawned(){
		openDoorTrigger.OnOpenDoors += OpenDoorsHandler;
		newAreaTrigger.OnNewAreaEntered += NewAreaHandler;
	}

	void OnDespawned() {
		openDoorTrigger.OnOpenDoors -= OpenDoorsHandler;
		newAreaTrigger.OnNewAreaEntered -= NewAreaHandler;
		
		// Closes the doors again so the next spawn from the pool starts shut.
		doorLeft.localRotation =  doorLeftOriginalRotation;
		doorRight.localRotation = doorRightOriginalRotation;
	}
}
