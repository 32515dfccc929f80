using UnityEngine;

public class TapRotate : MonoBehaviour {
	[SerializeField]
	private float rotateAmount = 10.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotation angle per frame is rotateAmount times deltaTime.
		transform.RotateAround (transform.up, Time.deltaTime * rotateAmount);
	}
}
