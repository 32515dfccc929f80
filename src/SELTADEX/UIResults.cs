/*
 * Runs the mini-game results panel. SHOW_MINIGAME_RESULTS fills it with per-game art, a win or
 * lose header and buttons, saves a new best score, and slides the page and two buttons on screen.
 * HIDE_MINIGAME_RESULTS slides them off and deactivates them when the page tween ends. OnEnable
 * sets up the inactive, off-screen state a show starts from, and all tweens ignore Time.timeScale.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace SELTADEX
{
    public class UIResults : MonoBehaviour
    {
        public tk2dTextMesh txtScore;
        public tk2dTextMesh txtBestScore;
        public tk2dTextMesh txtBestScoreShadow;
        public GameObject gWinHeader;
        public GameObject gLoseHeader;
        public GameObject gBtnContinue;
        public GameObject gBtnTryAgain;
        public GameObject gResultsPage;
        /// <summary>
        /// Paired on- and off-screen local positions for the page and both buttons; the off-screen
        /// ones are applied in OnEnable and the on-screen ones only through the show tweens.
        /// </summary>
        public Vector3 vOnScreenLoc;
        public Vector3 vOffScreenLoc;
        public Vector3 vOnScreenBtnMain;
        public Vector3 vOffScreenBtnMain;
        public Vector3 vOnScreenBtnSkip;
        public Vector3 vOffScreenBtnSkip;
        public GameObject gBtnMainMenu;
        public GameObject gBtnSkip;

        public GameObject gWinBecky;
        public GameObject gWinRap;
        public GameObject gWinPinball;
        public GameObject gWinRide;

        public GameObject gLoseBecky;
        public GameObject gLoseRap;
        public GameObject gLosePinball;
        public GameObject gLoseRide;


        /// <summary>
        /// Besides subscribing, places the inactive objects at their off-screen positions so the
        /// first show slides in from there.
        /// </summary>
        void OnEnable()
        {
            Messenger<bool, int, EnumMiniGames>.AddListener(Events.SHOW_MINIGAME_RESULTS, ShowMiniGameResultsScreen);
            Messenger.AddListener(Events.HIDE_MINIGAME_RESULTS, HideMiniGameResultsScreen);
            gResultsPage.SetActive(false);
            gBtnSkip.SetActive(false);
            gBtnMainMenu.SetActive(false);

            gResultsPage.transform.localPosition = vOffScreenLoc;
            gBtnMainMenu.transform.localPosition = vOffScreenBtnMain;
            gBtnSkip.transform.localPosition = vOffScreenBtnSkip;
        }

        void OnDisable()
        {
            Messenger<bool, int, EnumMiniGames>.RemoveListener(Events.SHOW_MINIGAME_RESULTS, ShowMiniGameResultsScreen);
            Messenger.RemoveListener(Events.HIDE_MINIGAME_RESULTS, HideMiniGameResultsScreen);
        }

        void ShowMiniGameResultsScreen(bool bWin, int iScore, EnumMiniGames eMinigame)
        {

            // Enables both the win and the lose art of the selected game and turns off the other
            // three games' art; any other enum value leaves all eight as they were.
            switch (eMinigame)
            {
                case EnumMiniGames.eBeckysBlitz:
                    {
                        gWinBecky.SetActive(true);
                        gLoseBecky.SetActive(true);
                        gWinRap.SetActive(false);
                        gLoseRap.SetActive(false);
                        gWinPinball.SetActive(false);
                        gLosePinball.SetActive(false);
                        gWinRide.SetActive(false);
                        gLoseRide.SetActive(false);
                        break;
                    }
                case EnumMiniGames.ePinballWhizzer:
                    {
                        gWinBecky.SetActive(false);
                        gLoseBecky.SetActive(false);
                        gWinRap.SetActive(false);
                        gLoseRap.SetActive(false);
                        gWinPinball.SetActive(true);
                        gLosePinball.SetActive(true);
                        gWinRide.SetActive(false);
                        gLoseRide.SetActive(false);
                        break;
                    }
                case EnumMiniGames.eRapBattle:
                    {
                        gWinBecky.SetActive(false);
                        gLoseBecky.SetActive(false);
                        gWinRap.SetActive(true);
                        gLoseRap.SetActive(true);
                        gWinPinball.SetActive(false);
                        gLosePinball.SetActive(false);
                        gWinRide.SetActive(false);
                        gLoseRide.SetActive(false);
                        break;
                    }
                case EnumMiniGames.eRideLikeTheWind:
                    {
                        gWinBecky.SetActive(false);
                        gLoseBecky.SetActive(false);
                        gWinRap.SetActive(false);
                        gLoseRap.SetActive(false);
                        gWinPinball.SetActive(false);
                        gLosePinball.SetActive(false);
                        gWinRide.SetActive(true);
                        gLoseRide.SetActive(true);
                        break;
                    }
            } 

            // bWin picks the header and the button: Continue on a win, Try Again on a loss. The
            // main-menu button is shown either way.
            gWinHeader.SetActive(bWin);
            gLoseHeader.SetActive(!bWin);
            gBtnContinue.SetActive(bWin);
            gBtnTryAgain.SetActive(!bWin);
            gBtnMainMenu.SetActive(true);

            txtScore.text = iScore.ToString("D5");

            // Only a strictly higher score is saved, e.g. 1200 over a record of 900 saves 1200 and
            // shows "01200"; a tie writes nothing. The best text is re-read from storage after the
            // save.
            int iScoreRecord =  DataStorage.GetMiniGameScore(eMinigame);
            if (iScore > iScoreRecord)
            {
                DataStorage.SetMiniGameScore(eMinigame, iScore);
            }
            txtBestScore.text = DataStorage.GetMiniGameScore(eMinigame).ToString("D5");
            txtBestScoreShadow.text = txtBestScore.text;


            // Activated before the tweens so the slide-in is visible; the page takes 0.75 s and
            // the buttons 0.5 s.
            gResultsPage.SetActive(true);

			TweenParms parm = new TweenParms();
			parm.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			parm.Prop("localPosition", vOnScreenBtnMain);
            HOTween.To(gBtnMainMenu.transform, 0.5f, parm);

			parm = new TweenParms();
			parm.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			parm.Prop("localPosition", vOnScreenBtnSkip);
			HOTween.To(gBtnSkip.transform, 0.5f, parm);

            parm = new TweenParms();
			parm.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			parm.Prop("localPosition", vOnScreenLoc);
            HOTween.To(gResultsPage.transform, 0.75f, parm);

        }

        /// <summary>
        /// Slides everything back off screen. FinishedHiding hangs on the page tween, the longest
        /// at 0.75 s, so deactivation comes after the 0.5 s button tweens have ended.
        /// </summary>
        void HideMiniGameResultsScreen()
        {
			TweenParms parm = new TweenParms();
			parm.OnComplete(FinishedHiding);
			parm.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			parm.Prop("localPosition", vOffScreenLoc);
			HOTween.To(gResultsPage.transform, 0.75f, parm);

			parm = new TweenParms();
			parm.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			parm.Prop("localPosition", vOffScreenBtnSkip);
			HOTween.To(gBtnSkip.transform, 0.5f, parm);

			parm = new TweenParms();
			parm.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			parm.Prop("localPosition", vOffScreenBtnMain);
			HOTween.To(gBtnMainMenu.transform, 0.5f, parm);
        }

        /// <summary>
        /// Returns the panel to the inactive state OnEnable sets up, ready for the next show.
        /// </summary>
        void FinishedHiding()
        {
            gResultsPage.SetActive(false);
            gBtnSkip.SetActive(false);
            gBtnMainMenu.SetActive(false);
        }
        

    }
}
