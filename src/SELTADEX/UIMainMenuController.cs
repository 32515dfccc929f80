/*
 * Switches the main menu between its screens in response to Messenger events. The show events for
 * achievements, about and how-to bring in that screen, and each matching hide event returns to the
 * main menu. Main-menu screens are switched on or off instantly and only when forced. Every other
 * screen slides in or out and is deactivated when its slide-out ends. Enabling also reapplies the
 * stored audio settings so that SoundManager's mute state matches them.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuController : MonoBehaviour {

		/// <summary>
		/// Set on each enable, so it refers to the most recently enabled controller.
		/// </summary>
		public static UIMainMenuController Instance;

		public UIScreen[] Screens;

		public bool bMainMenu;


		void OnEnable()
		{
			Instance = this;

			Messenger.AddListener( Events.HIDE_ACHIEVEMENTS, ShowMainMenu );
			Messenger.AddListener( Events.SHOW_ACHIEVEMENTS, ShowAchievements );
			Messenger.AddListener( Events.SHOW_ABOUT, ShowAbout );
			Messenger.AddListener( Events.HIDE_ABOUT, ShowMainMenu );
			Messenger.AddListener( Events.SHOW_HOW_TO_SCREEN, ShowHowTo );
			Messenger.AddListener( Events.HIDE_HOW_TO_SCREEN, ShowMainMenu );

			// With bMainMenu false, the screens stay as placed until an event arrives.
			if( bMainMenu )
			{
				ShowMainMenu();
			}

			// Writing back the value just read leaves the stored setting unchanged but runs the
			// SoundManager mute call in SetSettingsOption. For example, a stored 0 for eMusicAudio
			// reads as false and calls MuteMusic(true).
			DataStorage.SetSettingsOption( EnumOptionType.eMusicAudio, DataStorage.GetSettingsOption( EnumOptionType.eMusicAudio ) );
			DataStorage.SetSettingsOption( EnumOptionType.eMusicFX, DataStorage.GetSettingsOption( EnumOptionType.eMusicFX ) );
		}

		void OnDisable()
		{
			Messenger.RemoveListener( Events.HIDE_ACHIEVEMENTS, ShowMainMenu );
			Messenger.RemoveListener( Events.SHOW_ACHIEVEMENTS, ShowAchievements );
			Messenger.RemoveListener( Events.SHOW_ABOUT, ShowAbout );
			Messenger.RemoveListener( Events.HIDE_ABOUT, ShowMainMenu );
			Messenger.RemoveListener( Events.SHOW_HOW_TO_SCREEN, ShowHowTo );
			Messenger.RemoveListener( Events.HIDE_HOW_TO_SCREEN, ShowMainMenu );
		}
		
		public void ShowMainMenu()
		{
			Messenger.Broadcast( Events.UI_SHOW_COMMON, MessengerMode.DONT_REQUIRE_LISTENER );
			SetScreen( EnumUIScreen.eMainMenuBeckyBlitz, true );
		}

		public void ShowHowTo()
		{
			Debug.Log( "---- SHOW HOW TO" );
			SetScreen( EnumUIScreen.eHowTo );
		}

		public void ShowAchievements()
		{
			SetScreen( EnumUIScreen.eAchievements );
		}

		public void ShowAbout()
		{
			SetScreen( EnumUIScreen.eAbout );
		}

		void SetScreen( EnumUIScreen eScreen )
		{
			SetScreen( eScreen, false );
		}

		/// <summary>
		/// Example: ShowHowTo passes eHowTo without force, so the how-to screen slides in, the
		/// about and achievements screens slide out, and both main-menu screens keep their state.
		/// ShowMainMenu forces eMainMenuBeckyBlitz, so it is activated, eMainMenu is deactivated,
		/// and every other screen slides out.
		/// </summary>
		void SetScreen( EnumUIScreen eScreen, bool bForce )
		{
			for( int i=0;i<Screens.Length;i++ )
			{
				if( Screens[i].screenType == eScreen )
				{
					if( Screens[i].screenType == EnumUIScreen.eMainMenu || Screens[i].screenType == EnumUIScreen.eMainMenuBeckyBlitz )
					{
						if( bForce )
						{
							Screens[i].gameObject.SetActive( true );
						}
					}
					else
					{
						Transition( Screens[i], true, Screens[i].transform );
					}
				}
				else
				{
					if( Screens[i].screenType == EnumUIScreen.eMainMenu || Screens[i].screenType == EnumUIScreen.eMainMenuBeckyBlitz )
					{
						if( bForce )
						{
							Screens[i].gameObject.SetActive( false );
						}
					}
					else
					{
						// Every screen that isn't selected gets a slide-out, whether or not it is
						// showing.
						Transition( Screens[i], false, Screens[i].transform );
					}
				}
			}
		}

		void Transition( UIScreen screen, bool bTransitionIn, Transform tTransform )
		{
			if( bTransitionIn )
			{
				tTransform.gameObject.SetActive( true );
				
				if( screen.screenType != EnumUIScreen.eAchievements )
				{
					// Snaps to x=1000 first, keeping z, so the slide always starts from the same
					// offset.
					tTransform.localPosition = new Vector3( 1000, 0, tTransform.localPosition.z );
					Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
					tParms.Prop( "localPosition", new Vector3( 0, 0, tTransform.localPosition.z ) );
					tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
					
					Holoville.HOTween.HOTween.To( tTransform, 0.5f, tParms );
				}
				else
				{
					// The achievements screen uses a vertical offset of y=600 instead.
					tTransform.localPosition = new Vector3( 0, 600, tTransform.localPosition.z );
					Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
					tParms.Prop( "localPosition", new Vector3( 0, 0, tTransform.localPosition.z ) );
					tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
					
					Holoville.HOTween.HOTween.To( tTransform, 0.5f, tParms );
				}
			}
			else
			{
				if( screen.screenType != EnumUIScreen.eAchievements )
				{
					Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
					tParms.Prop( "localPosition", new Vector3( 1000, 0, tTransform.localPosition.z ) );
					tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
					// The transform is passed as the callback parameter so that HideObject knows
					// which screen to deactivate after the 0.5s slide.
					tParms.OnComplete( HideObject, tTransform );
					
					Holoville.HOTween.HOTween.To( tTransform, 0.5f, tParms );
				}
				else
				{
					Holoville.HOTween.TweenParms tParms = new Holoville.HOTween.TweenParms();
					tParms.Prop( "localPosition", new Vector3( 0, 600, tTransform.localPosition.z ) );
					tParms.OnComplete( HideObject, tTransform );
					tParms.UpdateType( Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate );
					
					Holoville.HOTween.HOTween.To( tTransform, 0.5f, tParms );
				}
			}
		}
		
		void HideObject( Holoville.HOTween.TweenEvent p_callbackData )
		{
			// Does nothing when no parameter was passed or the parameter isn't a Transform.
			if( p_callbackData.parms.Length > 0 )
			{
				Transform tTransform = p_callbackData.parms[0] as Transform;
				if( tTransform != null )
				{
					tTransform.gameObject.SetActive( false );
				}
			}
		}
	}
}
