/*
 * Connects the RapBattle screen to Messenger events: Awake subscribes seven handlers and OnDestroy
 * unsubscribes the same seven. Each handler logs and then forwards to the music controller, the
 * main loop or the manager. Restart, reached from either the play-again or the restart event,
 * reloads the RapBattle scene, which destroys this component and so runs the unsubscribe.
 */
using UnityEngine;
using SELTADEX;

namespace RapBattle
{
    public class UIController : MonoBehaviour
    {
        #region public interface

        #endregion

        #region private stuff

        [SerializeField]
        tk2dUIItem restartBtn;

        [SerializeField]
        tk2dTextMesh victoryText;


        void Awake()
        {
            AddListeners();
        }


        // Use this for initialization
        void Start()
        {

        }



        /// <summary>
        /// Handlers are registered in Awake rather than Start, so they are in place before other
        /// scene objects' Start methods broadcast.
        /// </summary>
        void AddListeners()
        {
            Messenger.AddListener(Events.UI_MINI_GAME_PLAY_AGAIN, HandleRestart);
            
            Messenger.AddListener(Events.RESTART_GAME, HandleRestart);
            
            Messenger.AddListener(Events.GAME_PAUSE, HandlePause);

            Messenger.AddListener(Events.GAME_UNPAUSE, HandleUnpause);

            Messenger.AddListener(Events.MINI_GAME_FINISH_COUNTDOWN, HandleCountdownFinished);
            
            // Registered through Messenger<bool> because the handler takes the music flag; removal
            // has to use the same generic form to find it.
            Messenger<bool>.AddListener(Events.TOGGLE_MUSIC, HandleToggleMusic);


            Messenger.AddListener(Events.HIDE_HOW_TO_SCREEN, HandleHideHowTo);
            



        }
        
        
        void OnDestroy()
        {
            RemoveListeners();
        }
        void RemoveListeners()
        {

            Messenger.RemoveListener(Events.UI_MINI_GAME_PLAY_AGAIN, HandleRestart);
            
            Messenger.RemoveListener(Events.GAME_PAUSE, HandlePause);

            Messenger.RemoveListener(Events.GAME_UNPAUSE, HandleUnpause);

            Messenger.RemoveListener(Events.MINI_GAME_FINISH_COUNTDOWN, HandleCountdownFinished);
            
            Messenger<bool>.RemoveListener(Events.TOGGLE_MUSIC, HandleToggleMusic);

            Messenger.RemoveListener(Events.RESTART_GAME, HandleRestart);

            Messenger.RemoveListener(Events.HIDE_HOW_TO_SCREEN, HandleHideHowTo);
        }
        

        void HandleToggleMusic(bool musicOn)
        {
            if (musicOn)
            {
                Globals.g_sfxController.StartMusic();
            }
            else
            {
                Globals.g_sfxController.StopMusic();
            }
        }
        

        void HandleGameOverWin()
        {
            Gardadex_Utils.Log("UIController recieves event - GAME_OVER_WIN");
           
            // The float score is cast to int for the results screen, so 123.7 shows as 123.
            SELTADEX.UIController.ShowResultsScreen(true, (int)Globals.g_mainLoop.score, SELTADEX.EnumMiniGames.eRapBattle);
        }
        void HandleGameOverLose()
        {
            Gardadex_Utils.Log("UIController recieves event - GAME_OVER_LOSE");
           
            SELTADEX.UIController.ShowResultsScreen(false, (int)Globals.g_mainLoop.score, SELTADEX.EnumMiniGames.eRapBattle);

            // Only the losing path also tells the sfx controller.
            Globals.g_sfxController.HandleLoseGame();
        }

        void HandleRestart()
        {

            Gardadex_Utils.Log("UIController recieves event - UI_MINI_GAME_PLAY_AGAIN");
            // Application.LoadLevel replaces the scene, so each load builds a fresh UIController
            // whose Awake subscribes again.
            Application.LoadLevel("RapBattle");
        }


        void HandlePause()
        {
            Gardadex_Utils.Log("UIController recieves event - GAME_PAUSE");
            // Pausing and the end of the countdown only set the main loop's state; this class
            // changes nothing else.
            Globals.g_mainLoop.SetState(GameState.kPaused);
        }

        void HandleCountdownFinished()
        {
            Gardadex_Utils.Log("UIController recieves event - COUNTDOWN_FINISHED");
            Globals.g_mainLoop.SetState(GameState.kInPlay);
        }

        
        void HandleHideHowTo()
        {
            Gardadex_Utils.Log("UIController recieves event - HIDE_HOW_TO_SCREEN");
            // The manager's how-to flag is cleared before the main loop handles the hidden screen.
            Singleton<RapBattleManager>.Instance.showHowToUI = false;

            Globals.g_mainLoop.HandleHideHowToPlay();

        }
        
        void HandleUnpause()
        {
            Gardadex_Utils.Log("UIController recieves event - GAME_UNPAUSE");

            Globals.g_mainLoop.HandleUnpause();
        }
        


        #endregion
    }
}
