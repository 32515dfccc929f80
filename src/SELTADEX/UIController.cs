using UnityEngine;

namespace SELTADEX
{
    // Class to contain public methods for the UI, this is NOT a monobehavior, this class is utilized to allow you to use the same
    // methods instead of having to go Messenger.Broadcast(Events.UI_EVENT_NAME); 
    public static class UIController
    {
        // **************
        // RESULT SCREEN
        // **************
        public static void ShowResultsScreen(bool bDidWin, int iScore, EnumMiniGames eGame)
        {
            // Hide UI items that we don't want to view at the time of the results screen being shown.
            Messenger.Broadcast(Events.UI_HIDE_COMMON);

            // Show the results screen.
            Messenger<bool, int, EnumMiniGames>.Broadcast(Events.SHOW_MINIGAME_RESULTS, bDidWin, iScore, eGame);

			// The minigame UI items are hidden after the results screen is requested.
			// HideResultsScreen undoes each of these three steps.
			Messenger.Broadcast(Events.HIDE_MINIGAME_UI_ITEMS);
        }

        /// <summary>
        /// Mirrors ShowResultsScreen: shows the common UI, hides the results, and restores the
        /// minigame UI items.
        /// </summary>
        public static void HideResultsScreen()
        {
            // Show our UI that is hidden during the results screen.
            Messenger.Broadcast(Events.UI_SHOW_COMMON);

            // Hide the results screen.
            Messenger.Broadcast(Events.HIDE_MINIGAME_RESULTS);
			
			Messenger.Broadcast(Events.SHOW_MINIGAME_UI_ITEMS);
        }

        // **************
        // SUBTITLES
        // **************

        // Show a message in the subtitle area.
        public static void ShowSubtitle(string sMessage, EnumCharacter eCharacter, float fTimeToShow)
        {
            // fTimeToShow is passed on unchanged. This class does not check its range.
            Messenger<string, EnumCharacter, float>.Broadcast(Events.SHOW_SUBTITLE, sMessage, eCharacter, fTimeToShow);
        }

        // Hide the subtitle area.
        public static void HideSubtitle()
        {
            Messenger.Broadcast(Events.HIDE_SUBTITLE);
        }

        // **************
        // ACHIEVEMENTS
        // **************

        // Show the achievement area.
        public static void ShowAchievement(string achievementID)
        {
            // Only the achievement ID is sent. Listeners decide what to display for it.
            Messenger<string>.Broadcast(Events.SHOW_ACHIEVEMENT_NOTIFICATION, achievementID);
        }

        // Hide the achievement area.
        public static void HideAchievement()
        {
            Messenger.Broadcast(Events.HIDE_ACHIEVEMENT_NOTIFICATION);
        }

        // **************
        // NOTIFICATIONS
        // **************

        // Show a notification popup
        public static void ShowNotificationPopup(string sMessage, float fTime)
        {
            // A fTime of zero keeps the popup up until HideNotificationPopup is called. Any other
            // value hides it after that many seconds.
            Messenger<string, float>.Broadcast(Events.SHOW_NOTIFICATION, sMessage, fTime);            
        }

        // Hide the notification popup
        public static void HideNotificationPopup()
        {
            Messenger.Broadcast(Events.HIDE_NOTIFICATION);
        }

        // **************
        // MINI GAME UI
        // **************

        // The lockpick game UI allows access for the game designer to show specific loot that the player is going to obtain from the specific mini game,
        // this would also include any health drains, also the UI holds tally that contains how much loot the player has stored up.
        public static void ShowMiniGameScreen(EnumMiniGames eMiniGame)
        {
            // Only the enum is sent. Listeners decide which minigame layout to show.
            Messenger<EnumMiniGames>.Broadcast(Events.UI_SHOW_MINIGAME, eMiniGame);
        }

        public static void HideMiniGameScreen()
        {
            Messenger.Broadcast(Events.UI_HIDE_MINIGAME);
        }

        // Update the score in the mini game UI
        public static void SetMiniGameScore(EnumMiniGames eMiniGame, int iScore)
        {
            // No MessengerMode is passed here, unlike the button broadcasts, so this call depends
            // on whatever the default mode expects of listeners.
            Messenger<EnumMiniGames, int>.Broadcast(Events.UI_MINI_GAME_UPDATE_SCORE, eMiniGame, iScore);
        }

        // Load the main level
        public static void LoadLevel(string sLevelName)
        {
            // This only sends a request. UILoadingScreen does the loading and ignores the request
            // while its screen is already showing.
            Messenger<string>.Broadcast(Events.SHOW_LOADING_SCREEN, sLevelName);
        }

        // Show the confirmation screen
        public static void ShowConfirmationScreen(UIConfirmScreen.ConfirmScreenType eScreenType)
        {
            // The screen type is passed through. The confirm screen decides its own text and
            // actions from it.
            Messenger<UIConfirmScreen.ConfirmScreenType>.Broadcast(Events.SHOW_CONFIRM_SCREEN, eScreenType);
        }

        // Hide the confirmation screen
        public static void HideConfirmationScreen()
        {
            Messenger.Broadcast(Events.HIDE_CONFIRM_SCREEN);
        }

        // Update the bar that appears when you are doing CPR or applying Coke to the principals lips
        public static void SetMiniGameValueBar(float fValue)
        {
            Messenger<float>.Broadcast(Events.MINI_GAME_BAR_UPDATE, fValue);
        }

        // Call this when the button is pressed note that you need to make sure that you have the score set first!
        public static void FlashMiniGameScore()
        {
            Messenger.Broadcast(Events.MINI_GAME_SCORE_FLASH);
        }

        // Make the mini game characters start doing hte dance
        public static void PlayMiniGameSparkles()
        {
            Messenger.Broadcast(Events.MINI_GAME_SCORE_SPARKLES);
        }

        // Start the countdown for the game, this will country down number 3,2,1 and then trigger the timer to start
        public static void StartMiniGameCountdown()
        {
            Messenger.Broadcast(Events.MINI_GAME_START_COUNTDOWN);
        }
    }
}
