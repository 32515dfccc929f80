using UnityEngine;

public class GenericPowerup : AbstractPowerup {

	// Update is called once per frame
	void Update () {
		Vector3 ea = gameObject.transform.localEulerAngles;
		// Spins 0.1 degrees per frame, so the speed depends on frame rate.
		ea.y += 0.1f;
		gameObject.transform.localEulerAngles = ea;
	}
}
