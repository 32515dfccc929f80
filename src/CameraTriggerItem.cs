/*
 * Tells other code when the player steps into or out of this trigger volume. On entry it
 * broadcasts CAMERA_TRIGGER_ENTER with itself as the payload, and on exit it broadcasts
 * CAMERA_TRIGGER_EXIT. The listener reads the linked camera from it and, when two triggers
 * conflict, marks it blocked and sets its conflict status. Blocking tints the material black, and
 * unblocking restores the tint captured in Start.
 */
using UnityEngine;


public class CameraTriggerItem : MonoBehaviour {

	[SerializeField]
	private SchoolCamera linkedCamera;
	
	public NavigationController navController;
	
	
	private bool isTriggered;
	private bool isBlocked;
	
	// conflict management
	private eCameraConflictStatus conflictStatus;
	public enum eCameraConflictStatus {NONE, PROGRESS, RESOLVED};
	
	private Color originalColor;
	
	void Start()
	{
		// Both trigger callbacks dereference navController, so a NavigationController must exist
		// when Start runs.
		navController = FindObjectOfType(typeof(NavigationController)) as NavigationController;
		
		// fetch the original colour to restore
		originalColor = renderer.material.GetColor("_TintColor");
	}

	void OnEnable()
	{
		// Resetting to NONE lets a re-enabled trigger be blocked again, since CameraController
		// only blocks triggers whose status is NONE.
		conflictStatus = eCameraConflictStatus.NONE;
	}

	void OnDisable()
	{
		conflictStatus = eCameraConflictStatus.NONE;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// only proceed if the colliding object is the player (B.T.W, no penguin's will be harmed with cameras)
		if(other.gameObject == navController.agentController.gameObject)
		{
			isTriggered = true;
			
			SwitchCamera();
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject == navController.agentController.gameObject)
		{
			// broacast signal that we left
			Messenger<CameraTriggerItem>.Broadcast(Events.CAMERA_TRIGGER_EXIT,this, MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}
	
	private void SwitchCamera()
	{
		Messenger<CameraTriggerItem>.Broadcast(Events.CAMERA_TRIGGER_ENTER,this);
	}
	

	
	public SchoolCamera GetSchoolCamera()
	{
		return linkedCamera;	
	}
	
	// Conflict management
	public void SetConflictStatus(eCameraConflictStatus status)
	{
		conflictStatus = status;
	}
	
	public eCameraConflictStatus GetConflictStatus()
	{
		return conflictStatus;
	}
	
	// blocking to avoid contest
	public void SetBlocked(bool pIsBlocked)
	{
		isBlocked = pIsBlocked;
		
		if(isBlocked)
		{
			renderer.material.SetColor("_TintColor", Color.black);
		}
		else
		{
			renderer.material.SetColor("_TintColor",originalColor);
		}
	}
	
	public bool GetBlocked()
	{
		return isBlocked;
	}
	
	void OnDrawGizmosSelected()
	{
		if(linkedCamera != null)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, linkedCamera.GetCamera().transform.position);
			Gizmos.color = Color.red;
			Gizmos.DrawCube(linkedCamera.GetCamera().transform.position, new Vector3(0.1f,0.1f,0.1f));
		}
		
	}
}
