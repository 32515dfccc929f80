using UnityEngine;

public class ClingingPosition : MonoBehaviour {

	/// <summary>
	/// Starts free; marks whether a clinging slot can take another obstacle.
	/// </summary>
	public bool isFree = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
