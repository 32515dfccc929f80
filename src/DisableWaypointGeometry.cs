using UnityEngine;

public class DisableWaypointGeometry : MonoBehaviour {

	[SerializeField]
	private bool destroyOnAwake;

	// Use this for initialization
	void Start () {
		if (destroyOnAwake || Config.forceDisableWaypointGeometry)
		{
			renderer.enabled = false;
		}
		Messenger<bool>.AddListener(Events.DEBUG_TOGGLE_GEOMETRY, OnToggleGeometry);
	}

	void OnEnable()
	{
		// On every enable the renderer is shown unless the config flag is set, which overrides
		// Start and debug toggles.
		renderer.enabled = !Config.forceDisableWaypointGeometry;
	}
	
	void OnToggleGeometry(bool toggle)
	{
		// Lets a debug event show or hide the waypoint mesh at runtime.
		renderer.enabled = toggle;
	}
}
