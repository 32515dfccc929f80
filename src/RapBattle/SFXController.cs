/*
 * Plays the rap battle's sound effects in response to Messenger events through this GameObject's
 * AudioSource. A round start plays Becky's intro the first time only, then the countdown, and the
 * round-start end cuts it off. Show-winner plays a taunt or finishing line for the winner,
 * battle-shown points to the winner, and the Becky medium shot replays the countdown. Listeners
 * are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

namespace RapBattle
{
    public class SFXController : MonoBehaviour
    {
        [SerializeField]
        private AudioClip rapBeckyStart;
        [SerializeField]
        private AudioClip rapCountdown;
        [SerializeField]
        private AudioClip rapDecide;
        [SerializeField]
        private AudioClip mitchell1;
        [SerializeField]
        private AudioClip mitchell2; 
        [SerializeField]
        private AudioClip mitchell3; 
        [SerializeField]
        private AudioClip mitchell4;
        [SerializeField]
        private AudioClip mitchellFinish;
        [SerializeField]
        private AudioClip pointToMitchell;
        [SerializeField]
        private AudioClip pointToWill;
        [SerializeField]
        private AudioClip will1;
        [SerializeField]
        private AudioClip will2;
        [SerializeField]
        private AudioClip will3;
        [SerializeField]
        private AudioClip will4;
        [SerializeField]
        private AudioClip willFinish;

        /// <summary>
        /// Makes the Becky intro play only on the first round start this instance handles.
        /// </summary>
        bool hasPlayedGameIntro = false;

        void Awake()
        {
            Globals.g_sfxController = this;
        }

        void Start()
        {
            AddListeners();
        }

        void AddListeners()
        {
            // RAP_BATTLE_SHOWN carries the winner as an argument, so it uses the generic
            // Messenger, and removal must use the same generic form.
            Messenger<eWinnerType>.AddListener(Events.RAP_BATTLE_SHOWN, HandleBattleShown);
            Messenger.AddListener(Events.RAP_START_ROUND_START, HandleRoundStart);
            Messenger.AddListener(Events.RAP_END_ROUND_START, HandleRoundStartEnd);
            Messenger.AddListener(Events.RAP_START_SHOW_WINNER, HandleStartShowWinner);
            Messenger.AddListener(Events.RAP_START_SHOW_BECKY_MEDIUM, HandleShowBeckyMedium);

        }

        void OnDestroy()
        {
            RemoveListeners();
        }

        void RemoveListeners()
        {
            Messenger<eWinnerType>.RemoveListener(Events.RAP_BATTLE_SHOWN, HandleBattleShown);
            Messenger.RemoveListener(Events.RAP_START_ROUND_START, HandleRoundStart);
            Messenger.RemoveListener(Events.RAP_END_ROUND_START, HandleRoundStartEnd);
            Messenger.RemoveListener(Events.RAP_START_SHOW_WINNER, HandleStartShowWinner);
            Messenger.RemoveListener(Events.RAP_START_SHOW_BECKY_MEDIUM, HandleShowBeckyMedium);
        }

        public void StopMusic()
        {
        }

        public void StartMusic()
        {
        }

        public void HandleLoseGame()
        {
        }

        void HandleRoundStart()
        {
            this.audio.Stop();
            StartCoroutine(PlayRoundStart());
        }

        void HandleRoundStartEnd()
        {
            // Stopping all coroutines cancels a PlayRoundStart still waiting on the intro, so the
            // countdown does not play after the round-start segment ends.
            StopAllCoroutines();
            this.audio.Stop();
        }

        /// <summary>
        /// Picks one of four taunts for the winning side. Random.Range with int arguments excludes
        /// the upper bound, so whichOne is 0 to 3 and each branch is reachable. Any result other
        /// than COMPUTER, including NONE, uses Mitchell's lines.
        /// </summary>
        void HandleStartShowWinner()
        {
            eWinnerType whoWon = RapBattleData.GetWinnerType();
            int whichOne = 0;
            AudioClip toPlay = null;
            Debug.LogWarning("HEALTH::Human="+RapBattleData.humanHealth+" : Computer="+RapBattleData.computerHealth);
            if (whoWon == eWinnerType.COMPUTER)
            {
                whichOne = Random.Range(0, 4);

                if (whichOne == 0)
                {
                    toPlay = will1;
                }
                else if (whichOne == 1)
                {
                    toPlay = will2;
                }
                else if (whichOne == 2)
                {
                    toPlay = will3;
                }
                else if (whichOne == 3)
                {
                    toPlay = will4;
                }

                // If the loser is down to 1 health, the finishing line replaces the taunt:
                // humanHealth 1 with a computer win plays willFinish.
                if (RapBattleData.humanHealth == 1)
                {
                    toPlay = willFinish;
                }
            }
            else
            {
                whichOne = Random.Range(0, 4);

                if (whichOne == 0)
                {
                    toPlay = mitchell1;
                }
                else if (whichOne == 1)
                {
                    toPlay = mitchell2;
                }
                else if (whichOne == 2)
                {
                    toPlay = mitchell3;
                }
                else if (whichOne == 3)
                {
                    toPlay = mitchell4;
                }

                if (RapBattleData.computerHealth == 1)
                {
                    toPlay = mitchellFinish;
                }
            }

            this.audio.PlayOneShot(toPlay);


            
            

        }

        /// <summary>
        /// The winner comes from the event argument, not RapBattleData, and anything other than
        /// HUMAN points to Will.
        /// </summary>
        void HandleBattleShown(eWinnerType winner)
        {
            if (winner == eWinnerType.HUMAN)
            {
                this.audio.PlayOneShot(pointToMitchell);
            }
            else
            {
                this.audio.PlayOneShot(pointToWill);
            }
        }

        void HandleShowBeckyMedium()
        {
            this.audio.PlayOneShot(rapCountdown);
        }

        /// <summary>
        /// The first call plays the intro, waits its clip length in scaled time, then plays the
        /// countdown. Later calls wait for the end of the frame before the countdown.
        /// </summary>
        IEnumerator PlayRoundStart()
        {
            if (!hasPlayedGameIntro)
            {
                hasPlayedGameIntro = true;
                this.audio.PlayOneShot(rapBeckyStart);
                yield return new WaitForSeconds(rapBeckyStart.length);
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
            this.audio.PlayOneShot(rapCountdown);
        }
    }
}
