/*
 * Close button for the achievements screen. Its UIEventButton base is given HIDE_ACHIEVEMENTS as
 * the event name. This class adds a hover effect that grows the button to 110% and shrinks it back
 * to full size, each over 0.1 s.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIBtnHideAchievements : UIEventButton 
{
	//================================================================================================
	protected override string GetEventName()
	{
		return Events.HIDE_ACHIEVEMENTS;
	}

	//================================================================================================
	protected override void OnEnable()
	{
		// item is declared in the base class; base.OnEnable runs before the hover handlers are
		// added to it.
		base.OnEnable ();
		item.OnHoverOver += OnHoverOver;
		item.OnHoverOut += OnHoverOut;
	}
	
	//================================================================================================
	protected override void OnDisable()
	{
		// The hover handlers are removed along with the base's own, so a later enable adds them
		// only once.
		base.OnDisable ();
		item.OnHoverOver -= OnHoverOver;
		item.OnHoverOut -= OnHoverOut;
	}
	
	//================================================================================================
	private void OnHoverOver()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms();
		tweenParms.Prop ("localScale", new Vector3 (1.1f, 1.1f, 1));
		// Ignores time scale, so the hover still animates while the game is paused.
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		Holoville.HOTween.HOTween.To(transform, 0.1f, tweenParms);
	}
	
	//================================================================================================
	private void OnHoverOut()
	{
		Holoville.HOTween.TweenParms tweenParms = new Holoville.HOTween.TweenParms();
		tweenParms.Prop ("localScale", new Vector3 (1, 1, 1));
		tweenParms.UpdateType (Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate);
		Holoville.HOTween.HOTween.To(transform, 0.1f, tweenParms);
	}

}
}//- namespace
