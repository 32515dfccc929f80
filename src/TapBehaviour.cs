using UnityEngine;
using Pinball;

[RequireComponent(typeof(FingerDownDetector))]
[RequireComponent(typeof(FingerUpDetector))]
public class TapBehaviour : MonoBehaviour
{
	void Start()
	{
	}
	
	void OnFingerDown( FingerDownEvent e )
	{
		Vector2 scrPos = e.Finger.Position;

		Debug.Log("Down:" + e.Finger.Index + " pos=" + scrPos);
		
		// Screen split at half width; a tap exactly on the middle counts as left. Up uses the
		// finger's position at release, so a finger that crossed sides sends up to the other side.
		if (scrPos.x <= Screen.width/2)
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
		
		if (scrPos.x <= Screen.width/2)
		{
			Messenger.Broadcast(PinballEvents.INPUT_LEFT_UP);
		}
		else
		{
			Messenger.Broadcast(PinballEvents.INPUT_RIGHT_UP);
		}
	}
}
