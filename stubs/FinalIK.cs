// Stand-in for FinalIK (RootMotion.FinalIK): the IK components as plain data that keep their targets and weights; nothing is solved.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class FullBodyBipedIK : MonoBehaviour
	{
		public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
	}

	[Serializable]
	public class IKSolverFullBodyBiped
	{
		public IKEffector leftHandEffector = new IKEffector();
		public IKEffector rightHandEffector = new IKEffector();
	}

	[Serializable]
	public class IKEffector
	{
		public Vector3 position;
		public float positionWeight;
	}

	public class FABRIK : MonoBehaviour
	{
		public IKSolverFABRIK solver = new IKSolverFABRIK();
	}

	[Serializable]
	public class IKSolverFABRIK
	{
		public Vector3 IKPosition;
	}
}
