/*
 * Button that runs the inherited click handling first, then broadcasts MINI_GAME_SKIP.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIBtnSkipGame : btnMainMenu
    {
        protected override void HandleOnClick()
        {
            base.HandleOnClick();
            Messenger.Broadcast(Events.MINI_GAME_SKIP, MessengerMode.DONT_REQUIRE_LISTENER);

        }
    }
}
