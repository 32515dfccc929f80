using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX
{
	public class UIBtnShowHowTo : UIEventButton
	{
		protected override string GetEventName() 
		{
            return Events.SHOW_HOW_TO_SCREEN;
		}
		
		protected override void HandleOnClick()
		{
			// Unlike the settings button, this shows the screen first and pauses afterwards, so
			// SHOW_HOW_TO_SCREEN listeners run before the pause.
			base.HandleOnClick();

            Messenger.Broadcast(Events.GAME_PAUSE, MessengerMode.DONT_REQUIRE_LISTENER);
		}
		
		protected override void OnEnable()
		{
			// base.OnEnable must run first because it fetches item.
			base.OnEnable();
			item.OnHoverOver += OnHoverOver;
			item.OnHoverOut += OnHoverOut;
		}
		
		protected override void OnDisable()
		{
			base.OnDisable();
			item.OnHoverOver -= OnHoverOver;
			item.OnHoverOut -= OnHoverOut;
		}
		
		//-- Add our tweens, normally this wouldn't need to be done, but due to the SELTADEX new UI, we need to tween the buttons
		private void OnHoverOver()
		{
			TweenParms tf = new TweenParms();
			tf.Prop("localScale", new Vector3(1.1f,1.1f,1f));
			// Grows to 110% over 0.1 seconds and ignores time scale, so it still animates while
			// the game is paused.
			tf.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			
			HOTween.To( transform, 0.1f, tf );
		}

		//-- Add our tweens, normally this wouldn't need to be done, but due to the SELTADEX new UI, we need to tween the buttons
		private void OnHoverOut()
		{
			TweenParms tf = new TweenParms();
			tf.Prop("localScale", new Vector3(1f,1f,1f));
			tf.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			
			HOTween.To( transform, 0.1f, tf );
		}
	}
}
