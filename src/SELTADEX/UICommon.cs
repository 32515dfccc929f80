/*
 * Slides the shared UI group gCommon in and out in answer to UI_SHOW_COMMON and UI_HIDE_COMMON.
 * Showing activates it and tweens it to local x, y 0. Hiding tweens it up to y 750.25 and
 * deactivates it only when that tween completes. Both tweens keep gCommon's current z and ignore
 * time scale, so they run while the game is paused.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UICommon : MonoBehaviour {
	
	public GameObject gCommon;

	//================================================================================================
	void OnEnable()
	{
		Messenger.AddListener (Events.UI_SHOW_COMMON, ShowCommon);
		Messenger.AddListener (Events.UI_HIDE_COMMON, HideCommon);
	}
	
	//================================================================================================
	void OnDisable()
	{
		Messenger.RemoveListener (Events.UI_SHOW_COMMON, ShowCommon);
		Messenger.RemoveListener (Events.UI_HIDE_COMMON, HideCommon);
	}

	//================================================================================================
	private void ShowCommon ()
	{
		// It must be active before the tween starts, or the slide-in would not be visible.
		gCommon.SetActive (true);
		// Stops a running slide-out, whose completion would deactivate it again.
		Holoville.HOTween.HOTween.Kill (gCommon.transform);
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		tweenParms.Prop ("localPosition", new Vector3 (0, 0, gCommon.transform.localPosition.z));
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		Holoville.HOTween.HOTween.To (gCommon.transform, 0.5f, tweenParms);
	}

	//================================================================================================
	private void HideCommon()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms ();
		// y 750.25 is the off-screen rest position. Keeping the current z means only x and y
		// change.
		tweenParms.Prop ("localPosition", new Vector3 (0, 750.25f, gCommon.transform.localPosition.z));
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		// gCommon is deactivated on completion of the tween rather than at once, so the slide-out
		// can be seen before it disappears.
		tweenParms.OnComplete (OnComplete);
		Holoville.HOTween.HOTween.To (gCommon.transform, 0.5f, tweenParms);
	}

	//================================================================================================
	private void OnComplete()
	{
		gCommon.SetActive (false);
	}

}
}//- namespace
