/*
 * Slides a subtitle panel in and out on SHOW_SUBTITLE and HIDE_SUBTITLE events. It shows the
 * message text and only the portrait whose character matches the one sent. A nonzero time
 * schedules an automatic hide, while zero leaves the panel shown until HIDE_SUBTITLE arrives.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

namespace SELTADEX {
public class UISubtitleController : MonoBehaviour {
	public GameObject gSubtitleContainer;
	
	public UICharacterPortrait[] characters;
	
	public tk2dTextMesh text;
	
	public Vector3 vOffscreenLocation;
	public Vector3 vOnScreenLocation;
	
	void OnEnable () {
		Messenger<string, EnumCharacter, float>.AddListener (Events.SHOW_SUBTITLE, ShowSubtitle);
		Messenger.AddListener (Events.HIDE_SUBTITLE, HideSubtitle);
		
		// Every enable starts offscreen with the container hidden, so the first subtitle slides in
		// from vOffscreenLocation.
		transform.localPosition = vOffscreenLocation;
		gSubtitleContainer.SetActive(false);
	}
	
	void OnDisable () {
		Messenger<string, EnumCharacter, float>.RemoveListener (Events.SHOW_SUBTITLE, ShowSubtitle);
		Messenger.RemoveListener (Events.HIDE_SUBTITLE, HideSubtitle);
	}
	
	void ShowSubtitle (string sMessage, EnumCharacter eCharacter, float fTime) {

		// Cancels a pending timed hide and a running slide-out from an earlier subtitle, so they
		// cannot close this one early.
		StopAllCoroutines ();
		HOTween.Kill (transform);

		gSubtitleContainer.SetActive (true);
		
		foreach (UICharacterPortrait c in characters) {
			c.gameObject.SetActive (c.eCharacter == eCharacter);
		}
		
		text.text = sMessage;
		
		HOTween.To (transform, 0.75f, "localPosition", vOnScreenLocation);
		
		// With fTime set to 3, the 0.75s slide-out starts three seconds after this call.
		if (fTime != 0) {
			StartCoroutine (DelayedHideSubtitle(fTime));
		}
	}
	
	IEnumerator DelayedHideSubtitle (float fTime) {
		yield return new WaitForSeconds (fTime);
		HideSubtitle ();
	}
	
	void HideSubtitle () {
		TweenParms parms = new TweenParms ();
		parms.Prop("localPosition", vOffscreenLocation);
		// The container is deactivated only after the slide-out finishes, so the text stays
		// visible while it moves away.
		parms.OnComplete (OnComplete);
		
		HOTween.To (transform, 0.75f, parms);
	}
	
	void OnComplete () {
		gSubtitleContainer.SetActive(false);
	}
}
}
