/*
 * Slides a button up into view when the bag opens or the school view zooms out, and down out of
 * view when the bag closes or the school zooms in. The button is deactivated only after its
 * half-second slide down finishes, and reactivated before it slides back up.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIAchievementButton : MonoBehaviour {

		public Transform	tButton;

		void OnEnable()
		{
			Messenger.AddListener(Events.UI_BAGOPEN, OpenBag);
			Messenger.AddListener(Events.UI_BAGCLOSE, CloseBag);
			Messenger.AddListener(Events.UI_SCHOOL_ZOOMED_IN, CloseBag);
			Messenger.AddListener(Events.UI_SCHOOL_ZOOMED_OUT, OpenBag);

			// Starts hidden below, at the same spot CloseBag slides to.
			tButton.localPosition = new Vector3(0,-300,-60);
		}

		void OnDisable()
		{
			Messenger.RemoveListener(Events.UI_BAGOPEN, OpenBag);
			Messenger.RemoveListener(Events.UI_BAGCLOSE, CloseBag);
			Messenger.RemoveListener(Events.UI_SCHOOL_ZOOMED_IN, CloseBag);
			Messenger.RemoveListener(Events.UI_SCHOOL_ZOOMED_OUT, OpenBag);
		}

		void OpenBag()
		{
			tButton.gameObject.SetActive(true);
			Holoville.HOTween.HOTween.To (tButton, 0.5f, "localPosition", new Vector3 (0, 0, -60));
		}

		void CloseBag()
		{
			Holoville.HOTween.TweenParms hoTparms = new Holoville.HOTween.TweenParms ();
			hoTparms.Prop ("localPosition", new Vector3 (0, -300, -60));
			hoTparms.OnComplete(HideObject);

			Holoville.HOTween.HOTween.To (tButton, 0.5f, hoTparms);
		}

		void HideObject()
		{
			tButton.gameObject.SetActive(false);
		}
	}
}
