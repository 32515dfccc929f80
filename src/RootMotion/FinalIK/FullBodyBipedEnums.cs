/*
 * Limb chains and effector points of a full-body biped, both marked serializable.
 */
namespace RootMotion.FinalIK
{
    [System.Serializable]
    public enum FullBodyBipedChain
    {
        LeftArm,
        RightArm,
        LeftLeg,
        RightLeg,
    }

    [System.Serializable]
    public enum FullBodyBipedEffector
    {
        /// <summary>
        /// Body is 0, followed by shoulders, thighs, hands and feet in left-right pairs.
        /// </summary>
        Body,
        LeftShoulder,
        RightShoulder,
        LeftThigh,
        RightThigh,
        LeftHand,
        RightHand,
        LeftFoot,
        RightFoot,
    }
}
