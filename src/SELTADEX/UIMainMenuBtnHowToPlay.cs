/*
 * Main-menu button that opens the how-to screen. A click broadcasts SHOW_HOW_TO_SCREEN, which both
 * UIMainMenuController and UIHowToTransition handle, and then UI_HIDE_COMMON. On enable it snaps
 * to vAnimateOutPosition and slides to vAnimateInPosition over AnimationTime.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuBtnHowToPlay : UIMainMenuBtn {

		public Vector3 vAnimateInPosition;
		public Vector3 vAnimateOutPosition;
		
		protected override void HandleOnClick ()
		{
			Messenger.Broadcast( Events.SHOW_HOW_TO_SCREEN, MessengerMode.DONT_REQUIRE_LISTENER );
			Messenger.Broadcast( Events.UI_HIDE_COMMON, MessengerMode.DONT_REQUIRE_LISTENER );
		}

		/// <summary>
		/// The base OnEnable calls this just before AnimateIn, so every enable restarts the slide
		/// from the off position.
		/// </summary>
		protected override void SetInitialState ()
		{
			transform.localPosition = vAnimateOutPosition;
		}

		public override void AnimateIn()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			tParms.Prop( "localPosition", vAnimateInPosition );
			
			Holoville.HOTween.HOTween.To( transform, AnimationTime, tParms );
		}
		
		public override void AnimateOut()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			tParms.Prop( "localPosition", vAnimateOutPosition );
			
			Holoville.HOTween.HOTween.To( transform, AnimationTime, tParms );
		}
	}
}
