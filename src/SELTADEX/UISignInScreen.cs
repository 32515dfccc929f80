/*
 * Sign-in screen that slides up to on-screen height on a show event and back down below the view
 * on a hide event, deactivating once it is out of sight.
 */
using UnityEngine;
using Holoville.HOTween;


namespace SELTADEX{
	public class UISignInScreen : MonoBehaviour {
		public Transform tSignInScreen;
		
		
		void OnEnable()
		{
			Messenger.AddListener(Events.UI_SIGN_IN_CTA_SHOW, OnShow);
			Messenger.AddListener(Events.UI_SIGN_IN_CTA_HIDE, OnHide);
			// A y of -950 is the off-screen rest position that OnHide returns to.
			tSignInScreen.localPosition = new Vector3(0, -950, -70);
		}

		void OnShow()
		{
			// Killing running tweens first stops an unfinished slide-out from fighting this one
			// over localPosition or deactivating the screen afterward.
			HOTween.Kill(tSignInScreen);
			tSignInScreen.gameObject.SetActive(true);
			
			TweenParms localPos = new TweenParms ();
			localPos.Prop("localPosition", new Vector3(0, -242.4f, -70));
			localPos.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			
			HOTween.To(tSignInScreen, 0.5f, localPos);
		}


		void OnHide()
		{
			HOTween.Kill(tSignInScreen);
			
			TweenParms localPos = new TweenParms ();
			localPos.Prop("localPosition", new Vector3(0, -950, -70));
			localPos.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			localPos.OnComplete(DoHide);
			HOTween.To(tSignInScreen, 0.5f, localPos);
		}

		void DoHide()
		{
			tSignInScreen.gameObject.SetActive(false);
		}

		void OnDisable()
		{
			Messenger.RemoveListener(Events.UI_SIGN_IN_CTA_SHOW, OnShow);
			Messenger.RemoveListener(Events.UI_SIGN_IN_CTA_HIDE, OnHide);
		}
		
		
		
	}
}
