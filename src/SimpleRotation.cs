using UnityEngine;

public class SimpleRotation : MonoBehaviour {
	public Vector3 rotSpeed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 r = transform.localEulerAngles;
		// Degrees per frame on each axis, so the speed follows the frame rate.
		r += rotSpeed;
		transform.localEulerAngles = r;
	}
}
