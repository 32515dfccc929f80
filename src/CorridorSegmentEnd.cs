using UnityEngine;

/// <summary>
/// End piece, placed once after the last section instead of another section.
/// </summary>
public class CorridorSegmentEnd : AbstractSegment {

	// Use this for initialization
	void Start () {
		
	}
}
