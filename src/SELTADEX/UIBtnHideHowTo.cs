using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX
{
	public class UIBtnHideHowTo : UIEventButton
	{
		
		protected override void OnEnable()
		{
			base.OnEnable();
			// Hover handlers are attached after base.OnEnable because that call fetches item,
			// which is null on the first enable.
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
			// Grows to 110% over 0.1 seconds and ignores time scale, so hovering still works while
			// paused.
			TweenParms tf = new TweenParms();
			tf.Prop("localScale", new Vector3(1.1f,1.1f,1f));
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
		
		protected override string GetEventName() 
		{
            return Events.HIDE_HOW_TO_SCREEN;
		}
		
		protected override void HandleOnClick()
		{	
			// Unpause is broadcast before the hide event, so HIDE_HOW_TO_SCREEN listeners already
			// see the game unpaused.
			Messenger.Broadcast(Events.GAME_UNPAUSE, MessengerMode.DONT_REQUIRE_LISTENER);
			base.HandleOnClick();		
		}	
	}
}
