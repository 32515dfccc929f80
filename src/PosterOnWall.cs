using UnityEngine;

/// <summary>
/// Wall poster with no behaviour yet.
/// </summary>
public class PosterOnWall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
