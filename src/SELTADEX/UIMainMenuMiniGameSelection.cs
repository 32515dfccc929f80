/*
 * Menu tile for one minigame that shows a locked or an unlocked version based on the DataStorage
 * unlock flag, and slides in from vAnimateOutPosition on every enable. A click on the locked
 * version broadcasts UI_SHOW_ADVERT with the minigame. A click on the unlocked version loads that
 * minigame's scene.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuMiniGameSelection : MonoBehaviour, IUIAnimator {

		/// <summary>
		/// The field has the same name as its enum type, and in the switch below, names such as
		/// EnumMiniGames.eRapBattle still resolve to enum members.
		/// </summary>
		public EnumMiniGames		EnumMiniGames;
		public GameObject 			gLockedObject;
		public GameObject 			gUnlockedObject;
		public GameObject 			gLockIcon;
		public Vector3 				vAnimateInPosition;
		public Vector3 				vAnimateOutPosition;
		public float 				AnimationTime;

		tk2dUIItem			item;

		void OnEnable()
		{
			if( DataStorage.HasUnlockedMinigame( EnumMiniGames ) )
			{
				gLockedObject.SetActive( false );
				gLockIcon.SetActive( false );
				gUnlockedObject.SetActive( true );

				// The click handler is attached to whichever object is shown, and OnDisable
				// detaches it from that same item.
				item = gUnlockedObject.GetComponent<tk2dUIItem>();
			}
			else
			{
				item = gLockedObject.GetComponent<tk2dUIItem>();
				
				gLockedObject.SetActive( true );
				gLockIcon.SetActive( true );
				gUnlockedObject.SetActive( false );
			}

			if( item != null )
			{
				item.OnClick += OnClick;
			}

			transform.localPosition = vAnimateOutPosition;
			AnimateIn();
		}

		void OnDisable()
		{
			if( item != null )
			{
				item.OnClick -= OnClick;
			}
		}

		void OnClick()
		{
			// The lock state comes from which object is active, not from a fresh DataStorage read,
			// so it reflects the state at the last enable.
			if( gLockedObject.activeSelf )
			{
				Messenger<EnumMiniGames>.Broadcast( Events.UI_SHOW_ADVERT, EnumMiniGames );
			}
			else
			{
				string sLevelName = string.Empty;

				switch( EnumMiniGames )
				{
				case EnumMiniGames.eBeckysBlitz:
					sLevelName = LevelNames.MINIGAME_BECKY;
					break;
				case EnumMiniGames.ePinballWhizzer:
					sLevelName = LevelNames.MINIGAME_WHIZZER;
					break;
				case EnumMiniGames.eRapBattle:
					sLevelName = LevelNames.MINIGAME_RAP;
					break;
				case EnumMiniGames.eRideLikeTheWind:
					sLevelName = LevelNames.MINIGAME_RIDE;
					break;
				}

				UIController.LoadLevel(sLevelName);
			}
		}

		public void AnimateIn()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			tParms.Prop( "localPosition", vAnimateInPosition );
			
			Holoville.HOTween.HOTween.To( transform, AnimationTime, tParms );
		}
		
		public void AnimateOut()
		{
			Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
			tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
			tParms.Prop( "localPosition", vAnimateOutPosition );
			
			Holoville.HOTween.HOTween.To( transform, AnimationTime, tParms );
		}
	}
}
