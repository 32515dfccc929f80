/*
 * Shows stage two of the main menu once DataStorage records a started game and stage one
 * otherwise. While enabled, it reloads the in-game scene when RESTART_GAME is broadcast.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuStageController : MonoBehaviour {

		public GameObject gStageOne;
		public GameObject gStageTwo;

		void OnEnable()
		{
			if( DataStorage.HasStartedGame() )
			{
				gStageTwo.SetActive( true );
				gStageOne.SetActive( false );
			}
			else
			{
				gStageTwo.SetActive( false );
				gStageOne.SetActive( true );
			}

			Messenger.AddListener( Events.RESTART_GAME, OnRestart );
		}

		void OnRestart()
		{
			UIController.LoadLevel( LevelNames.IN_GAME );
		}

		void OnDisable()
		{
			Messenger.RemoveListener( Events.RESTART_GAME, OnRestart );
		}




	}
}
