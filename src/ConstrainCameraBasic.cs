using UnityEngine;

public class ConstrainCameraBasic : MonoBehaviour {

	[SerializeField]
	private Transform trackTarget;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
			// Keeps this object's camera aimed at trackTarget every frame, with world up.
			camera.transform.LookAt(trackTarget, Vector3.up);
	
	}
}
