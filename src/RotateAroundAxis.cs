using UnityEngine;

public class RotateAroundAxis : MonoBehaviour 
{
	[SerializeField]
	private Vector3 axis = Vector3.right;

	[SerializeField]
	private float speed = 10f;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Speed is degrees per second, so rotation is frame-rate independent.
		transform.Rotate(axis, Time.deltaTime * speed);
	}
}
