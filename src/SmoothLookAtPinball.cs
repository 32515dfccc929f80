/*
 * Turns this object toward a target in LateUpdate, after Update movement. Smooth mode slerps
 * toward the look rotation at damping times frame time. Otherwise it snaps and eases alpha toward
 * 0 inside minDistance, or toward 1 beyond it.
 */
using UnityEngine;

[AddComponentMenu ("Camera-Control/Smooth Look At CS")]
public class SmoothLookAtPinball : MonoBehaviour {
	
	public float zFactor;
	public float zCentre;		// e.g. 0.5f,
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;
	
	public float minDistance = 10.0f;
	
	public string property = string.Empty;
	
	private Color color;
	private float alpha = 1.0f;
	private Transform _myTransform;

	
	void Awake () {
		_myTransform = transform;
	}

	void Start () {

	}
	
	void Update () {

	}
	
	void LateUpdate () {
		if (target) {
			

			if (smooth) {
				Vector3 pos = _myTransform.position;
				
				Quaternion rotation = Quaternion.LookRotation(target.position - pos);
				// Only the x and w parts of the look rotation are kept before blending.
				rotation.y = 0;
				rotation.z = 0;
				_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
				
			}
			else {
				// Maps -forward onto the direction to the target, so the object's back points at
				// it.
				_myTransform.rotation = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(target.position.x, target.position.y, target.position.z) - _myTransform.position).normalized);
				
				float dis = Vector3.Distance(target.position, _myTransform.position);
				if (dis < minDistance) {
					alpha = Mathf.Lerp(alpha, 0.0f, Time.deltaTime * 2.0f);
				}
				
				else {
					alpha =Mathf.Lerp(alpha, 1.0f, Time.deltaTime * 2.0f);
					
				}
			}
		}
	}
}
