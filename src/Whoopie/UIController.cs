// Bridges the shell's pause, how-to, countdown and restart events to the ride's main loop.
using UnityEngine;

namespace Whoopie
{
	public class UIController : MonoBehaviour
	{
		/// <summary>
		/// Each listener added here has a matching removal in OnDestroy with the same method;
		/// removal matches by target and method, so a handler added without its removal stays in
		/// the shared table after this controller is destroyed.
		/// </summary>
		void Awake()
		{
			Messenger.AddListener(Events.GAME_PAUSE, HandlePause);
			Messenger.AddListener(Events.GAME_UNPAUSE, HandleUnpause);
			Messenger.AddListener(Events.HIDE_HOW_TO_SCREEN, HandleHideHowTo);
			Messenger.AddListener(Events.MINI_GAME_FINISH_COUNTDOWN, HandleCountdownFinished);
			Messenger.AddListener(Events.RESTART_GAME, HandleRestart);
		}

		void OnDestroy()
		{
			Messenger.RemoveListener(Events.GAME_PAUSE, HandlePause);
			Messenger.RemoveListener(Events.GAME_UNPAUSE, HandleUnpause);
			Messenger.RemoveListener(Events.HIDE_HOW_TO_SCREEN, HandleHideHowTo);
			Messenger.RemoveListener(Events.MINI_GAME_FINISH_COUNTDOWN, HandleCountdownFinished);
			Messenger.RemoveListener(Events.RESTART_GAME, HandleRestart);
		}

		void HandlePause()
		{
			// Every handler goes through Globals.g_mainLoop, so it has to be set before any of
			// these events is broadcast.
			Globals.g_mainLoop.SetState(GameState.kPaused);
		}

		void HandleUnpause()
		{
			Globals.g_mainLoop.HandleUnpause();
		}

		void HandleHideHowTo()
		{
			Globals.g_mainLoop.HandleHideHowToPlay();
		}

		void HandleCountdownFinished()
		{
			// The end of the countdown is what moves the ride into play.
			Globals.g_mainLoop.SetState(GameState.kInPlay);
		}

		void HandleRestart()
		{
			// Restart reloads the whole Whoopie level rather than resetting state; OnDestroy then
			// removes these listeners with the old objects.
			Application.LoadLevel("Whoopie");
		}
	}
}
