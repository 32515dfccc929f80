/*
 * Moves the hands between two local positions from the mini-game bar value. At or below 0.4 they
 * tween to vEndPosition, and above it they tween back to vStartPosition, each over 0.2 s.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace SELTADEX
{
    public class UIMiniGameBeckyHand : MonoBehaviour
    {
        public Transform tHands;
        public Vector3 vStartPosition;
        public Vector3 vEndPosition;
        Tweener tween = null;
        /// <summary>
        /// Direction of the last started tween; it keeps repeated updates on the same side of 0.4
        /// from restarting the tween.
        /// </summary>
        bool bTweenToEnd = false;

        void OnEnable()
        {
            Messenger<float>.AddListener(Events.MINI_GAME_BAR_UPDATE, HandleUpdate);
        }

        void OnDisable()
        {
            Messenger<float>.RemoveListener(Events.MINI_GAME_BAR_UPDATE, HandleUpdate);
        }

        void HandleUpdate(float fValue)
        {
            if (fValue <= 0.4f)
            {
                // Tween up
                if (!bTweenToEnd && tween != null)
                {
                    // Reached only when the running tween heads to the start, so it is stopped
                    // before the opposite tween begins and the two never fight over localPosition.
                    tween.Kill();
                    tween = null;
                }

                if (tween == null && !bTweenToEnd)
                {
                    bTweenToEnd = true;
                    tween = HOTween.To(tHands, 0.2f, "localPosition", vEndPosition);
                }
            }
            else
            {
                // tween down
                if (bTweenToEnd && tween != null)
                {
                    // Same reversal in the other direction: a tween heading to the end is stopped
                    // first.
                    tween.Kill();
                    tween = null;
                }

                if (tween == null && bTweenToEnd)
                {
                    bTweenToEnd = false;
                    tween = HOTween.To(tHands, 0.2f, "localPosition", vStartPosition);
                }
            }
        }
    }
}
