using UnityEngine;

public class WhoopieCam : MonoBehaviour {
	
	public float minSpeedFollowDistance;
	
	public float maxSpeedFollowDistance;

	// Use this for initialization
	void Start () {
	
	}

	public void UpdateNumberOfClingers(){
		// Spreads the distance range over kMaxClingers steps; for example, a range of 2 to 6 gives
		// 2 + 1 = 3.
		float diff = maxSpeedFollowDistance - minSpeedFollowDistance;
		diff /= (float)WhoopieCushion.kMaxClingers;
		float followDist = minSpeedFollowDistance + diff;
		// Only followers using lag have their distance changed.
		if(gameObject.GetComponent<SplineWalkerFollower>().followWithLag == true){
			gameObject.GetComponent<SplineWalkerFollower>().followDistance = followDist;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
