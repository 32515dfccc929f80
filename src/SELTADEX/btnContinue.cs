/*
 * Runs the base click handling first, then closes settings and broadcasts an unpause that may go
 * out with no listener.
 */
using SELTADEX;using UnityEngine;

namespace SELTADEX
{
	public class btnContinue : UIMainMenuBtn {
	
	//================================================================================================
	protected override void HandleOnClick ()
	{
		base.HandleOnClick ();
		Messenger.Broadcast (Events.HIDE_SETTINGS);
		Messenger.Broadcast (Events.GAME_UNPAUSE, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
}//- namespace
