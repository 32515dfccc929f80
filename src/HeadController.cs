/*
 * Turns a head bone toward a target on the horizontal plane, relative to this object's facing,
 * limits the turn to 90 degrees either way, smooths it over frames and stacks it on the head's
 * current rotation in LateUpdate; while time is paused it reapplies the last stored local rotation
 * instead.
 */
using UnityEngine;

public class HeadController : MonoBehaviour
{
	//------------------------------------------------------------------------------◦
	//	Public Variables
	public Transform headTransform;
    public SELTADEX.EnumCharacter subtitleID;
	
	//------------------------------------------------------------------------------◦
	//	Private Variables
	private Transform targetTransform;
	private Quaternion originalRotation;

	private Quaternion currentRotation;
	private Quaternion lastHeadRotation;
	private float maxAngle = 90;

	public void Face(Transform target)
	{
		targetTransform = target;
	}
	
	public void FaceForwards()
	{
		targetTransform = null;
	}

	void Start()
	{
		originalRotation = headTransform.localRotation;

		currentRotation = originalRotation;

		lastHeadRotation = Quaternion.identity;
	}

	void LateUpdate()
	{
		// pause protection
		if (Time.timeScale == 0)
		{
			if(headTransform != null)
			{
				headTransform.localRotation = lastHeadRotation;
			}
			return;
		}

		Quaternion newRotation = Quaternion.identity;
		
		Quaternion maxRight = Quaternion.Euler(0, -maxAngle, 0);
		Quaternion maxLeft = Quaternion.Euler(0, maxAngle, 0);
		
		if (targetTransform != null)
		{
			Vector3 targetDirection = targetTransform.position - headTransform.position;
			// Dropping y keeps only yaw, and the inverse of this object's rotation turns the world
			// look direction into one relative to the body.
			targetDirection.y = 0;
			newRotation = Quaternion.Inverse(transform.rotation) * Quaternion.LookRotation(targetDirection.normalized);
			
			if (Quaternion.Angle(newRotation, Quaternion.identity) > maxAngle)
			{
				newRotation = Quaternion.Angle(newRotation, maxRight) < Quaternion.Angle(newRotation, maxLeft) ? maxRight : maxLeft;
			}
		}
		
		if (headTransform != null)
		{
			// The blend factor is deltaTime times 10, so at 60 fps each frame covers about a sixth
			// of the remaining angle.
			currentRotation = Quaternion.Slerp(currentRotation, newRotation, Time.deltaTime * 10);
			
			if (Quaternion.Angle(currentRotation, Quaternion.identity) > maxAngle)
			{
				currentRotation = Quaternion.Angle(currentRotation, maxRight) < Quaternion.Angle(currentRotation, maxLeft) ? maxRight : maxLeft;
			}
			
            headTransform.rotation = currentRotation * headTransform.rotation;

			lastHeadRotation = headTransform.localRotation;
		}
	}
}
