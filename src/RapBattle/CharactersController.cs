/*
 * Plays the winning character's celebration. ShowWinner picks Will's or Mitchell's animator and
 * fires its show-winner trigger. Update waits 1.5 s, then fires a gesture trigger once.
 */
using UnityEngine;

namespace RapBattle
{
    public class CharactersController : MonoBehaviour
    {
        public enum State
        {
            kNone,
            kWinningRap,
        }
        private State state;
        float stateTimer;

        private Animator winnersAnimator;
        private eWinnerType winner;

        void Awake()
        {
            Globals.g_characterController = this;
            state = State.kNone;
        }

        void Update()
        {
            stateTimer += Time.deltaTime;

            switch (state)
            {
                case State.kWinningRap:
                    // The gesture follows the player's selected option even when the computer won.
                    // Any option other than scissors or paper, including NONE, gives rock.
                    if (stateTimer > 1.5f)
                    {
                        state = State.kNone;

                        if (RapBattleData.GetPlayerSelectedOption() == ePlayerOption.SCISSORS)
                        {
                            winnersAnimator.SetTrigger("GoToScissors");
                        }
                        else if (RapBattleData.GetPlayerSelectedOption() == ePlayerOption.PAPER)
                        {
                            winnersAnimator.SetTrigger("GoToPaper");
                        }
                        else
                        {
                            winnersAnimator.SetTrigger("GoToRock");
                        }
                    }
                    break;
            }
        }

        public void ShowWinner(eWinnerType inWinner)
        {
            winner = inWinner;

            // A COMPUTER winner uses Will's animator; any other value, including NONE, uses
            // Mitchell's.
            if (winner == eWinnerType.COMPUTER)
            {
                winnersAnimator = Singleton<RapBattleManager>.Instance.willAnimator;
            }
            else
            {
                winnersAnimator = Singleton<RapBattleManager>.Instance.mitchellAnimator;
            }

			winnersAnimator.SetTrigger("TriggerShowWinner");
            state = State.kWinningRap;
            stateTimer = 0;
        }

        public void ShowBecky()
        {
        }
    }
}
