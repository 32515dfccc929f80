using UnityEngine;

/// <summary>
/// Owns every SchoolCamera among its children and keeps at most one of them active. Trigger zones
/// request switches through the messenger.
/// </summary>
public class CameraController : MonoBehaviour {
	
	private SchoolCamera activeCam;
	
	private SchoolCamera lastCam;
	
	private SchoolCamera[] allSchoolCameras;
	
	private float lastTriggeredTime;
	
	private CameraTriggerItem blockedTrigger;
	/// <summary>
	/// Seconds after a switch during which re-entering a trigger for the previous camera counts as
	/// a conflict.
	/// </summary>
	private float triggerTimeThreshold = 0.5f;
	
	private bool isPlayingCutscene = false;
	
	void Awake()
	{
		// Cameras are switched off in Awake, so each SchoolCamera runs its own Start only once it
		// is first activated.
		Setup();
	}
	
	void Start () {

		AddListeners();
	}
	
	void OnDestroy()
	{
			RemoveListeners();
			
	}
	
	private void Setup()
	{
		// find all cameras and disable
		allSchoolCameras = gameObject.GetComponentsInChildren<SchoolCamera>(true);
		
		foreach(SchoolCamera cammie in allSchoolCameras)
		{
			// turn them all off (!)
			cammie.DeactivateCamera();
		}
	}
	
	// event listener to monitor cutscenes starting and ending
	void HandleCutsceneStart(eCutsceneInteraction interaction)
	{
		// Only these two interaction types take the camera away. Other cutscenes leave it running.
		if(interaction ==  eCutsceneInteraction.HoldOnTight || interaction ==  eCutsceneInteraction.FrozenCharacter)
		{
			isPlayingCutscene = true;
			if(activeCam != null)
			{
				// activeCam is kept, so the same camera comes back when the cutscene ends.
				activeCam.DeactivateCamera();
			}
		}
	}
	
		void HandleCutsceneEnd(eCutsceneInteraction interaction)
	{
		if(interaction ==  eCutsceneInteraction.HoldOnTight || interaction ==  eCutsceneInteraction.FrozenCharacter)
		{
			isPlayingCutscene = false;
			if(activeCam != null)
			{
				activeCam.ActivateCamera();
			}
		}
	}
		
	void AddListeners()
	{
		Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleCutsceneStart);
		Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleCutsceneEnd);
		Messenger<CameraTriggerItem>.AddListener(Events.CAMERA_TRIGGER_ENTER, OnCameraTriggerItemEnter);
	}
	
	void RemoveListeners()
	{
		Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleCutsceneStart);
		Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleCutsceneEnd);
		Messenger<CameraTriggerItem>.RemoveListener(Events.CAMERA_TRIGGER_ENTER, OnCameraTriggerItemEnter);
		Messenger<CameraTriggerItem>.RemoveListener(Events.CAMERA_TRIGGER_EXIT, OnCameraTriggerItemExit);
	}
	
	
	/// <summary>
	/// A trigger that bounces back to the previous camera within the threshold is blocked once.
	/// Only a trigger with status NONE is blocked; one already PROGRESS or RESOLVED falls through
	/// and switches.
	/// </summary>
	private void OnCameraTriggerItemEnter( CameraTriggerItem triggerItem)
	{

	    // double check to see if wer'e triggering the same camera again (i.e trigger conflict)
	    if ( triggerItem.GetSchoolCamera() == lastCam &&  Time.time < lastTriggeredTime + triggerTimeThreshold )
	    {
			// to resolve this issue, block it for now
				if(triggerItem.GetConflictStatus() == CameraTriggerItem.eCameraConflictStatus.NONE)
				{
					triggerItem.SetBlocked(true);
					blockedTrigger = triggerItem;
					
					// we need to set the conflict for one of them
					triggerItem.SetConflictStatus(CameraTriggerItem.eCameraConflictStatus.PROGRESS);
					
					// listen for the lastTrigger to get exited and then unblock this trigger
					Messenger<CameraTriggerItem>.AddListener(Events.CAMERA_TRIGGER_EXIT, OnCameraTriggerItemExit);
					// Returning here leaves the current camera active.
					return;
				}
	    }
	     
		if(triggerItem.GetSchoolCamera() == null)
		{
			Debug.LogWarning("No camera assigned to trigger");
			return;	
		}
		// cool it, let's change those cameras
		SwitchCamera(triggerItem.GetSchoolCamera());
		
	}
		
	/// <summary>
	/// The first exit broadcast from any trigger ends the wait. The trigger unblocked and resolved
	/// is the one blocked on entry.
	/// </summary>
	private void OnCameraTriggerItemExit( CameraTriggerItem triggerItem)
	{
		// we're out of here, remove any listeners
		Messenger<CameraTriggerItem>.RemoveListener(Events.CAMERA_TRIGGER_EXIT, OnCameraTriggerItemExit);

		blockedTrigger.SetBlocked(false);
		// RESOLVED stops this trigger from being blocked again until OnEnable or OnDisable resets
		// it to NONE.
		blockedTrigger.SetConflictStatus(CameraTriggerItem.eCameraConflictStatus.RESOLVED);
	}
	
	// do the switch and update the targets if applicable
	public void SwitchCamera(SchoolCamera camItem) 
	{
		Debug.Log("Switch Camera to:" + camItem);
		
		// camera already in use
		if(camItem == lastCam)
		{
			// Only a warning; the switch still goes ahead.
			Debug.LogWarning("Same camera");
		}
		
		
		// lastCam holds the camera from before this switch, which the conflict check compares
		// against.
		lastCam = activeCam;
		
		// disable active camera
		if(activeCam != null)
		{
			activeCam.DeactivateCamera();
		}
		
		// don't activate cameras during cutscenes
		if (!isPlayingCutscene)
		{
			// During a cutscene the new camera is recorded as active but left off.
			// HandleCutsceneEnd turns it on.
			camItem.ActivateCamera();
		}
		
		// Starts the conflict window.
		lastTriggeredTime = Time.time;
		
		activeCam = camItem;
		Messenger<SchoolCamera>.Broadcast(Events.CAMERA_CHANGED, activeCam, MessengerMode.DONT_REQUIRE_LISTENER);
		
	}
	
	
	public SchoolCamera GetActiveCamera()
	{
		return activeCam;
	}
	
	
}
