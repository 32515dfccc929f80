/*
 * Main-menu button that broadcasts SHOW_ACHIEVEMENTS when clicked, and UIMainMenuController
 * handles that by showing the achievements screen. On enable it snaps to vAnimateOutPosition and
 * then tweens to vAnimateInPosition over AnimationTime; AnimateOut reverses the move.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuBtnAchievements : UIMainMenuBtn {

		public Vector3 vAnimateInPosition;
		public Vector3 vAnimateOutPosition;

		/// <summary>
		/// Replaces the empty base handler outright without calling it.
		/// </summary>
		protected override void HandleOnClick ()
		{
			Messenger.Broadcast(Events.SHOW_ACHIEVEMENTS, MessengerMode.DONT_REQUIRE_LISTENER );
		}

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
