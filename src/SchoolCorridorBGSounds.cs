/*
 * Plays random clips from a list back to back as background sound, with a fixed gap between them,
 * and silences them for mini-game cutscenes. A coroutine picks a clip, plays it on this object's
 * audio source, waits the clip's length plus delayBetweenClips, then starts itself again. Start
 * and end events for mini-game cutscenes stop and restart that loop and set the volume to 0 and 1.
 */
using SELTADEX;using UnityEngine;
using System.Collections;

public class SchoolCorridorBGSounds : MonoBehaviour {

	[SerializeField] private AudioClip[] clips;

	private AudioClip currentClip;
	/// <summary>
	/// Seconds of silence added after each clip's own length.
	/// </summary>
	[SerializeField] private float delayBetweenClips = 3.0f;

	//================================================================================================
	void Start () 
	{
		StartCoroutine (PlayBGMusic ());
	}

  //================================================================================================
  void Awake()
  {
    // Listeners are added in Awake and removed in OnDestroy, so they stay subscribed even while
    // the component is disabled.
    AddListeners();
  }

  //================================================================================================
  void OnDestroy()
  {
    RemoveListeners();
  }

  //================================================================================================
  void AddListeners()
  {
    Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleCutsceneStart);
    Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleCutsceneEnd);
  }

  //================================================================================================
  void RemoveListeners()
  {
    Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleCutsceneStart);
    Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleCutsceneEnd);
  }

  //================================================================================================
  void HandleCutsceneStart(eCutsceneInteraction interaction)
  {
    if (interaction == eCutsceneInteraction.eMINI_GAME)
    {
      StopAllCoroutines();
      // Stopping the coroutines only prevents new clips from starting; volume 0 mutes the clip
      // that is already playing.
      audio.volume = 0.0f;
    }
  }

  //================================================================================================
  void HandleCutsceneEnd(eCutsceneInteraction interaction)
  {
    if (interaction == eCutsceneInteraction.eMINI_GAME)
    {
      StartCoroutine(PlayBGMusic());
      audio.volume = 1.0f;
    }
  }

	//================================================================================================
	IEnumerator PlayBGMusic ()
	{
		Debug.Log ("PlayBGMusic");
		// Random.Range with int arguments excludes the upper bound, so every index from 0 to
		// Length-1 can be picked; an empty array makes clips[0] throw.
		currentClip = clips [Random.Range (0, clips.Length)];
		audio.PlayOneShot (currentClip);
		yield return new WaitForSeconds (currentClip.length + delayBetweenClips);
		// Each pass starts a fresh coroutine instead of looping, so StopAllCoroutines ends the
		// whole chain.
		StartCoroutine (PlayBGMusic ());
	}

}
