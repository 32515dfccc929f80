using UnityEngine;

/// <summary>
/// Controls the visibility of a renderer used for navmesh debug geometry.
/// </summary>
public class DisableCollectableGeometry : MonoBehaviour {

	[SerializeField] bool destroyOnAwake = false;

	void Start () {
        if (destroyOnAwake || Config.forceDisableNavmeshGeometry) {
			renderer.enabled = false;
        }
		Messenger<bool>.AddListener (Events.DEBUG_TOGGLE_GEOMETRY, OnToggleGeometry);
    }
	
	private void OnEnable() {
		// Every enable shows the renderer unless the config flag is set, which overrides the state set in Start.
		renderer.enabled = !Config.forceDisableNavmeshGeometry;
	}

    private void OnToggleGeometry(bool toggle) {
		// The debug event sets visibility directly and ignores destroyOnAwake.
		renderer.enabled = toggle;
    }

}
