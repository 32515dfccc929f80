/*
 * When tracking is on, each frame this aims its camera at the scene manager's player transform.
 * The aim is worked out in the frame of the camera's pose cached in Start. The player is carried
 * into that local frame, optionally flattened, turned into a look rotation and optionally clamped.
 * It is then composed back onto the start rotation, with roll optionally removed. Activation
 * toggles the whole GameObject, so Update stops while the camera is deactivated.
 */
using UnityEngine;

public class SchoolCamera : MonoBehaviour {

	[SerializeField]
	private Camera cameraItem;
	
	[SerializeField]
	public bool isTrackingCam;
	private Transform trackTarget;
	
	[SerializeField]
	private float maxAngle = 30.0f;
	
	[SerializeField]
	private bool restrictAngle;
	
	[SerializeField]
	private bool removeRoll = true;
	
	[SerializeField]
	private bool restrictToHorizontal;
	
	private Quaternion fwdDir;
	private Matrix4x4	fwdMatrix;
	private Matrix4x4	inverseFwdMatrix;
	
	// Use this for initialization
	void Start () {
	
		trackTarget = Singleton<SchoolSceneManager>.Instance.tempPlayerTF;
		
		// cache src 
		fwdDir = cameraItem.transform.rotation;
		fwdMatrix = Matrix4x4.TRS(cameraItem.transform.position, fwdDir, Vector3.one );
		// The pose is cached only once here, so moving the camera later does not change the
		// reference frame.
		inverseFwdMatrix = fwdMatrix.inverse;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
		if(isTrackingCam)
		{
			// get position relative to source				
			Vector3 destOrigin = inverseFwdMatrix.MultiplyPoint(trackTarget.transform.position);
			
			if(restrictToHorizontal)
			{
				// Zeroing the local height limits the look to a turn within the starting
				// horizontal plane.
				destOrigin.y = 0;	
			}
			
			// get look vector to point to source
			Quaternion destDir = Quaternion.LookRotation(destOrigin);
			
			// clamp to max angle
			if(restrictAngle)
			{
				float angle = Quaternion.Angle(destDir, Quaternion.identity);
				if (angle > maxAngle)
				{
					// With maxAngle 30 and angle 60, t is 0.5, so the result sits 30 degrees from
					// the start direction.
					destDir = Quaternion.Slerp(Quaternion.identity, destDir, maxAngle / angle);
				}
			}
			
			Quaternion newDir = fwdDir * destDir;
			
			// remove roll
			if(removeRoll)
			{
				Vector3 euler = newDir.eulerAngles;
				euler.z = 0.0f;
				newDir = Quaternion.Euler( euler );
			}
			
			// apply to camera
			cameraItem.transform.rotation = newDir;
			
		}
	}
	
	public void ActivateCamera()
	{
		gameObject.SetActive(true);
	}
	
	public void DeactivateCamera()
	{
		gameObject.SetActive(false);
	}
	
	public Camera GetCamera()
	{
		return cameraItem;	
	}
}
