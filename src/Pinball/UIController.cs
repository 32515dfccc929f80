/*
 * Handles game-wide Messenger events for the pinball minigame. A mirror explosion schedules the
 * results screen. The restart events reload the "Pinball" scene. Pause and unpause events change
 * the main loop's state. Listeners are added in Awake and removed in OnDestroy. Start hides the
 * victory text and restart button and hooks the button's release.
 */
using UnityEngine;
using System.Collections;

namespace Pinball 
{
	public class UIController : MonoBehaviour {
		
		[SerializeField] private tk2dUIItem restartBtn;
		[SerializeField] private tk2dTextMesh victoryText;
		
        public UIController()
        {
        }
        void Awake()
        {
            AddListeners();
        }
		void Start()
		{
			victoryText.gameObject.SetActive(false);
			restartBtn.gameObject.SetActive(false);
			restartBtn.OnRelease += OnResartRelease;			
		}
				
		void AddListeners()
		{
			Messenger.AddListener(PinballEvents.MIRROR_EXPLODE, new Callback(HandleMirrorExplode));
			Messenger.AddListener(Events.UI_MINI_GAME_PLAY_AGAIN, new Callback (HandleRestart));
			Messenger.AddListener(Events.GAME_PAUSE, new Callback (HandlePause));
			Messenger.AddListener(Events.GAME_UNPAUSE, new Callback (HandleUnpause));
			// Closing the how-to screen is handled the same way as unpausing, so play or the
			// countdown resumes afterward.
			Messenger.AddListener(Events.HIDE_HOW_TO_SCREEN, new Callback (HandleUnpause));
			Messenger.AddListener(Events.RESTART_GAME, new Callback (HandleRestart));
		} 
		
		void OnDestroy()
		{
			RemoveListeners();
		} 
		
		void RemoveListeners()
		{
			Messenger.RemoveListener(PinballEvents.MIRROR_EXPLODE, new Callback(HandleMirrorExplode));
			Messenger.RemoveListener(Events.UI_MINI_GAME_PLAY_AGAIN, new Callback (HandleRestart));
			Messenger.RemoveListener(Events.GAME_PAUSE, new Callback (HandlePause));
			Messenger.RemoveListener(Events.HIDE_HOW_TO_SCREEN, new Callback (HandleUnpause));
			Messenger.RemoveListener(Events.GAME_UNPAUSE, new Callback (HandleUnpause));
			Messenger.RemoveListener(Events.RESTART_GAME, new Callback (HandleRestart));
		} 
		void HandleMirrorExplode()
		{
			// Started by name, so it can be stopped by name. A scene reload during the 0.3 second
			// wait destroys this object and the coroutine with it.
			StartCoroutine("ShowGameOverSoon");
		}
		
		IEnumerator ShowGameOverSoon()
		{
			yield return new WaitForSeconds(0.3f);
			// The score is cast to int, so any fraction is dropped. For example, 1234.9 is
			// reported as 1234.
			SELTADEX.UIController.ShowResultsScreen(true, (int)Globals.g_mainLoop.score, SELTADEX.EnumMiniGames.ePinballWhizzer);
		}

		void HandleRestart ()
		{
			Application.LoadLevel("Pinball");
		}

		void HandlePause()
		{
			Globals.g_mainLoop.SetState(GameState.kPaused);
		}
		void HandleUnpause()
		{
			Gardadex_Utils.Log("HandleUnpause");
			
			// If the 3-2-1 countdown has not finished, unpausing returns to the countdown state
			// rather than straight to play.
			if (Globals.g_mainLoop.done321 == false)
			{
				Globals.g_mainLoop.SetState(GameState.kDoing321);
			}
			else
			{
				Globals.g_mainLoop.SetState(GameState.kInPlay);
			}
		}

		void OnResartRelease()
		{
		}
	}
} // namespace
