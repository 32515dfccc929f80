/*
 * Quit on the confirm popup: it loads the main menu through UIController, then hides the
 * confirmation screen. The base click handling is not called.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIConfirmScreenQuitBtn : UIMainMenuBtn 
{

	//================================================================================================
	protected override void HandleOnClick ()
	{
		UIController.LoadLevel (LevelNames.MAIN_MENU);
		UIController.HideConfirmationScreen ();
	}
}
}//- namespace
