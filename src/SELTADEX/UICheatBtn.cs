/*
 * Pressable button that sinks its target to vDownPos while held and springs back to vUpPos on
 * release, broadcasting a cheat event on click.
 */
using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX{
	public class UICheatBtn : MonoBehaviour {

		public Vector3 vDownPos;
		public Vector3 vUpPos;
		public Transform tTarget;
		private  tk2dUIItem item;

		void OnEnable()
		{
			// Needs a tk2dUIItem on the same object; the handlers are detached again in OnDisable.
			item = GetComponent<tk2dUIItem>();
			item.OnDown +=HandleOnDown;
			item.OnClick +=HandleOnClick;
			item.OnUp +=HandleOnUp;

			tTarget.localPosition = vUpPos;
		}

		void HandleOnClick() {
			Messenger.Broadcast(Events.GAME_CHEAT, MessengerMode.DONT_REQUIRE_LISTENER);
		}
		
		void OnDisable()
		{
			item.OnDown -=HandleOnDown;
			item.OnClick -=HandleOnClick;
			item.OnUp -=HandleOnUp;
		}

		void HandleOnUp ()
		{
			TweenParms localPos = new TweenParms ();
			localPos.Prop("localPosition", vUpPos);
			// Time-scale independent, so the press animation still runs while the game is paused.
			localPos.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			
			HOTween.To(tTarget, 0.5f, localPos);
		}

		void HandleOnDown ()
		{
			TweenParms localPos = new TweenParms ();
			localPos.Prop("localPosition", vDownPos);
			localPos.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			HOTween.To(tTarget, 0.5f, localPos);
		}
	}
}
