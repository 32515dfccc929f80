/*
 * Lights the first share of a tentacle's suckers in array order and turns the rest off.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIMainMenuTenticleSection : MonoBehaviour
    {
        public UIMainMenuTenticleSucker[] aTenticleSuckers;

        public void SetCompletionAmount(float fAmount)
        {
            // Rounded down: with 5 suckers and 4/6 it lights floor(3.33) = 3; 1.0 lights all of
            // them and 0 lights none.
            int iNumSucksToActivate = Mathf.FloorToInt(aTenticleSuckers.Length * fAmount);

            for (int i = 0; i < aTenticleSuckers.Length; i++)
            {
                if (i < iNumSucksToActivate)
                {
                    aTenticleSuckers[i].SetState(true);
                }
                else
                {
                    aTenticleSuckers[i].SetState(false);
                }
            }
        }
    }
}
