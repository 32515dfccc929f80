/*
 * Plays a start-of-mini-game countdown by showing each of aCountdownObjects in turn, shrinking it
 * from triple size to nothing while it fades in. When all have played it broadcasts
 * MINI_GAME_FINISH_COUNTDOWN. The settings and how-to screens pause it between steps through a
 * shared flag.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace SELTADEX
{
    public class UIMiniGameCountdown : MonoBehaviour
    {
        public Transform[] aCountdownObjects;
        public float fTimeOffset;

        int iCurrentOffset;
        /// <summary>
        /// Cleared on every enable, so a pause left from before a disable does not stall the next
        /// countdown.
        /// </summary>
        bool bIsPaused = false;

        void OnEnable()
        {
            bIsPaused = false;

            Messenger.AddListener(Events.MINI_GAME_START_COUNTDOWN, Countdown);
            Messenger.AddListener(Events.SHOW_SETTINGS, Pause);
            Messenger.AddListener(Events.HIDE_SETTINGS, Unpause);
            Messenger.AddListener(Events.SHOW_HOW_TO_SCREEN, Pause);
            Messenger.AddListener(Events.HIDE_HOW_TO_SCREEN, Unpause);
        }

        void OnDisable()
        {
            Messenger.RemoveListener(Events.MINI_GAME_START_COUNTDOWN, Countdown);
            Messenger.RemoveListener(Events.SHOW_SETTINGS, Pause);
            Messenger.RemoveListener(Events.HIDE_SETTINGS, Unpause);
            Messenger.RemoveListener(Events.SHOW_HOW_TO_SCREEN, Pause);
            Messenger.RemoveListener(Events.HIDE_HOW_TO_SCREEN, Unpause);
        }

        void Countdown()
        {
            // Stopping first makes a second start request restart from the first object instead of
            // running two countdowns.
            StopAllCoroutines();
            StartCoroutine(DoCountdown());
        }

        void Pause()
        {
            bIsPaused = true;
        }

        void Unpause()
        {
            bIsPaused = false;
        }

        IEnumerator DoCountdown()
        {
            iCurrentOffset = 0;

            foreach (Transform tCountObject in aCountdownObjects)
            {
                tCountObject.localScale = Vector3.zero;
                tCountObject.gameObject.SetActive(false);
            }

            while (iCurrentOffset != aCountdownObjects.Length)
            {
                if (bIsPaused)
                {
                    // Waits one frame and checks again; a pause holds the countdown only before an
                    // object starts, not while one is showing.
                    yield return 0;
                }
                else
                {
                    Transform tObject = aCountdownObjects[iCurrentOffset];
                    tk2dBaseSprite sSprite = tObject.GetComponent<tk2dBaseSprite>();
                    sSprite.color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
                    tObject.localScale = new Vector3(3.0f, 3.0f, 3.0f);
                    tObject.gameObject.SetActive(true);

                    TweenParms parm = new TweenParms();
                    parm.Prop("localScale", Vector3.zero);
                    parm.OnComplete(HideObject, new object[] { tObject });
                    parm.UpdateType(UpdateType.TimeScaleIndependentUpdate);
                    // Time-scale independent, so the shrink still plays when Time.timeScale is 0;
                    // HideObject deactivates the object when it ends.
                    HOTween.To(tObject, fTimeOffset, parm);

                    parm = new TweenParms();
                    parm.Prop("color", new Color(1.0f, 1.0f,1.0f,1.0f));
                    parm.UpdateType(UpdateType.TimeScaleIndependentUpdate);
                    // Ends 0.05 s before the shrink, so the sprite reaches full opacity before it
                    // vanishes.
                    HOTween.To(sSprite, fTimeOffset - 0.05f, parm);

                    // Each step lasts fTimeOffset, so three objects at 1 s take about 3 s plus any
                    // time spent paused.
                    yield return new WaitForSeconds(fTimeOffset);
                    iCurrentOffset++;
                }
            }

            Messenger.Broadcast(Events.MINI_GAME_FINISH_COUNTDOWN, MessengerMode.DONT_REQUIRE_LISTENER);
        }

        /// <summary>
        /// parms[0] is the Transform passed to OnComplete; the null check skips it if it has been
        /// destroyed meanwhile.
        /// </summary>
        void HideObject(TweenEvent p_callbackData)
        {
            Transform tTempObj = p_callbackData.parms[0] as Transform;

            if (tTempObj != null)
            {
                tTempObj.gameObject.SetActive(false);
            }
        }
    }
}
