using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX
{
	public class UIBtnSettings : UIEventButton
	{
		protected override string GetEventName() 
		{
            return Events.SHOW_SETTINGS;
		}
		
		protected override void HandleOnClick()
		{
			// GAME_PAUSE goes out before SHOW_SETTINGS, so the settings screen opens with the game
			// already paused.
			Messenger.Broadcast(Events.GAME_PAUSE, MessengerMode.DONT_REQUIRE_LISTENER);
			base.HandleOnClick();		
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
			// Grows to 110% over 0.1 seconds and ignores time scale, so hovering still works while
			// paused.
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
