using System.Collections.Generic;
using UnityEngine;
using Pinball;

[RequireComponent(typeof(FingerDownDetector))]
[RequireComponent(typeof(FingerUpDetector))]
public class TapBehaviour : MonoBehaviour
{
	// The side each finger went down on, by finger index, so that its up goes to the same side.
	Dictionary<int, bool> fingerDownOnLeft = new Dictionary<int, bool>();
	
	void Start()
	{
	}
	
	void OnFingerDown( FingerDownEvent e )
	{
		Vector2 scrPos = e.Finger.Position;

		Debug.Log("Down:" + e.Finger.Index + " pos=" + scrPos);
		
		// Screen split at half width; a tap exactly on the middle counts as left. Up goes to the side
		// the finger went down on, even if it crossed sides before release.
		fingerDownOnLeft[e.Finger.Index] = scrPos.x <= Screen.width/2;
		if (fingerDownOnLeft[e.Finger.Index])
		{
			Messenger.Broadcast(PinballEvents.INPUT_LEFT_DOWN);
		}
		else
		{
			Messenger.Broadcast(PinballEvents.INPUT_RIGHT_DOWN);
		}
	}
	
	void OnFingerUp( FingerUpEvent e )
	{
		Vector2 scrPos = e.Finger.Position;
		
		Debug.Log("Up:" + e.Finger.Index + " pos=" + scrPos);
		
		if (fingerDownOnLeft[e.Finger.Index])
		{
			Messenger.Broadcast(PinballEvents.INPUT_LEFT_UP);
		}
		else
		{
			Messenger.Broadcast(PinballEvents.INPUT_RIGHT_UP);
		}
	}
}
