/*
 * Continue on the confirm popup: it closes the popup, then broadcasts an unpause that may go out
 * with no listener. The base click handling is not called.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIConfirmScreenContinueBtn : UIMainMenuBtn 
{

	//================================================================================================
	protected override void HandleOnClick ()
	{
		Messenger.Broadcast (Events.HIDE_CONFIRM_SCREEN);
		Messenger.Broadcast (Events.GAME_UNPAUSE, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
}//- namespace
