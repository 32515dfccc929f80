using UnityEngine;

/// <summary>
/// Found by PinballManager through FindObjectOfType.
/// </summary>
public class EntryHole : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
