/*
 * Top-level game state for the rap battle. Start either shows the how-to screen paused or begins
 * the 3-2-1 countdown, and SetState does the entry work for each state. Leaving the countdown for
 * kInPlay starts a round on the camera, cards and screen texts. CardController calls ShowWinner,
 * which aims the camera, animates the winner and moves on to the Becky shot four seconds later.
 * Pausing stores the current state in prePausedState and stops time; unpausing restores both.
 */
using UnityEngine;
using System.Collections;
using SELTADEX;
using PathologicalGames;

namespace RapBattle
{
    public class MainLoop : MonoBehaviour
    {
        public float score;
        [SerializeField] public GameState gameState;
        float stateTimer;
        public GameState prePausedState;
        [SerializeField]
        public Camera mainCam;
        [SerializeField]
        GameObject floatyScorePrefab;

        public int scoreFlashAmount;

        /// <summary>
        /// started321 records that the countdown has begun; beckyTurned is set once the countdown
        /// has run for more than two seconds.
        /// </summary>
        public bool started321 = false;
        public bool beckyTurned = false;

        void Awake()
        {
            Globals.g_mainLoop = this;
        }


        void Start()
        {
            Gardadex_Utils.Log("MainLoop - Start");
            score = 0;

            started321 = false;

            SELTADEX.UIController.ShowMiniGameScreen(SELTADEX.EnumMiniGames.eRapBattle);

            // With how-to enabled, the game pauses in kShowingHowToPlayAtStart until
            // HandleHideHowToPlay. Otherwise the countdown starts at once, with gameState assigned
            // directly rather than through SetState. That skips SetState's wide camera and
            // instruction text.
            if (Singleton<RapBattleManager>.Instance.showHowToUI)
            {
                Gardadex_Utils.Log("MainLoop - SHOW HOW TO");

                Messenger.Broadcast(Events.SHOW_HOW_TO_SCREEN, MessengerMode.DONT_REQUIRE_LISTENER);
                Messenger.Broadcast(Events.GAME_PAUSE);
                SetState(GameState.kShowingHowToPlayAtStart);
            }
            else
            {
                Gardadex_Utils.Log("MainLoop - SHOW 3-2-1");
                beckyTurned = false;
                stateTimer = 0.0f;
                gameState = GameState.kDoing321;
                Messenger.Broadcast(Events.MINI_GAME_START_COUNTDOWN,MessengerMode.DONT_REQUIRE_LISTENER);
                started321 = true;
                Time.timeScale = 1;
            }
        }

        public void AddScore(float howMuch)
        {
            score += howMuch;
            SELTADEX.UIController.SetMiniGameScore(SELTADEX.EnumMiniGames.eRapBattle, (int)score);
        }

        public void AddFloatyScore(int whichScore, Vector3 where, Vector3 speed)
        {
            // Spawns a pooled score from the FloatyScores pool; the vertical part of speed is
            // dropped and the type is fixed to k200.
            Transform floatyScore = PoolManager.Pools["FloatyScores"].Spawn(floatyScorePrefab.transform);
            floatyScore.GetComponent<FloatyScore>().StartFloatyScore(where, new Vector3(speed.x, 0, speed.z), FloatyScore.FloatyScoreType.k200);		
        }


        /// <summary>
        /// Closing the how-to screen at game start begins the countdown; closing it later resumes
        /// the state saved on pause at normal time.
        /// </summary>
        public void HandleHideHowToPlay()
        {
            if (gameState == GameState.kShowingHowToPlayAtStart)
            {
                SetState(GameState.kDoing321);
            }
            else
            {
                Time.timeScale = 1;
                gameState = prePausedState;
            }
        }

        public void HandleUnpause()
        {
            if (gameState == GameState.kPaused)
            {
                Time.timeScale = 1;
                gameState = prePausedState;
            }
        }

        void Update()
        {
            if (gameState != GameState.kPaused)
            {
                stateTimer += Time.deltaTime;
            }

            if (gameState == GameState.kDoing321 &&
                beckyTurned == false &&
                stateTimer > 2.0f)
            {
                beckyTurned = true;
            }
        }

        public void ShowBeckyDJ()
        {
            Globals.g_rapBattleCameraController.ShowCameraType(eRapBattleCameras.BECKY_MEDIUM);
            Globals.g_characterController.ShowBecky();
            gameState = GameState.kShowingBecky;
        }

        /// <summary>
        /// Will's camera is used for a computer win and Mitchell's for any other result. The Becky
        /// shot follows after four seconds of scaled time, so a pause delays it.
        /// </summary>
        public void ShowWinner()
        {
            eWinnerType winner = RapBattleData.GetWinnerType();

            if (winner == eWinnerType.COMPUTER)
            {
                Globals.g_rapBattleCameraController.ShowCameraType(eRapBattleCameras.WILL_MEDIUM);
            }
            else
            {
                Globals.g_rapBattleCameraController.ShowCameraType(eRapBattleCameras.MITCHELL_MEDIUM);
            }

            Globals.g_characterController.ShowWinner(winner);
            gameState = GameState.kShowingWinner;
            stateTimer = 0;

            StartCoroutine("SetNextStateToBecky");

        }

        IEnumerator SetNextStateToBecky()
        {
            yield return new WaitForSeconds(4);
            ShowBeckyDJ();
        }

        /// <summary>
        /// gameState is assigned after the switch, so the kInPlay case still sees the state being
        /// left. From kDoing321 it starts a round; from elsewhere it only restores time. States
        /// with no case, such as kShowingHowToPlayAtStart, are simply stored.
        /// </summary>
        public void SetState(GameState newState)
        {
            Gardadex_Utils.Log("MainLoop SetState " + newState.ToString());
            switch (newState)
            {
                case GameState.kPaused:
                    prePausedState = gameState;
                    Time.timeScale = 0;
                    break;
                case GameState.kInPlay:
                    if (gameState == GameState.kDoing321)
                    {
                        Globals.g_rapBattleCameraController.ShowCameraType(eRapBattleCameras.TWO_SHOT);
                        Globals.g_cardController.StartNewRound();
                        Globals.g_screenController.StartNewRound();
                    }
                    Time.timeScale = 1;
                    break;
                case GameState.kDoing321:
                    started321 = true;
                    Messenger.Broadcast(Events.MINI_GAME_START_COUNTDOWN);
                    Time.timeScale = 1;
                    Globals.g_rapBattleCameraController.ShowCameraType(eRapBattleCameras.WIDE_SHOT);
                    Globals.g_screenController.StartGame();
                    break;

            }
            gameState = newState;
        }
    }
}
