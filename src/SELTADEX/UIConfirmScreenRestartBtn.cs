/*
 * Restart on the confirm popup: it hides the popup, broadcasts RESTART_GAME, then broadcasts an
 * unpause that may have no listener. The base click handling is replaced rather than called.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIConfirmScreenRestartBtn : UIMainMenuBtn 
{

	//================================================================================================
	protected override void HandleOnClick ()
	{
		Messenger.Broadcast (Events.HIDE_CONFIRM_SCREEN);
		Messenger.Broadcast (Events.RESTART_GAME);
		Messenger.Broadcast (Events.GAME_UNPAUSE, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
}//- namespace
