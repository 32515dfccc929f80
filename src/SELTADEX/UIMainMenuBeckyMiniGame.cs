/*
 * Menu button that loads the scene named in sLevelName when clicked and scales up while hovered.
 * It looks up its tk2dUIItem on every enable and subscribes only if one exists.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuBeckyMiniGame : MonoBehaviour {

		public string sLevelName;

		tk2dUIItem item;

		void OnEnable()
		{
			item = GetComponent<tk2dUIItem>();
			if( item != null )
			{
				item.OnClick += OnClick;
				item.OnHoverOver += OnHoverOver;
				item.OnHoverOut += OnHoverOut;
			}
		}
		
		void OnDisable()
		{
			// Unsubscribes from the item found at the last enable. Without this, the next enable
			// would add the handlers a second time.
			if( item != null )
			{
				item.OnClick -= OnClick;
				item.OnHoverOver -= OnHoverOver;
				item.OnHoverOut -= OnHoverOut;
			}
		}

		void OnClick()
		{
			UIController.LoadLevel( sLevelName );
		}


		void OnHoverOver()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.Prop( "localScale", new Vector3( 1.1f, 1.1f, 1f ) );
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			
			Holoville.HOTween.HOTween.To( transform, 0.1f, tParms );
		}
		
		void OnHoverOut()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.Prop( "localScale", Vector3.one );
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			
			Holoville.HOTween.HOTween.To( transform, 0.1f, tParms );
		}
	}
}
