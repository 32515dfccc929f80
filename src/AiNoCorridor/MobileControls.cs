/*
 * Turns swipe gestures into Messenger events. Left, Right and Up each broadcast the matching swipe
 * event, and any other direction is ignored.
 */
using UnityEngine;

namespace AiNoCorridor {
public class MobileControls : MonoBehaviour {

	private SwipeRecognizer swipeRecognizer;

	// Use this for initialization
	void Start () {
		swipeRecognizer = GetComponent<SwipeRecognizer>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnSwipe(SwipeGesture gesture) {
		//Left
		if( gesture.Direction == FingerGestures.SwipeDirection.Left ) {
			Messenger.Broadcast(AiNoCorridorEvents.SWIPE_LEFT);
		}
		//Right
		else if( gesture.Direction == FingerGestures.SwipeDirection.Right ) {
			Messenger.Broadcast(AiNoCorridorEvents.SWIPE_RIGHT);
		}
		//Up
		else if( gesture.Direction == FingerGestures.SwipeDirection.Up ) {
			Messenger.Broadcast(AiNoCorridorEvents.SWIPE_UP);
		}
	}
}

}
