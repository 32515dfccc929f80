/*
 * Base door trigger: subclasses override DoTrigger, and OnSpawned clears hasTriggered so they can
 * fire again.
 */
using UnityEngine;

public class AbstractDoorTrigger : MonoBehaviour, IDoorTrigger {

	protected bool hasTriggered;

	public virtual void DoTrigger()
	{
		Debug.Log("AbstractDoorTrigger::DoTrigger");
	}

	void OnSpawned()
	{
		hasTriggered = false;
	}

}
