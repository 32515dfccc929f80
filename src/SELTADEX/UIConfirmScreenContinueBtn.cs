using SELTADEX;using UnityEngine;
namespace SELTADEX
{
/// <summary>
/// Closes the confirm prompt and resumes the game.
/// </summary>
public class UIConfirmScreenContinueBtn : UIMainMenuBtn 
{

	//================================================================================================
	protected override void HandleOnClick ()
	{
		Messenger.Broadcast (Events.HIDE_CONFIRM_SCREEN);
		// Requires a listener, unlike the other unpause broadcasts.
		Messenger.Broadcast (Events.GAME_UNPAUSE);
	}
}
}//- namespace
