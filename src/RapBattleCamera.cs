using UnityEngine;

/// <summary>
/// Marker component used to find and switch rap battle camera objects.
/// </summary>
public class RapBattleCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
