using UnityEngine;

public class DisableCameraTriggerGeometry : MonoBehaviour {

	[SerializeField]
	private bool destroyOnAwake;
	
	// Use this for initialization
	void Start () {
	
		if(destroyOnAwake || Config.forceDisableTriggerGeometry)
		{

			renderer.enabled = false;
		}
		
		// listen for toggle in debug menu
		Messenger<bool>.AddListener(Events.DEBUG_TOGGLE_GEOMETRY, OnToggleGeometry);
		
		
	}
	
	void OnEnable()
	{
		
		
		// OnEnable runs before Start. Start then hides the renderer if either flag is set.
		renderer.enabled = !Config.forceDisableTriggerGeometry;
	}
	
	
	// The on screen menu will sent this event to toggle the visible geometry
	void OnToggleGeometry(bool toggle)
	{
		// The debug toggle sets visibility directly, ignoring both flags.
		renderer.enabled = toggle;
	}
	
}
