/*
 * Sets global physics once at Awake: solver iterations, gravity times gravityMultiplier, a 0.01 s
 * fixed step, and two ignored layer pairs.
 */
using UnityEngine;

public class PhysicsSettings : MonoBehaviour {

	[SerializeField] Vector3 gravity;
	[SerializeField] float gravityMultiplier;

void Awake () {
Physics.solverIterationCount = 60;
Physics.gravity = gravity * gravityMultiplier;
Time.fixedDeltaTime = 0.01f;
Physics.IgnoreLayerCollision (23,23);
Physics.IgnoreLayerCollision (23,15);
}
}
