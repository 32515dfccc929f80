/*
 * Blinks a target object by toggling its active state every interval while flashing is on.
 */
using UnityEngine;
/*
 * For causing a power ball to flash when timer is almost up
 */
public class FlashObject : MonoBehaviour {
	public GameObject				objectToFlash;
	public float					timeBetweenFlashes;

	public bool						isFlashing;

	private float					timeTilNextState;

	public void StartFlashing () {
		isFlashing = true;
		timeTilNextState = 0f;
	}
	
	public void StopFlashing () {
		isFlashing = false;
	}
	
	void Update () {
		if( isFlashing == false ) return;
		
		timeTilNextState -= Time.deltaTime;

		if( timeTilNextState <= 0 ) {
			// Adding the interval rather than resetting to it keeps the overshoot, so the timing
			// doesn't drift, and the zero set by StartFlashing makes the first toggle happen on
			// the next Update.
			timeTilNextState += timeBetweenFlashes;
			
			objectToFlash.SetActive ( !objectToFlash.activeInHierarchy );
			
		}
		
	}
}
