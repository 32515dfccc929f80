/*
 * Switches the how-to-play panel between one instruction set per minigame and a default set.
 * UI_SHOW_MINIGAME shows only the matching minigame's objects, and UI_HIDE_MINIGAME falls back to
 * gNormal. The panel starts in the default state each time it is enabled.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIHowToPlay : MonoBehaviour {

		public GameObject[] gRap;
		public GameObject[] gWhizzer;
		public GameObject[] gBecky;
		public GameObject[] gRide;
		public GameObject[] gNormal;

		private void OnEnable()
		{
			Messenger<EnumMiniGames>.AddListener( Events.UI_SHOW_MINIGAME, ShowMiniGame );
			Messenger.AddListener( Events.UI_HIDE_MINIGAME, HideMiniGame );
			// Reset on every enable, so a minigame view left from the last time it was active is
			// never shown first.
			HideMiniGame();
		}

		private void OnDisable()
		{
			Messenger<EnumMiniGames>.RemoveListener( Events.UI_SHOW_MINIGAME, ShowMiniGame );
			Messenger.RemoveListener( Events.UI_HIDE_MINIGAME, HideMiniGame );
		}

		void ShowMiniGame( EnumMiniGames eMiniGame )
		{
			Debug.Log( "---- ShowMiniGame" );

			// An enum value with no case here leaves every group as it was.
			switch( eMiniGame )
			{
				case EnumMiniGames.eBeckysBlitz:
				{
					ToggleAll( gRap, false );
					ToggleAll( gWhizzer, false );
					ToggleAll( gRide, false );
					ToggleAll( gBecky, true );
					ToggleAll( gNormal, false );
					break;
				}

				case EnumMiniGames.ePinballWhizzer:
				{
					ToggleAll( gRap, false );
					ToggleAll( gWhizzer, true );
					ToggleAll( gRide, false );
					ToggleAll( gBecky, false );
					ToggleAll( gNormal, false );
					break;
				}

				case EnumMiniGames.eRapBattle:
				{
					ToggleAll( gRap, true );
					ToggleAll( gWhizzer, false );
					ToggleAll( gRide, false );
					ToggleAll( gBecky, false );
					ToggleAll( gNormal, false );
					break;
				}

				case EnumMiniGames.eRideLikeTheWind:
				{
					ToggleAll( gRap, false );
					ToggleAll( gWhizzer, false );
					ToggleAll( gRide, true );
					ToggleAll( gBecky, false );
					ToggleAll( gNormal, false );
					break;
				}
			}
		}

		/// <summary>
		/// Every array and every entry must be assigned, because a null one throws when it is
		/// iterated or toggled.
		/// </summary>
		void ToggleAll( GameObject[] gObjectArray, bool isActive )
		{
			foreach( GameObject gObject in gObjectArray )
			{
				gObject.SetActive( isActive );
			}
		}

		void HideMiniGame()
		{
			ToggleAll( gRap, false );
			ToggleAll( gWhizzer, false );
			ToggleAll( gRide, false );
			ToggleAll( gBecky, false );
			ToggleAll( gNormal, true );
		}
	}
}
