/*
 * Swings a target transform back and forth between its rest pose, captured in Start, and that pose
 * shifted by the profile's offset and rotation, using a 0 to 1 position whose direction and speed
 * are re-rolled at each end.
 */
using System;
using UnityEngine;

public class FacialExpressionsTransform : FacialExpressions {
	[Serializable]
	public class Profile
    {
		public string name;
		public Vector3 offset;
		public Vector3 eulerRotation;
		public float speedMin;
		public float speedMax;
	}
	
	public Transform targetTransform;
	
	public Profile[] profiles;
	
	public int currentProfile;
	
	private Vector3 restPosition;
	private Quaternion restRotation;
	
	public float currentSpeed = 1.0f;
	private float currentPos;
	
	public override void SetProfile(string profileName)
    {
		int i = 0;
		foreach (Profile profile in profiles) 
        {
			if (string.Equals (profile.name, profileName, StringComparison.InvariantCultureIgnoreCase)) 
            {
				currentProfile = i;
				// Starting at the profile's minimum positive speed sends the next swing toward the
				// offset pose.
				currentSpeed = profiles[currentProfile].speedMin;
				return;
			}
			i++;
		}
	}
	// Use this for initialization
	void Start () 
	{
		restPosition = targetTransform.localPosition;
		restRotation = targetTransform.localRotation;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		Profile currentProfileRef = profiles[currentProfile];
		
		currentPos += Time.deltaTime * currentSpeed;
		
		if (currentSpeed >= 0) 
        {
			// Example: speed 1 at position 0.9 with a 0.2 s frame reaches 1.1, so position clamps
			// to 1 and speed becomes minus a random value between speedMin and speedMax.
			if (currentPos >= 1.0f) 
            {
				currentSpeed = -UnityEngine.Random.Range(currentProfileRef.speedMin, currentProfileRef.speedMax);
				currentPos = 1.0f;
			}
		} else 
        {
			if (currentPos <= 0.0f) 
            {
				currentSpeed = UnityEngine.Random.Range(currentProfileRef.speedMin, currentProfileRef.speedMax);
				currentPos = 0.0f;
			}
		}
		
		targetTransform.localPosition = restPosition + currentProfileRef.offset * currentPos;
		targetTransform.localRotation = Quaternion.Lerp(restRotation, restRotation * Quaternion.Euler(currentProfileRef.eulerRotation), currentPos);
	}
}
