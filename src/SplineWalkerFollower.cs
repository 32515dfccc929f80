using UnityEngine;

public class SplineWalkerFollower : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public SplineWalker followingObject;
	public float followDistance = 0f;

	public CurvySpline curvySpline;


	public bool doRotationToo = false;
	public bool followWithLag = false;
	public bool followWithAcceleration = false;

	public float followLag;
	public float changeSpeed;

	private float mySplinePos = 0f;  //not in t, absolute distance

	void FixedUpdate () {
		float followPos = curvySpline.TFToDistance(followingObject.TF);
		followPos += followDistance;
		if(followWithAcceleration == true){			
			// When the target is numerically behind us, it has lapped the loop, so one spline
			// length is added to keep it ahead.
			bool wrapAroundLoop = (followPos < mySplinePos); 
			if(wrapAroundLoop == true){
				//In this case we need to wrap around the spline,
				//make +1 represent the position one lap along
				//from just below us
				followPos += curvySpline.Length;
			}
			
			// Moves a fixed distance each physics step, but never passes the target.
			mySplinePos += changeSpeed;
			if(mySplinePos > followPos){
				//if we try to go further then our position?
				mySplinePos = followPos;
			}
		}else if(followWithLag == true){
			//do lagging
			bool wrapAroundLoop = (followPos < mySplinePos); 
			if(wrapAroundLoop == true){
				//In this case we need to wrap around the spline,
				//make +1 represent the position one lap along
				//from just below us
				followPos += curvySpline.Length;
			}
			// Eases toward the target, which is kept ahead across the loop seam.
			Gardadex_Utils.LagTo(ref mySplinePos, followPos, followLag);
			
		}else{
			//old boring follow, just teleport...
			mySplinePos = followPos;
		}
		
		
		//Make sure we dont go past the end
		if(mySplinePos > curvySpline.Length){
			mySplinePos -= curvySpline.Length;
		}else if(mySplinePos < 0f){
			mySplinePos += curvySpline.Length;
		}
		
		
		transform.position = curvySpline.InterpolateByDistanceFast(mySplinePos);
		if(doRotationToo == true){
			float tf = curvySpline.DistanceToTF(mySplinePos);
			transform.rotation = curvySpline.GetOrientationFast(tf);
		}
	}
}
