using UnityEngine;

/// <summary>
/// Scene piece at the world origin that the first section attaches to.
/// </summary>
public class CorridorSegmentStart : AbstractSegment {

	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {		
	}
}
