/*
 * Rotates target toward rotationTo while the tk2dUIItem is held down and back to rotationFrom on
 * release, each with a 0.3-second HOTween tween; on enable the target snaps to rotationFrom.
 */
using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX
{
	public class UIBtnHand : MonoBehaviour {
		
		private tk2dUIItem item;
		public Transform target;
		public Vector3 rotationFrom;
		public Vector3 rotationTo;
		
		private void OnEnable() 
		{
			// Fetched on every enable, so a tk2dUIItem must be on this GameObject.
			item = GetComponent<tk2dUIItem>();
			
			item.OnDown += HandleOnDown;
			item.OnUp   += HandleOnUp;
			
			//--
			target.localRotation = Quaternion.Euler(rotationFrom);
		}
		
		private void OnDisable() 
		{
			item.OnDown -= HandleOnDown;
			item.OnUp   -= HandleOnUp;
		}
	
		private void HandleOnUp()
		{
			TweenParms tf = new TweenParms();
			tf.Prop("localRotation", Quaternion.Euler(rotationFrom));
			// Time-scale independent, so the tilt still animates when Time.timeScale is 0.
			tf.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			
			HOTween.To( target, 0.3f, tf );
		}

		private void HandleOnDown()
		{
			TweenParms tf = new TweenParms();
			tf.Prop("localRotation", Quaternion.Euler(rotationTo));
			tf.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			
			HOTween.To( target, 0.3f, tf );
		}
	}
}
