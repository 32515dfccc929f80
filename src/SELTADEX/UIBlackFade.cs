/*
 * Darkens the screen behind UI panels by tweening a sprite toward half-transparent black when the
 * bag, settings, sign-in prompt, confirm screen or advert opens, and back to transparent when they
 * close. OnEnable subscribes the handlers to messenger events and OnDisable removes the same ones.
 * A bag flag blocks fade-outs while the bag is open. Each fade that runs first kills any tween
 * already running on the sprite, and a finished fade-out deactivates the sprite.
 */
using UnityEngine;
using Holoville.HOTween;

namespace SELTADEX
{
    public class UIBlackFade : MonoBehaviour
    {
        public tk2dBaseSprite sprite;

        /// <summary>
        /// While true, FadeOut returns at once, so other panels closing over the bag keep the
        /// overlay; only BagClose clears it.
        /// </summary>
        private bool bIsBagOpen = false;
        private bool isFadeVisible = false; //flag indicating if the interface is faded 

        void OnEnable()
        {
            Messenger.AddListener(Events.UI_BAGOPEN, BagOpen);
            Messenger.AddListener(Events.UI_BAGCLOSE, BagClose);
            Messenger.AddListener(Events.SHOW_SETTINGS, FadeIn);
            Messenger.AddListener(Events.HIDE_SETTINGS, FadeOut);
            Messenger.AddListener(Events.UI_SIGN_IN_CTA_SHOW, FadeIn);
            Messenger.AddListener(Events.UI_SIGN_IN_CTA_HIDE, FadeOut);
            Messenger.AddListener(Events.HIDE_CONFIRM_SCREEN, FadeOut);
            // Typed events go through wrappers that drop the argument, since FadeIn takes none.
            Messenger<UIConfirmScreen.ConfirmScreenType>.AddListener(Events.SHOW_CONFIRM_SCREEN, FadeInConfirm);
            Messenger<EnumMiniGames>.AddListener(Events.UI_SHOW_ADVERT, FadeInAdvert);
            Messenger.AddListener(Events.UI_CLOSE_ADVERT, FadeOut);
        }

        void OnDisable()
        {
            // Mirrors OnEnable so a disabled object leaves no handlers subscribed.
            Messenger.RemoveListener(Events.UI_BAGOPEN, BagOpen);
            Messenger.RemoveListener(Events.UI_BAGCLOSE, BagClose);
            Messenger.RemoveListener(Events.SHOW_SETTINGS, FadeIn);
            Messenger.RemoveListener(Events.HIDE_SETTINGS, FadeOut);
            Messenger.RemoveListener(Events.UI_SIGN_IN_CTA_SHOW, FadeIn);
            Messenger.RemoveListener(Events.UI_SIGN_IN_CTA_HIDE, FadeOut);
            Messenger.RemoveListener(Events.HIDE_CONFIRM_SCREEN, FadeOut);
            Messenger<UIConfirmScreen.ConfirmScreenType>.RemoveListener(Events.SHOW_CONFIRM_SCREEN, FadeInConfirm);
            Messenger<EnumMiniGames>.RemoveListener(Events.UI_SHOW_ADVERT, FadeInAdvert);
            Messenger.RemoveListener(Events.UI_CLOSE_ADVERT, FadeOut);
        }

        void BagOpen() {
            bIsBagOpen = true;
            FadeIn();
        }

        void BagClose() {
            // Cleared before FadeOut, or FadeOut would still see the bag open and return.
            bIsBagOpen = false;
            FadeOut();
        }

        void FadeInAdvert(EnumMiniGames eMiniGame)
        {
            FadeIn();
        }

        void FadeInConfirm(UIConfirmScreen.ConfirmScreenType eType)
        {
            FadeIn();
        }

        void FadeIn()
        {
            // Stops a running fade-out so its Hide callback cannot deactivate the sprite after
            // this fade-in starts.
            HOTween.Kill(sprite);

            isFadeVisible = true;

            //sanity check
            sprite.gameObject.SetActive(true);

            TweenParms tp = new TweenParms();

            tp.Prop("color", new Color(0, 0, 0, 0.5f));
            // Time-scale independent, so the fade still runs when the game's time scale is zero.
            tp.UpdateType(UpdateType.TimeScaleIndependentUpdate);
            HOTween.To(sprite, 0.2f, tp);
        }

        void FadeOut()
        {
            if (bIsBagOpen)
                return;
            
            HOTween.Kill(sprite);

            isFadeVisible = false;

            TweenParms tp = new TweenParms();

            tp.Prop("color", new Color(0, 0, 0, 0));
            // Hide runs only if this tween completes; a later Kill skips it.
            tp.OnComplete(Hide);
            tp.UpdateType(UpdateType.TimeScaleIndependentUpdate);

            HOTween.To(sprite, 0.2f, tp);
        }

        void Hide() {
            sprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// Picks the fade opposite to isFadeVisible; with the bag open, the FadeOut branch does
        /// nothing.
        /// </summary>
        private void ToggleFade()
        {
            if (!isFadeVisible)
            {
                FadeIn();
            }
            else
            {
                FadeOut();
            }
        }
    }
}
