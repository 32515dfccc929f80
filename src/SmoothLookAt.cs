/*
 * Turns this object toward a target after each frame's updates. In smooth mode it slerps at a
 * damping rate; otherwise it snaps its back (-forward) to face the target and eases alpha toward 0
 * inside minDistance, or toward 1 beyond it.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Look At CS")]
public class SmoothLookAt : MonoBehaviour
{
		public Transform target;
		public float damping = 6.0f;
		public bool smooth = true;
		public float minDistance = 10.0f;
		public string property = string.Empty;

		private Color color;
		private float alpha = 1.0f;

		private Transform _myTransform;

		void Awake ()
		{
				_myTransform = transform;
		}

		void Start ()
		{
		}

		void Update ()
		{

		}

		void LateUpdate ()
		{
				if (target) {
						if (smooth) {
								var rotation = Quaternion.LookRotation (target.position - _myTransform.position);
								// At damping 6 and 60 fps the fraction is 0.1, so each frame
								// covers a tenth of the remaining angle.
								_myTransform.rotation = Quaternion.Slerp (_myTransform.rotation, rotation, Time.deltaTime * damping);
						} else {
								_myTransform.rotation = Quaternion.FromToRotation (-Vector3.forward, (target.position - _myTransform.position).normalized);

								float distance = Vector3.Distance (target.position, _myTransform.position);

								if (distance < minDistance) {
										alpha = Mathf.Lerp (alpha, 0.0f, Time.deltaTime * 2.0f);
								} else {
										alpha = Mathf.Lerp (alpha, 1.0f, Time.deltaTime * 2.0f);
								}
						}
				}
		}
}
