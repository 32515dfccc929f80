using UnityEngine;

public class ChainReachTarget : MonoBehaviour {

	[SerializeField]
	private RootMotion.FinalIK.FABRIK ik;
	[SerializeField]
	private Transform target;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Copied every frame so the FABRIK chain keeps reaching for a moving target.
		ik.solver.IKPosition = target.position;
	}
}
