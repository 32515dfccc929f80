using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX
{
	/// <summary>
	/// On click, the base class broadcasts GAME_PAUSE. This class only adds the hover scaling.
	/// </summary>
	public class UIBtnPause : UIEventButton
	{
		
		protected override string GetEventName() 
		{
            return Events.GAME_PAUSE;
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
			// Time-scale independent so the hover still animates after the pause has taken effect.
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
