using UnityEngine;

public class Waypoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	void OnDrawGizmos() {
		// Draws the editor icon only; there is no runtime behaviour.
		Gizmos.DrawIcon(transform.position, "wayPoint.png", true);
	}
}
