using UnityEngine;

/// <summary>
/// Has no behaviour; GameRoom keeps its own disableObjectsWhenLoaded list.
/// </summary>
public class DisableObjectsWhenLoaded : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
