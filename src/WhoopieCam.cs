using UnityEngine;

public class WhoopieCam : MonoBehaviour {
	
	public float minSpeedFollowDistance;
	
	public float maxSpeedFollowDistance;

	// Use this for initialization
	void Start () {
	
	}

	public void UpdateNumberOfClingers(){
		// Spreads the distance range over kMaxClingers steps, as the cushion's speed: no clinger
		// gives maxSpeedFollowDistance and each clinger one step toward minSpeedFollowDistance.
		float diff = maxSpeedFollowDistance - minSpeedFollowDistance;
		diff /= WhoopieCushion.kMaxClingers;
		float followDist = minSpeedFollowDistance + diff * (WhoopieCushion.kMaxClingers - Whoopie.Globals.g_mainLoop.whoopie.numberOfClingers);
		// Only followers using lag have their distance changed.
		if(gameObject.GetComponent<SplineWalkerFollower>().followWithLag == true){
			gameObject.GetComponent<SplineWalkerFollower>().followDistance = followDist;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
