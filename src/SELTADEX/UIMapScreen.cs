/*
 * Grows a map panel out of a bag object into a tilted overview. Clicking item zooms the panel to
 * full size. btnClose zooms it back out. UI_BAGCLOSE shrinks the panel into the bag and then
 * deactivates it. bIsZoomedIn blocks a repeat zoom-in, and item is hidden while zoomed in. Icon
 * positions map normalized coordinates onto the map.
 */
using UnityEngine;
using Holoville.HOTween;
namespace SELTADEX
{
	public class UIMapScreen : MonoBehaviour {
		public tk2dUIItem item;
		private bool bIsZoomedIn;
		public Transform tBagObject; 
		public tk2dUIItem btnClose;
		
		public Transform tAbercrombie;
		public Transform tPlayer;
		
		
		private void OnEnable() 
		{
			bIsZoomedIn = false;
			item.OnClick += ChangeZoomedState;
			btnClose.OnClick += ZoomOut;
			
			// Starts at the bag's world position and tiny scale so the panel appears to grow from
			// it.
			transform.position = tBagObject.transform.position;
			
			transform.localScale = new Vector3(0.1f, 0.1f, 1f);
			
			item.gameObject.SetActive(true);
			
			TweenParms tf = new TweenParms();
			tf.Prop("localPosition", new Vector3(-202.7f, 46.26f, 0));
			tf.Prop("localRotation", Quaternion.Euler(0, 0, 4.15f));
			tf.Prop("localScale", new Vector3(0.4f, 0.4f, 1f));
			HOTween.To(transform, 0.75f, tf);
			
			// The close button stays at zero scale until a zoom-in grows it.
			btnClose.transform.localScale = new Vector3(0f, 0f, 1f);
			
			Messenger.AddListener(Events.UI_BAGCLOSE , CloseBag);
		}
		
		private void OnDisable() 
		{
			item.OnClick -= ChangeZoomedState;
			btnClose.OnClick -= ZoomOut;
			
			Messenger.RemoveListener(Events.UI_BAGCLOSE , CloseBag);
		}
		
		private void ZoomOut()
		{
			
			bIsZoomedIn = false;
			
			TweenParms tf = new TweenParms();
			tf.Prop("localPosition", new Vector3(-202.7f, 46.26f, 0));
			tf.Prop("localRotation", Quaternion.Euler(0, 0, 4.15f));
			tf.Prop("localScale", new Vector3(0.4f, 0.4f, 1f));
			HOTween.To(transform, 0.5f, tf);
			
			// Stops any close-button tween still running, so the two scale tweens don't overlap.
			HOTween.Kill(btnClose.transform);
			
			TweenParms ttf = new TweenParms();
			ttf.Prop("localScale", new Vector3(0f, 0f, 1f));
			HOTween.To(btnClose.transform, 0.25f, ttf);
			
			Messenger.Broadcast(Events.UI_SCHOOL_ZOOMED_OUT);
			
			item.gameObject.SetActive(true);
		}
		
		void CloseBag()
		{
			TweenParms tf = new TweenParms();
			tf.Prop("position", tBagObject.transform.position);
			tf.Prop("localScale", new Vector3(0f, 0f, 1f));
			// Hide runs only after the shrink finishes; deactivating then triggers OnDisable,
			// which drops the listeners.
			tf.OnComplete(Hide);
			HOTween.To(transform, 0.1f, tf);
		}
		
		void Hide()
		{
			Messenger.Broadcast(Events.UI_BAGCLOSE_FINISHED_ANIM);
			gameObject.SetActive(false);
		}
		
		private void ChangeZoomedState()
		{
			if( !bIsZoomedIn )
			{
				bIsZoomedIn = true;
				
				item.gameObject.SetActive(false);
				
				TweenParms tf = new TweenParms();
				tf.Prop("localPosition", new Vector3(0f, 0f, -18f));
				tf.Prop("localRotation", Quaternion.Euler(0, 0, 0));
				tf.Prop("localScale", new Vector3(1f, 1f, 1f));
				HOTween.To(transform, 0.5f, tf);
				
				HOTween.Kill(btnClose.transform);
				
				TweenParms ttf = new TweenParms();
				ttf.Prop("localScale", new Vector3(1f, 1f, 1f));
				// The delay equals the 0.5-second zoom, so the button appears once the panel is
				// full size.
				ttf.Delay(0.5f);
				HOTween.To(btnClose.transform, 0.25f, ttf);
				
				Messenger.Broadcast(Events.UI_SCHOOL_ZOOMED_IN);
			}
		}
		
		public void UpdateAbercrombiePosition( Vector2 vPos)
		{
			
			UpdateIconPosition(tAbercrombie , vPos);
		}
		
		
		
		public void UpdatePlayerPosition( Vector2 vPos )
		{
			UpdateIconPosition(tPlayer, vPos);
		}
		
		public void UpdateIconPosition(Transform tIcon, Vector2 vPos)
		{
			// Mathf.Lerp clamps t to 0..1. For vPos (0.5, 0.5), x = -309 + 0.5 × 513 = -52.5 and y
			// = -114 + 0.5 × 310 = 41.
			var xPos = Mathf.Lerp(-309, 204, vPos.x);
			var yPos =  Mathf.Lerp(-114, 196, vPos.y);
			
			tIcon.localPosition = new Vector3(xPos, yPos, -0.4f);
		}
		
	}
}
