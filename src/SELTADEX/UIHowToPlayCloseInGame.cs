/*
 * Close button for the in-game how-to screen, built on UIEventButton. It supplies
 * HIDE_HOW_TO_SCREEN as its event name, broadcasts GAME_UNPAUSE before the base click handling
 * runs, and grows slightly while hovered.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIHowToPlayCloseInGame : UIEventButton {

		protected override string GetEventName()
		{
			return Events.HIDE_HOW_TO_SCREEN;
		}

		protected override void HandleOnClick ()
		{
			Messenger.Broadcast( Events.GAME_UNPAUSE, MessengerMode.DONT_REQUIRE_LISTENER );
			base.HandleOnClick ();
		}

		protected override void OnEnable ()
		{
			base.OnEnable ();
			item.OnHoverOver += OnHoverOver;
			item.OnHoverOut += OnHoverOut;
		}

		protected override void OnDisable ()
		{
			base.OnDisable ();
			item.OnHoverOver -= OnHoverOver;
			item.OnHoverOut -= OnHoverOut;
		}
		
		void OnHoverOver()
		{
			// Scales to 110% over 0.1s with time-scale-independent updates, so the effect still
			// plays when Time.timeScale is zero.
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.Prop( "localScale", new Vector3( 1.1f, 1.1f, 1f ) );
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );

			Holoville.HOTween.HOTween.To( transform, 0.1f, tParms );
		}

		void OnHoverOut()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.Prop( "localScale", Vector3.one );
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );

			Holoville.HOTween.HOTween.To( transform, 0.1f, tParms );
		}
	}
}
