/*
 * Registers itself as the global screen controller and maps game moments to screen texts:
 * instructions at game start, the choose prompt each round and VS when the opponent's card
 * appears.
 */
using UnityEngine;

namespace RapBattle
{
    public class ScreenController : MonoBehaviour
    {

        public ScreenTexts screenTexts;

        void Awake()
        {
            Globals.g_screenController = this;
        }

        public void StartGame()
        {
            screenTexts.ShowText(ScreenTexts.TextType.kInstructions);
        }

        public void StartNewRound()
        {
            screenTexts.ShowText(ScreenTexts.TextType.kChoose);
        }

        public void StartVs()
        {
            screenTexts.ShowText(ScreenTexts.TextType.kVS);
        }
    }
}
