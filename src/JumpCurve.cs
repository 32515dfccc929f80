using UnityEngine;

public class JumpCurve : MonoBehaviour {
	/// <summary>
	/// This only stores the curve; nothing here samples it.
	/// </summary>
	public	AnimationCurve		jumpCurve;				//for applying height to items
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
