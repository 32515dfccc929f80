/*
 * Start button that loads the in-game scene and records that a game has begun.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuBtnStart : UIMainMenuBtn {

		protected override void HandleOnClick ()
		{
			base.HandleOnClick ();

			UIController.LoadLevel( LevelNames.IN_GAME );
			DataStorage.SetStartedGame();
		}
	}
}
