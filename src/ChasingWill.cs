using UnityEngine;

/// <summary>
/// Moves the chaser closer or further as clingers are added or removed.
/// </summary>
public class ChasingWill : MonoBehaviour 
{

	public float minChasingDistance;
	public float maxChasingDistance;
	public WhoopieCushion whoopie;


	void Start () 
	{
	
	}

	// is called when a will is added to or removed from a clinging position 
	// this check how many where added to update the distance to whoopie
	public void ClingingWillAddedOrRemoved()
	{
		int numClings = whoopie.numberOfClingers;

		// The range is split into four equal steps, one per clinger.
		float dist = this.maxChasingDistance - this.minChasingDistance;

		dist = dist / WhoopieCushion.kMaxClingers;


		// Example: min 2, max 10, 3 clingers gives 2 + 2 * 3 = 8; more than four clingers goes
		// past max.
		float newDist = this.minChasingDistance + dist * numClings;

		base.gameObject.GetComponent<SplineWalkerFollower>().followDistance = newDist;

	}

	// Update is called once per frame
	void Update () 
	{
	
	}

}
