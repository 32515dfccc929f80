/*
 * Round-start segment: names its start and end events, returns both rappers to idle and switches
 * to the two-shot camera.
 */
using UnityEngine;

namespace RapBattle
{
    public class RoundStartSegment : AbstractRapBattleSegment
    {

        void Awake()
        {
            this.eventStart = Events.RAP_START_ROUND_START;
            this.eventEnd = Events.RAP_END_ROUND_START;
        }

        /// <summary>
        /// The base is not called, so EndSequence is not scheduled after two seconds here.
        /// </summary>
        public override void StartSequence()
        {
            Singleton<RapBattleManager>.Instance.mitchellAnimator.SetTrigger("TriggerIdle");
            Singleton<RapBattleManager>.Instance.willAnimator.SetTrigger("TriggerIdle");
            
            camController.ShowCameraType(eRapBattleCameras.TWO_SHOT);
        }
    }
}
