/*
 * Hides this object's renderer in Start when destroyOnAwake is set.
 */
using UnityEngine;

public class DisableOcclusionGeometry : MonoBehaviour {

	[SerializeField]
	bool destroyOnAwake = true;
	
	// Use this for initialization
	void Start () {
		if (destroyOnAwake)
		{
			renderer.enabled = false;
		}
	}
}
