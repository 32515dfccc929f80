using UnityEngine;

public class DisableCharacterPositionGeometry : MonoBehaviour {

	[SerializeField]
	private bool destroyOnAwake;
	
	// Use this for initialization
	void Start () {
	
		if(destroyOnAwake || Config.forceDisableCharacterPositionGeometry)
		{

			renderer.enabled = false;
			
			// Hides renderers on child objects too. Inactive children are skipped, since the
			// search is called without includeInactive.
			DiableAllRenderers();
		}
		
		// listen for toggle in debug menu
		Messenger<bool>.AddListener(Events.DEBUG_TOGGLE_GEOMETRY, OnToggleGeometry);
		
		
	}
	
	void OnEnable()
	{
		
		
		// OnEnable runs before Start, which overrides this when either flag is set.
		renderer.enabled = !Config.forceDisableCharacterPositionGeometry;
	}
	
	
	// The on screen menu will sent this event to toggle the visible geometry
	void OnToggleGeometry(bool toggle)
	{
		// Affects only this object's renderer, not the children hidden by DiableAllRenderers.
		renderer.enabled = toggle;
	}
	
	void DiableAllRenderers()
	{
		// Unity5 update, disabling the ragdoll meshes
        Renderer[] childRenderers = GetComponentsInChildren<Renderer>();
            
        foreach (Renderer rend in childRenderers)
        {
            rend.enabled = false;
        }

	}
}
