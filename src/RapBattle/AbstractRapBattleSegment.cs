/*
 * Base for one timed step of the rap battle: StartSequence by default schedules EndSequence two
 * seconds later, and EndSequence passes this segment to every OnEndSequence subscriber.
 * camController is fetched in Start, so it is null before Start runs.
 */
using UnityEngine;

namespace RapBattle
{
    public class AbstractRapBattleSegment : MonoBehaviour, IRapBattleSegment
    {
        public string eventStart { get; protected set; }
        public string eventEnd { get; protected set; }

        public event System.Action<AbstractRapBattleSegment> OnEndSequence;

        protected RapBattleCameraController camController;

        void Start()
        {
            camController = Singleton<RapBattleManager>.Instance.camController;
        }

        public virtual void StartSequence()
        {
            Invoke("EndSequence", 2);
        }

        public virtual void EndSequence()
        {
            if (OnEndSequence != null)
            {
                OnEndSequence(this);
            }
        }
    }
}
