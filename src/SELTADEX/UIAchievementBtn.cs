/*
 * Main-menu button that broadcasts a request to show achievements when clicked, and slides itself
 * between two inspector-set local positions. It starts parked at the out position and tweens over
 * AnimationTime, which is inherited from UIMainMenuBtn.
 */
using UnityEngine;
using Holoville.HOTween;
using ZALMENIA;

namespace SELTADEX{
	public class UIAchievementBtn : UIMainMenuBtn {

		public Vector3 vAnimateInPosition;
		public Vector3 vAnimateOutPosition;
		
		protected override void HandleOnClick() {
			Messenger.Broadcast(Events.SHOW_ACHIEVEMENTS, MessengerMode.DONT_REQUIRE_LISTENER);
		}

		protected override void SetInitialState() {
			transform.localPosition = vAnimateOutPosition;
		}

		public override void AnimateIn(){
			TweenParms localPos = new TweenParms ();
			
			// Time-scale independent, so the slide still plays while the game is paused with a
			// zero time scale.
			localPos.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			localPos.Prop("localPosition",vAnimateInPosition);
			
			HOTween.To(transform, AnimationTime, localPos);
		}
		
		public override void AnimateOut () {
			TweenParms localPos = new TweenParms ();
			localPos.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			localPos.Prop("localPosition", vAnimateOutPosition);
			
			HOTween.To(transform, AnimationTime, localPos);
		}
	}
}
