using UnityEngine;

/// <summary>
/// Holds no state or behaviour.
/// </summary>
public class GameStateController : MonoBehaviour {
	
	void Awake()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
