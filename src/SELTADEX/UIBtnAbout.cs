/*
 * About button. A click closes settings, hides the common UI and requests the About screen through
 * three broadcasts. Hovering scales the button to 105% and back over 0.1 s. Every handler is
 * attached to this object's tk2dUIItem in OnEnable and detached in OnDisable, so re-enabling does
 * not stack them.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIBtnAbout : MonoBehaviour {
	
	private tk2dUIItem item;
	
	//================================================================================================
	private void OnEnable()
	{
		item = GetComponent<tk2dUIItem>();
		item.OnClick += OnClick;
		item.OnHoverOut += OnHoverOut;
		item.OnHoverOver += OnHoverOver;
	}
	
	//================================================================================================
	private void OnClick()
	{
		// Settings are closed and the common UI hidden before the About screen is asked for.
		Messenger.Broadcast (Events.HIDE_SETTINGS);
		Messenger.Broadcast (Events.UI_HIDE_COMMON);
		Messenger.Broadcast (Events.SHOW_ABOUT);
	}
	
	//================================================================================================
	private void OnDisable()
	{
		item.OnClick -= OnClick;
		item.OnHoverOut -= OnHoverOut;
		item.OnHoverOver -= OnHoverOver;
	}
	
	//================================================================================================
	private void OnHoverOut()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms();
		// TimeScaleIndependentUpdate keeps the tween running while Time.timeScale is 0, so the
		// hover still animates when the game is paused.
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		tweenParms.Prop ("localScale", new Vector3 (1, 1, 1));
		Holoville.HOTween.HOTween.To(transform, 0.1f, tweenParms);
	}
	
	//================================================================================================
	private void OnHoverOver()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms();
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		// Only x and y grow; z scale stays at 1.
		tweenParms.Prop ("localScale", new Vector3 (1.05f, 1.05f, 1));
		Holoville.HOTween.HOTween.To(transform, 0.1f, tweenParms);
	}
}
}//- namespace
