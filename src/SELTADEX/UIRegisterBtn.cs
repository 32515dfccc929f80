/*
 * Register button that grows from 0.66 to 0.77 scale on hover, shrinks back on hover out, and
 * broadcasts a register event on click.
 */
using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX{
	public class UIRegisterBtn : MonoBehaviour {
		private tk2dUIItem item;
		void OnEnable()
		{
			item = GetComponent<tk2dUIItem>();
			item.OnHoverOut +=OnHoverOut;
			item.OnHoverOver +=OnHoverOver;
			item.OnClick +=OnClick;
		}
		
		void OnHoverOut()
		{
			TweenParms localScale = new TweenParms ();
			// Time-scale independent, so hover feedback still animates while the game is paused.
			localScale.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			// Scale z stays at 1 in both states; only x and y change.
			localScale.Prop("localScale", new Vector3(0.66f, 0.66f, 1f));
			HOTween.To(transform, 0.25f, localScale);
		}
		
		void OnHoverOver()
		{
			TweenParms localScale = new TweenParms ();
			localScale.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			localScale.Prop("localScale", new Vector3(0.77f, 0.77f, 1f));
			HOTween.To(transform, 0.25f, localScale);
		}
		
		void OnDisable()
		{
			if(item!=null) //add nullcheck because app quit puts this here.
			{
				item.OnHoverOut -=OnHoverOut;
				item.OnHoverOver -=OnHoverOver;
				item.OnClick -=OnClick;
			}
		}
		
		void OnClick()
		{
			Messenger.Broadcast(Events.UI_REGISTER);
		}
	}
}
