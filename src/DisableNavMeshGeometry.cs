/*
 * Hides or shows this object's renderer. Start hides it when destroyOnAwake or the config flag is
 * set, a debug toggle event sets it directly, and OnEnable, which runs before Start, resets it.
 */
using UnityEngine;

public class DisableNavMeshGeometry : MonoBehaviour
{
	#region Inspector
	[SerializeField]
	private bool destroyOnAwake = false;
	#endregion
	
	private void Start ()
	{
		if(destroyOnAwake == true || Config.forceDisableNavmeshGeometry == true)
		{
			renderer.enabled = false;
		}

		Messenger<bool>.AddListener(Events.DEBUG_TOGGLE_GEOMETRY, OnToggleGeometry);
	}

	void OnEnable()
	{
		// Every enable resets visibility: shown unless the config flag is set.
		renderer.enabled = !Config.forceDisableNavmeshGeometry;
	}

	void OnToggleGeometry(bool toggle)
	{
		renderer.enabled = toggle;
	}
}
