/*
 * Fires OnNewAreaEntered only on the first DoTrigger after each spawn; later calls just log.
 */
using System;

using UnityEngine;

public class NewAreaEnteredTrigger : AbstractDoorTrigger {


	public override void DoTrigger()
	{
		Debug.Log("NEW AREA");
		if (!hasTriggered) {
			hasTriggered = true;
			if( OnNewAreaEntered != null )
				OnNewAreaEntered();
		}
	}

	public event Action OnNewAreaEntered;

}
