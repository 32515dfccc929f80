/*
 * Switches one sucker between its lit renderer and its unlit child.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIMainMenuTenticleSucker : MonoBehaviour
    {
        public GameObject gOffState;

        public void SetState(bool bIsActive)
        {
            // Re-read from the first child on each call, replacing any assigned value.
            gOffState = transform.GetChild(0).gameObject;

            gOffState.SetActive(!bIsActive);

            renderer.enabled = bIsActive;
        }
    }
}
