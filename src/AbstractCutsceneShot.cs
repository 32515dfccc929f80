using UnityEngine;

/// <summary>
/// StartShot and EndShot do nothing. Start is virtual so subclasses can override it.
/// </summary>
public class AbstractCutsceneShot : MonoBehaviour {

	// Use this for initialization
	virtual public void Start () {
	
	}
	
	// shot activated
	public void StartShot() {
		
	}
	
	public void EndShot() {
		
	}
}
