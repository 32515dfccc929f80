/*
 * Fires OnOpenDoors once per spawn. DoTrigger first logs through the base method, then invokes the
 * event only on its first call.
 */
using System;

using UnityEngine;

public class OpenDoorTrigger : AbstractDoorTrigger {

	public event Action OnOpenDoors;

	public override void DoTrigger()
	{
		base.DoTrigger();
		Debug.Log("OPEN DOORS");
		if (!hasTriggered) {
			Debug.Log("Not been triggered:");
			hasTriggered = true;
			if( OnOpenDoors != null )
				OnOpenDoors();
		}
	}
}
