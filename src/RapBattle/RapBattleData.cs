/*
 * Static battle state shared across the scene: each side's chosen option, the round winner, both
 * health counts and a game-over flag. The winner is derived from the options on each read rather
 * than kept in sync when they change.
 */
using UnityEngine;

namespace RapBattle
{
    public static class RapBattleData
    {
        public static bool gameOver;
        private static ePlayerOption playerSelectedOption;
        private static ePlayerOption computerSelectedOption;
        private static eWinnerType currentRoundWinner;

        /// <summary>
        /// Both start at 3, and RapBattleManager resets them to 3 whenever the RapBattle scene is
        /// set up.
        /// </summary>
        public static int humanHealth = 3;
        public static int computerHealth = 3;

        public static void SetPlayerSelectedOption(ePlayerOption option)
        {
            playerSelectedOption = option;
        }

        public static ePlayerOption GetPlayerSelectedOption()
        {
            return playerSelectedOption;
        }

        public static void SetComputerSelectedOption(ePlayerOption option)
        {
            computerSelectedOption = option;
        }

        public static ePlayerOption GetComputerSelectedOption()
        {
            return computerSelectedOption;
        }

        public static void SetWinnerType(eWinnerType winner)
        {
            currentRoundWinner = winner;
        }

        /// <summary>
        /// Recomputes the winner on every call and overwrites currentRoundWinner, replacing
        /// anything set through SetWinnerType. Ties go to the human: ROCK against ROCK takes the
        /// else branch and returns HUMAN. The player's NONE or TIMEOUT is checked last and gives
        /// COMPUTER, and an option matched by no check returns NONE.
        /// </summary>
        public static eWinnerType GetWinnerType()
        {
            eWinnerType roundWinner = eWinnerType.NONE;
            ePlayerOption computerOption = GetComputerSelectedOption();
            ePlayerOption playerOption = GetPlayerSelectedOption();

            if (playerOption == ePlayerOption.ROCK)
            {
                if (computerOption == ePlayerOption.PAPER)
                {
                    roundWinner = eWinnerType.COMPUTER;
                }
                else
                {
                    roundWinner = eWinnerType.HUMAN;
                }
            }

            if (playerOption == ePlayerOption.PAPER)
            {
                if (computerOption == ePlayerOption.SCISSORS)
                {
                    roundWinner = eWinnerType.COMPUTER;
                }
                else
                {
                    roundWinner = eWinnerType.HUMAN;
                }
            }

            if (playerOption == ePlayerOption.SCISSORS)
            {
                if (computerOption == ePlayerOption.ROCK)
                {
                    roundWinner = eWinnerType.COMPUTER;
                }
                else
                {
                    roundWinner = eWinnerType.HUMAN;
                }
            }
            
            if(playerOption == ePlayerOption.NONE || playerOption == ePlayerOption.TIMEOUT)
            {
                roundWinner = eWinnerType.COMPUTER;
            }

            currentRoundWinner = roundWinner;
            return currentRoundWinner;
        }
    }
}
