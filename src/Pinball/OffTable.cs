using UnityEngine;

namespace Pinball {
public class OffTable : MonoBehaviour {

	PinballTempleton templeton;
	// Use this for initialization
	void Start () {
	templeton = Singleton<PinballManager>.Instance.templeton;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter (Collider other) {
	Debug.Log ("OffTable::OnTriggerEnter:" + other.name);
	if (other.gameObject == templeton.gameObject) {
	// Only the ball triggers this; other colliders are ignored.
	templeton.GoneOffTable ();
	}
	}
}
}
