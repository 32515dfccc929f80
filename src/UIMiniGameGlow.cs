/*
 * Flashes a glow sprite on MINI_GAME_SCORE_FLASH, then fades it out.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIMiniGameGlow : MonoBehaviour
{
    public tk2dBaseSprite sprite;

    void OnEnable()
    {
        Messenger.AddListener(Events.MINI_GAME_SCORE_FLASH, Flash);
    }

    void OnDisable()
    {
        Messenger.RemoveListener(Events.MINI_GAME_SCORE_FLASH, Flash);
    }

    void Flash()
    {
        TweenParms parm = new TweenParms();
        parm.OnComplete(Hide);
        parm.Prop("color", new Color(1.0f, 1.0f, 1.0f, 1.0f));
        // Six 0.25 s yoyo legs make three round trips, 1.5 s, ending back at the starting color;
        // Hide then fades to transparent.
        parm.Loops(6, LoopType.Yoyo);
        HOTween.To(sprite, 0.25f, parm);
        
    }

    void Hide()
    {
        TweenParms parm = new TweenParms();
        parm.Prop("color", new Color(1.0f, 1.0f, 1.0f, 0.0f));
        HOTween.To(sprite, 0.25f, parm);
    }
}
