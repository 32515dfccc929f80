using UnityEngine;

namespace SELTADEX
{
    public class UIObjectivePrankScreen : MonoBehaviour
    {
        public tk2dTextMesh txtCount;           // Displays how many of the pranks the player has.

        public GameObject[] gPrankObject;       // Prank item that represents the one in the game that has been collected.
        public GameObject[] gPrankNotFoundObject;   // Prank item that represents the one in the game that has NOT been collected.


        // Bind the message events to add/remove from the Messenger.
        private void OnEnable()
        {
            // Add the message so that it can be broadcasted anywhere in the game.
            Messenger.AddListener(Events.COLLECT_PRANK, UpdatePrankScreen);

            // Refreshes once on enable so the screen shows pranks collected while it was hidden.
            UpdatePrankScreen();
        }

        // Whenever these items 'break' (enter setting, screen swap, etc.) it will be removed from the Messenger class and no longer processed
        private void OnDisable()
        {
            Messenger.RemoveListener(Events.COLLECT_PRANK, UpdatePrankScreen);
        }

        /// <summary>
        /// Expects six prank types numbered 0 to 5, and both arrays need at least six entries. For
        /// example, four collected shows "4/6".
        /// </summary>
        private void UpdatePrankScreen()
        {
            int iCount = 0;
            for (int i = 0; i < 6; i++)
            {
                // Show which prank the player has and which ones they don't.
                if (DataStorage.HasPrank((DataStorage.PrankType)i))
                {
                    // Each index always has exactly one of its two objects active.
                    gPrankObject[i].SetActive(true);
                    gPrankNotFoundObject[i].SetActive(false);
                    iCount++;
                }
                else
                {
                    gPrankObject[i].SetActive(false);
                    gPrankNotFoundObject[i].SetActive(true);
                }
            }

            // Update the text label.
            txtCount.text = iCount + "/" + 6;
        }
    }
}
