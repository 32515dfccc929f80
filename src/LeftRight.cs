using UnityEngine;

public class LeftRight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
			// Uses the literal string, so it must stay equal to AiNoCorridorEvents.SWIPE_LEFT.
			Messenger.Broadcast("SWIPE_LEFT");
        }
		// Both keys can fire in one frame; left is broadcast first.
		if (Input.GetKeyDown(KeyCode.RightArrow))
        {
			Messenger.Broadcast("SWIPE_RIGHT");
        }
	
	}
}
