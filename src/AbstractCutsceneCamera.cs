using UnityEngine;

/// <summary>
/// Holds no behaviour; the Start and Update methods are empty.
/// </summary>
public class AbstractCutsceneCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
