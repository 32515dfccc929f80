/*
 * Results-screen button that broadcasts UI_MINI_GAME_PLAY_AGAIN, then hides the results screen
 * through UIController.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIBtnPlayAgain : btnMainMenu
    {
        protected override void HandleOnClick()
        {
            Messenger.Broadcast(Events.UI_MINI_GAME_PLAY_AGAIN, MessengerMode.DONT_REQUIRE_LISTENER);

            UIController.HideResultsScreen();
        }
    }
}
