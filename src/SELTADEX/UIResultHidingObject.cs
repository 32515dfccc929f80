/*
 * Slides an object between its parent's origin and vHiddenPosition on the show and hide mini-game
 * UI events, over 0.5 s each.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace SELTADEX
{
    public class UIResultHidingObject : MonoBehaviour
    {
        public Vector3 vHiddenPosition;

        void OnEnable()
        {
            // Tweens to the origin on every enable, so the object comes back on screen even if it
            // was hidden when last disabled.
            OnShow();
            Messenger.AddListener(Events.SHOW_MINIGAME_UI_ITEMS, OnShow);
            Messenger.AddListener(Events.HIDE_MINIGAME_UI_ITEMS, OnHide);
        }

        void OnShow()
        {
            HOTween.To(transform, 0.5f, "localPosition", new Vector3(0.0f, 0.0f, 0.0f));
        }

        void OnHide()
        {
            HOTween.To(transform, 0.5f, "localPosition", vHiddenPosition);
        }

        void OnDisable()
        {
            Messenger.RemoveListener(Events.SHOW_MINIGAME_UI_ITEMS, OnShow);
            Messenger.RemoveListener(Events.HIDE_MINIGAME_UI_ITEMS, OnHide);
        }
    }
}
