// One cutscene: plays for its length or until skipped, then raises OnCutsceneComplete once.
using System;
using UnityEngine;

/// <summary>
/// Complete can be reached from both the timer in Update and a SKIP_CUTSCENE broadcast; its
/// isPlaying check makes the second one a no-op, so OnCutsceneComplete fires once per play.
/// </summary>
public class CutsceneSequence : MonoBehaviour
{
	public eCutsceneInteraction interaction;
	public bool AllowCollectables;
	public float length = 1f;

	public event Action<CutsceneSequence> OnCutsceneComplete;

	private bool isPlaying;
	private float timeLeft;

	public void StartCutscene()
	{
		// The skip listener is added only when not already playing, so calling StartCutscene again
		// mid-play just restarts the timer without registering Complete twice.
		if (!isPlaying)
		{
			Messenger.AddListener(Events.SKIP_CUTSCENE, Complete);
		}
		isPlaying = true;
		timeLeft = length;
	}

	void Update()
	{
		if (isPlaying)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0f)
			{
				Complete();
			}
		}
	}

	void OnDestroy()
	{
		// Removing when nothing is registered does nothing, so this is harmless after Complete has
		// already removed the listener.
		Messenger.RemoveListener(Events.SKIP_CUTSCENE, Complete);
	}

	private void Complete()
	{
		if (!isPlaying)
		{
			return;
		}
		isPlaying = false;
		Messenger.RemoveListener(Events.SKIP_CUTSCENE, Complete);
		if (OnCutsceneComplete != null)
		{
			OnCutsceneComplete(this);
		}
	}
}
