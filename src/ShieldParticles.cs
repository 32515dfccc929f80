using UnityEngine;

public class ShieldParticles : MonoBehaviour {
	public float rotSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 r = transform.localEulerAngles;
		// Degrees per frame, not per second, so the spin rate follows the frame rate.
		r.y += rotSpeed;
		transform.localEulerAngles = r;
	}
}
