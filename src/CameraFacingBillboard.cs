using UnityEngine;

/*
 * Rotates the orientation of the object to face directly towards the camera (specified)
 */
public class CameraFacingBillboard : MonoBehaviour {
	public Camera	m_Camera;
	
	void Awake () {
	}
	
    void Update()
    {
		// The object faces the camera with the camera's up, matching its rotation rather than
		// aiming at its position. m_Camera must be set.
		transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.back,
		                 m_Camera.transform.rotation * Vector3.up);
    }
}
