/*
 * Shows the mini-game bar value as a clipped sprite whose color switches at 0.4.
 */
using UnityEngine;

namespace SELTADEX
{
    public class UIMiniGameMeter : MonoBehaviour
    {
        public tk2dClippedSprite pClippedSprite;
        public Color cStartColor;
        public Color cEndColor;

        void OnEnable()
        {
            Messenger<float>.AddListener(Events.MINI_GAME_BAR_UPDATE, HandleUpdate);
        }

        void HandleUpdate(float fValue)
        {
            // The rect starts at fValue - 1 and is one unit wide, so it overlaps the 0 to 1 range
            // by fValue: 0.25 gives x = -0.75 and a 0.25 overlap.
            pClippedSprite.ClipRect = new Rect ((-1.0f + fValue),0, 1, 1);

            if (fValue <= 0.4f)
            {
                pClippedSprite.color = cStartColor;
            }
            else
            {
                pClippedSprite.color = cEndColor;
            }
        }

        void OnDisable()
        {
            Messenger<float>.RemoveListener(Events.MINI_GAME_BAR_UPDATE, HandleUpdate);
        }
    }
}
