/*
 * Drives the in-game mini-game overlay from Messenger events. It shows the overlay with the chosen
 * game's panel, hides it, and refreshes the current and best score texts. Subscriptions exist only
 * while the component is enabled. The best score is read from DataStorage here but never written.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIMiniGameController : MonoBehaviour
    {
        public GameObject BeckysBlitz;
        public GameObject PinballWhizzer;
        public GameObject RideLikeTheWind;
        public GameObject Rap;
        public GameObject gMiniGame;
        public tk2dTextMesh txtBestScore;
        public tk2dTextMesh txtBestScoreShadow;
        public tk2dTextMesh txtScore;
        public tk2dTextMesh txtScoreShadow;

        void OnEnable()
        {
            Messenger<EnumMiniGames>.AddListener(Events.UI_SHOW_MINIGAME, ShowMiniGame);
            Messenger<EnumMiniGames, int>.AddListener(Events.UI_MINI_GAME_UPDATE_SCORE, UpdateScore);
            Messenger.AddListener(Events.UI_HIDE_MINIGAME, HideMiniGames);
        }

        void OnDisable()
        {
            Messenger<EnumMiniGames>.RemoveListener(Events.UI_SHOW_MINIGAME, ShowMiniGame);
            Messenger<EnumMiniGames, int>.RemoveListener(Events.UI_MINI_GAME_UPDATE_SCORE, UpdateScore);
            Messenger.RemoveListener(Events.UI_HIDE_MINIGAME, HideMiniGames);
        }

        /// <summary>
        /// Scores are zero-padded to five digits, e.g. 42 shows as "00042". While the running score
        /// exceeds the stored best, the best text mirrors it and MINI_GAME_SCORE_BEAT is broadcast
        /// on every such update, not just the first.
        /// </summary>
        void UpdateScore(EnumMiniGames eGame, int iScore)
        {
            string str = iScore.ToString("D5");
            txtScoreShadow.text = str;
            txtScore.text = str;

            if (iScore > DataStorage.GetMiniGameScore(eGame))
            {
                str = txtScore.text;
                txtBestScoreShadow.text = str;
                txtBestScore.text = str;

                Messenger.Broadcast(Events.MINI_GAME_SCORE_BEAT);
            }
        }

        /// <summary>
        /// Activates the overlay, turns all three panels off, then enables only the requested one;
        /// eRapBattle leaves every panel off.
        /// </summary>
        void ShowMiniGame(EnumMiniGames eMiniGame)
        {
            gMiniGame.SetActive(true);
            BeckysBlitz.SetActive(false);
            PinballWhizzer.SetActive(false);
            RideLikeTheWind.SetActive(false);

            switch (eMiniGame)
            {
                case EnumMiniGames.eBeckysBlitz:
                    {
                        BeckysBlitz.SetActive(true);
                        break;
                    }
                case EnumMiniGames.ePinballWhizzer:
                    {
                        PinballWhizzer.SetActive(true);
                        break;
                    }
                case EnumMiniGames.eRapBattle:
                    {
                        break; 
                    }
                case EnumMiniGames.eRideLikeTheWind:
                    {
                        RideLikeTheWind.SetActive(true);
                        break;
                    }
            }

            // The stored record is shown from the start, before any score update arrives.
            string str = DataStorage.GetMiniGameScore(eMiniGame).ToString("D5");
            txtBestScoreShadow.text = str;
            txtBestScore.text = str;
        }

        void HideMiniGames()
        {
            gMiniGame.SetActive(false);
            BeckysBlitz.SetActive(false);
            PinballWhizzer.SetActive(false);
            RideLikeTheWind.SetActive(false);
        }
    }
}
