/*
 * Slides a text popup from vTransitionIn to vTransitionOut on SHOW_NOTIFICATION, and back on
 * HIDE_NOTIFICATION. Once it has slid back, it is deactivated. A nonzero time schedules that hide
 * automatically.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

namespace SELTADEX
{
	public class UINotificationPopup : MonoBehaviour
	{
		public GameObject pNotification;
		public tk2dTextMesh pTextMesh;
		public Vector3 vTransitionIn;
		public Vector3 vTransitionOut;
		
		private void OnEnable() 
		{
			Messenger<string, float>.AddListener(Events.SHOW_NOTIFICATION, ShowNotification);
			Messenger.AddListener(Events.HIDE_NOTIFICATION, HideNotification);
			
			pNotification.transform.localPosition = vTransitionIn;
			// The popup starts hidden at its off-screen start position.
			pNotification.SetActive(false);
		}
		
		private void OnDisable() 
		{
			Messenger<string, float>.RemoveListener(Events.SHOW_NOTIFICATION, ShowNotification);
			Messenger.RemoveListener(Events.HIDE_NOTIFICATION, HideNotification);
		}
		
		void ShowNotification(string sMessage, float fTime)
		{
			// Stops an earlier message's hide timer and hide slide, so neither closes this one.
			StopAllCoroutines();
			HOTween.Kill(pNotification.transform);
            pNotification.SetActive(true);
			pTextMesh.text = sMessage;
			pNotification.transform.localPosition = vTransitionIn;
			HOTween.To(pNotification.transform, 0.75f, "localPosition", vTransitionOut);
			
			// With fTime 0, the popup stays until HIDE_NOTIFICATION is broadcast.
			if( fTime !=0 )
			{
				StartCoroutine(HideNotificationWait(fTime));
			}
		}
		private IEnumerator HideNotificationWait(float fTime)
		{
			// WaitForSeconds uses scaled time, so at Time.timeScale 0 the auto-hide never fires.
			yield return new WaitForSeconds(fTime);
			HideNotification();
		}
		
		void HideNotification()
		{
			TweenParms tf = new TweenParms();
            tf.OnComplete(Hidden);
			tf.Prop("localPosition", vTransitionIn);
			HOTween.To(pNotification.transform, 0.75f , tf);
		}
        void Hidden()
        {
            pNotification.SetActive(false);
        }
	}
}
