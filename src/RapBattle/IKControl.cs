/*
 * Poses a character's hands with FinalIK when the game ends. The end-game event compares the round
 * winner with this character's side and sets a win or lose flag. Update then pins both hand
 * effectors to the matching targets, or releases them while no flag is set.
 */
using UnityEngine;
using RootMotion.FinalIK;

namespace RapBattle
{
    public class IKControl : MonoBehaviour
    {
        [SerializeField]
        private Transform ikLeftHandWin;
        [SerializeField]
        private Transform ikRightHandWin;

        [SerializeField]
        private Transform ikLeftHandLose;
        [SerializeField]
        private Transform ikRightHandLose;

        /// <summary>
        /// The side this character plays, compared with the round winner to choose the pose.
        /// </summary>
        [SerializeField]
        private eWinnerType playerType = eWinnerType.COMPUTER;

        [SerializeField]
        private float animSpeed = 0.1f;

        private FullBodyBipedIK ik;

        private bool showWin;
        private bool showLose;

        /// <summary>
        /// Set once Start has subscribed, so OnDestroy unsubscribes only if Start ran.
        /// </summary>
        private bool hackDidAddListener;

        private void Start()
        {
            ik = GetComponent<FullBodyBipedIK>();
            
            Messenger.AddListener(Events.RAP_END_GAME, HandleEndGame);
            hackDidAddListener = true;
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }
        private void RemoveListeners()
        {
            if (hackDidAddListener)
            {
                Messenger.RemoveListener(Events.RAP_END_GAME, HandleEndGame);
            }
        }

        public void ShowWin()
        {
            showWin = true;
        }

        public void ShowLose()
        {
            showLose = true;
        }

        /// <summary>
        /// A NONE winner matches neither check and leaves both flags unset.
        /// </summary>
        void HandleEndGame()
        {
            if (RapBattleData.GetWinnerType() == eWinnerType.COMPUTER)
            {
                if (playerType == eWinnerType.COMPUTER)
                {
                    ShowWin();
                }
                else
                {
                    ShowLose();
                }
            }

            if (RapBattleData.GetWinnerType() == eWinnerType.HUMAN)
            {
                if (playerType == eWinnerType.HUMAN)
                {
                    ShowWin();
                }
                else
                {
                    ShowLose();
                }
            }
        }

        /// <summary>
        /// Targets are read each frame, so a moving target is followed. Win wins if both flags are
        /// set. Nothing in this class clears the flags, so a pose holds for the object's lifetime.
        /// Weight 0 leaves the hands to animation.
        /// </summary>
        public void Update()
        {
            if (showWin)
            {
                ik.solver.leftHandEffector.position = ikLeftHandWin.position;
                ik.solver.leftHandEffector.positionWeight = 1.0f;

                ik.solver.rightHandEffector.position = ikRightHandWin.position;
                ik.solver.rightHandEffector.positionWeight = 1.0f;
            }
            else if(showLose)
            {
                ik.solver.leftHandEffector.position = ikLeftHandLose.position;
                ik.solver.leftHandEffector.positionWeight = 1.0f;

                ik.solver.rightHandEffector.position = ikRightHandLose.position;
                ik.solver.rightHandEffector.positionWeight = 1.0f;
            }
            else
            {
                ik.solver.leftHandEffector.positionWeight = 0.0f;
                ik.solver.rightHandEffector.positionWeight = 0.0f;
            }
        }
    }
}
