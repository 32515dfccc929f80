/*
 * Base class for animated main-menu buttons. On enable it wires the tk2dUIItem click, press and
 * hover events, then calls the SetInitialState and AnimateIn hooks so subclasses can place the
 * button and slide it in. Pressing tweens gDownObject between two local positions, hovering scales
 * gScaleObject, and clicks go to the virtual HandleOnClick.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuBtn : MonoBehaviour, IUIAnimator {

		public float AnimationTime;
		public GameObject gDownObject;
		public Vector3 vDownPosition;
		public Vector3 vNormalPosition;

		public GameObject gScaleObject;

		tk2dUIItem item;

		void OnEnable()
		{
			// The item is fetched once and reused. The subscriptions below have no null check, so
			// the GameObject must have a tk2dUIItem.
			if( item == null )
			{
				item = GetComponent<tk2dUIItem>();	
			}

			item.OnClick += HandleOnClick;
			item.OnDown += HandleOnDown;
			item.OnUp += HandleOnUp;
			item.OnHoverOver += OnHoverOver;
			item.OnHoverOut += OnHoverOut;

			// SetInitialState runs before AnimateIn so that the tween starts from the subclass's
			// starting position.
			SetInitialState();

			AnimateIn();

			// Defaults the hover target to this GameObject. This runs after AnimateIn but before
			// any hover event can arrive.
			if( gScaleObject==null )
			{
				gScaleObject = gameObject;
			}
		}

		protected virtual void SetInitialState()
		{
		}

		void OnDisable()
		{
			if( item != null )
			{
				item.OnClick -= HandleOnClick;
				item.OnHoverOver -= OnHoverOver;
				item.OnHoverOut -= OnHoverOut;
				item.OnDown -= HandleOnDown;
				item.OnUp -= HandleOnUp;
			}
		}

		void HandleOnDown()
		{
			if( gDownObject!=null )
			{
				Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
				tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
				tParms.Prop( "localPosition", vDownPosition );
				Holoville.HOTween.HOTween.To( gDownObject.transform, 0.2f, tParms );
			}
		}

		void HandleOnUp()
		{
			if( gDownObject!=null )
			{
				Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
				tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
				tParms.Prop( "localPosition", vNormalPosition );
				Holoville.HOTween.HOTween.To( gDownObject.transform, 0.2f, tParms );
			}
		}

		void OnHoverOut()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			tParms.Prop("localScale", Vector3.one*1f );

			Holoville.HOTween.HOTween.To( gScaleObject.transform, 0.1f, tParms );
		}

		void OnHoverOver()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			tParms.Prop("localScale", new Vector3( 1.05f, 1.05f, 1f ) );
			
			Holoville.HOTween.HOTween.To( gScaleObject.transform, 0.1f, tParms );
		}

		protected virtual void HandleOnClick()
		{
		}

		public virtual void AnimateIn()
		{
		}

		public virtual void AnimateOut()
		{
		}
	}
}
