using UnityEngine;

/// <summary>
/// Plain corridor piece; ten of these come before each doors segment.
/// </summary>
public class CorridorSegmentNormal : AbstractSegment {
	
	// Use this for initialization
	void Start () {
		Setup();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
