/*
 * Pulses a glow sprite while the bar value is at or below 0.4 and fades it out once the value
 * rises above.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace SELTADEX
{
    public class UIMiniGameScoreGlow : MonoBehaviour
    {
        public tk2dBaseSprite sprite;
        Tweener tween = null;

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
                // The null check keeps a single endless yoyo (Loops -1) between the current color
                // and opaque white, 0.8 s per leg.
                if (tween == null)
                {
                    TweenParms parm = new TweenParms();
                    parm.Prop("color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
                    parm.Loops(-1, LoopType.Yoyo);
                    tween = HOTween.To(sprite, 0.8f, parm);
                }
            }
            else
            {
                // Only a running pulse triggers the fade; the fade tween is not stored and runs
                // its full 0.8 s.
                if (tween != null)
                {
                    tween.Kill();
                    tween = null;

                    TweenParms parm = new TweenParms();
                    parm.Prop("color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
                    HOTween.To(sprite, 0.8f, parm);
                }

            }
        }
    }
}
