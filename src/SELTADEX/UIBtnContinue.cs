/*
 * Results-screen button that broadcasts UI_MINI_GAME_CONTINUE and then has UIController hide the
 * results screen.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIBtnContinue : btnMainMenu
    {
        protected override void HandleOnClick()
        {
            // Send Message about continuing
            Messenger.Broadcast(Events.UI_MINI_GAME_CONTINUE, MessengerMode.DONT_REQUIRE_LISTENER);

            UIController.HideResultsScreen();
        }
    }
}
