/*
 * Bridges the PlayMaker FSM on this GameObject and the Messenger event bus. Start sends the FSM
 * its initialise event after one second. Each public FSMShow method broadcasts a segment's start
 * event and listens for that segment's end. The matching handler removes its listener and sends
 * the FSM the completion event that moves it to the next state. OnDestroy removes all of these
 * listeners.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using HutongGames.PlayMaker;

namespace RapBattle
{
    public class RapBattleFlowController : MonoBehaviour
    {
        private PlayMakerFSM fsm;

        #region FSM string refererences

        /// <summary>
        /// These strings are the names passed to fsm.SendEvent, so they must match the event names
        /// defined in the FSM.
        /// </summary>
        private static string FSM_PLAYER_SELECTED_OPTION = "OnPlayerSelectedOption";
        private static string FSM_SHOW_WINNER_COMPLETE = "OnShowWinnerComplete";
        private static string FSM_SHOW_BATTLE_COMPLETE = "OnShowBattleComplete";
        private static string FSM_AUDIENCE_REACTION_COMPLETE = "OnAudienceReactionComplete";
        private static string FSM_SHOW_BECKY_EXTREME_COMPLETE = "OnShowBeckyExtremeComplete";
        private static string FSM_SHOW_BECKY_MEDIUM_COMPLETE = "OnShowBeckyMediumComplete";
        private static string FSM_INITIALISE_COMPLETE = "OnInitialiseComplete";
        private static string FSM_SHOW_GAME_END = "OnShowGameOver";

        #endregion

        /// <summary>
        /// Every handler uses fsm, so it is fetched before the one-second wait in scaled time.
        /// </summary>
        IEnumerator Start() {
            fsm = GetComponent<PlayMakerFSM>();
            yield return new WaitForSeconds(1);
            fsm.SendEvent(FSM_INITIALISE_COMPLETE);
        }

        /// <summary>
        /// Removes every listener the FSMShow methods may still have registered, for when the
        /// object is destroyed mid-segment.
        /// </summary>
        void OnDestroy()
        {
            Messenger.RemoveListener(Events.RAP_END_ROUND_START, HandleEndRoundStart);
            Messenger.RemoveListener(Events.RAP_END_SHOW_WINNER, HandleEndShowWinner);
            Messenger.RemoveListener(Events.RAP_END_SHOW_BATTLE, HandleEndShowBattle);
            Messenger.RemoveListener(Events.RAP_END_SHOW_AUDIENCE_WIDE, HandleEndShowAudience);
            Messenger.RemoveListener(Events.RAP_END_SHOW_BECKY_EXTREME, HandleEndShowExtreme);
            Messenger.RemoveListener(Events.RAP_END_SHOW_BECKY_MEDIUM, HandleEndShowMedium);
            Messenger.RemoveListener(Events.RAP_END_GAME, HandleEndShowMediumEndGame);
        }

        /// <summary>
        /// The end listener is added after the start broadcast, so the end event must be raised
        /// later, not during the broadcast itself.
        /// </summary>
        public void FSMShowRoundStart()
        {
            Debug.Log("FSMShowRoundStart");
            Messenger.Broadcast(Events.RAP_START_ROUND_START);
            Messenger.AddListener(Events.RAP_END_ROUND_START, HandleEndRoundStart);
		}

        public void FSMShowWinner()
        {
            Debug.Log("FSMShowWinner");
            Messenger.Broadcast(Events.RAP_START_SHOW_WINNER);
            Messenger.AddListener(Events.RAP_END_SHOW_WINNER, HandleEndShowWinner);
        }
        public void FSMShowBattle()
        {
            Debug.Log("FSMShowBattle");
            Messenger.Broadcast(Events.RAP_START_SHOW_BATTLE);
            Messenger.AddListener(Events.RAP_END_SHOW_BATTLE, HandleEndShowBattle);
        }
        public void FSMShowAudienceWide()
        {
            Debug.Log("FSMShowAudienceWide");
            Messenger.Broadcast(Events.RAP_START_SHOW_AUDIENCE_WIDE);
            Messenger.AddListener(Events.RAP_END_SHOW_AUDIENCE_WIDE, HandleEndShowAudience);
        }
        public void FSMShowBeckyExtreme()
        {
            Debug.Log("FSMShowBeckyExtreme");
            Messenger.Broadcast(Events.RAP_START_SHOW_BECKY_EXTREME);
            Messenger.AddListener(Events.RAP_END_SHOW_BECKY_EXTREME, HandleEndShowExtreme);
        }

        /// <summary>
        /// Two outcomes are awaited here: the medium shot ending or the game ending. Whichever
        /// comes first removes both listeners, so the FSM gets only one of the two events.
        /// </summary>
        public void FSMShowBeckyMedium()
        {
            Debug.Log("FSMShowBeckyMedium");
            Messenger.Broadcast(Events.RAP_START_SHOW_BECKY_MEDIUM);
            Messenger.AddListener(Events.RAP_END_SHOW_BECKY_MEDIUM, HandleEndShowMedium);
            Messenger.AddListener(Events.RAP_END_GAME, HandleEndShowMediumEndGame);
        }

        #region Handlers

        // Each handler removes the listener its FSMShow method added, so a state entered again
        // in a later round is heard once.

        void HandleEndRoundStart()
        {
            Messenger.RemoveListener(Events.RAP_END_ROUND_START, HandleEndRoundStart);
            // The end of the round-start segment reaches the FSM as the player-selected-option
            // event.
            fsm.SendEvent(FSM_PLAYER_SELECTED_OPTION);
        }

        void HandleEndShowWinner()
        {
            Messenger.RemoveListener(Events.RAP_END_SHOW_WINNER, HandleEndShowWinner);
            fsm.SendEvent(FSM_SHOW_WINNER_COMPLETE);
        }

        void HandleEndShowBattle()
        {
            Messenger.RemoveListener(Events.RAP_END_SHOW_BATTLE, HandleEndShowBattle);
            fsm.SendEvent(FSM_SHOW_BATTLE_COMPLETE);
        }

        void HandleEndShowAudience()
        {
            Messenger.RemoveListener(Events.RAP_END_SHOW_AUDIENCE_WIDE, HandleEndShowAudience);
            fsm.SendEvent(FSM_AUDIENCE_REACTION_COMPLETE);
        }

        void HandleEndShowExtreme()
        {
            Messenger.RemoveListener(Events.RAP_END_SHOW_BECKY_EXTREME, HandleEndShowExtreme);
            fsm.SendEvent(FSM_SHOW_BECKY_EXTREME_COMPLETE);
        }
         void HandleEndShowMedium()
        {
            Messenger.RemoveListener(Events.RAP_END_SHOW_BECKY_MEDIUM, HandleEndShowMedium);
            Messenger.RemoveListener(Events.RAP_END_GAME, HandleEndShowMediumEndGame);
            fsm.SendEvent(FSM_SHOW_BECKY_MEDIUM_COMPLETE);
        }

         void HandleEndShowMediumEndGame()
         {
             Messenger.RemoveListener(Events.RAP_END_SHOW_BECKY_MEDIUM, HandleEndShowMedium);
             Messenger.RemoveListener(Events.RAP_END_GAME, HandleEndShowMediumEndGame);
             fsm.SendEvent(FSM_SHOW_GAME_END);
         }

        #endregion
    }
}
