/*
 * Builds a spline through a NavMesh path between two transforms and moves a marker along it. Start
 * builds the first path at once. Each frame Update moves the marker and, if either end has moved
 * since the previous frame, schedules a rebuild after delayPathCalculation seconds. isPathDirty
 * blocks further scheduling until CalculatePath finishes, and that call reads the positions as
 * they are when it runs.
 */
using UnityEngine;

public class NavCurve : MonoBehaviour {
	
	#region Inspector
	[SerializeField]
	private Transform startTF;
	
	[SerializeField]
	private Transform endTF;
	
	[SerializeField]
	private CurvySpline curve;
	
	[SerializeField]
	private Transform markerTF;
	
	[SerializeField]
	private float delayPathCalculation = 1f;
	
	[SerializeField]
	private float speed = 5f;	
	#endregion
	
	#region Private Members
	private Vector3 lastStartPos;
	private Vector3 lastEndPos;
	private bool isPathDirty;
	private bool hasPath;
	private NavMeshPath path;
	#endregion

	void Start () {

		curve = CurvySpline.Create();
		CreatePath();
	}

	void Update () {
	
		InterpolateAlongSpline();
	
		if(lastStartPos != startTF.position || lastEndPos != endTF.position)
		{
			if(isPathDirty == false)
			{
				CreatePath(delayPathCalculation);
			}
		}
		
		
		
		lastStartPos = startTF.position;
		lastEndPos = endTF.position;
	}
	
	#region CreatePath
	private void CreatePath()
	{
		Debug.Log("CreatePath");
		CalculatePath();
	}
		
	private void CreatePath(float delay)
	{
		isPathDirty = true;
		Invoke("CalculatePath", delay);
	}	
	#endregion
	
	#region CalculatePath
	private void CalculatePath()
	{
		if(curve!=null)
		{
			curve.Destroy();
		}
		
		Destroy(curve.gameObject);
		curve = null;
		
		curve = CurvySpline.Create();
		curve.AutoRefresh = true;
		curve.Interpolation = CurvyInterpolation.TCB;
		curve.Tension = 0.42f;
		
		
		
		path = new NavMeshPath();
		
		// Bitwise union of the two NavMesh layers, so the path may cross either of them.
		int mask = 1 << NavMesh.GetNavMeshLayerFromName("Default")	| 1 << NavMesh.GetNavMeshLayerFromName("DoorArea");

		if (!NavMesh.CalculatePath( NavigationController.GetPositionOnNavMesh( startTF.position), NavigationController.GetPositionOnNavMesh(endTF.position), mask, path) )
		{
			Debug.LogError("Path creation failed");
		}
		
		// On a partial or invalid path the new spline stays empty and InterpolateAlongSpline hides
		// the marker.
		if(path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
		{
			Debug.LogWarning("Path =" + path.status);
		}
		else
		{		
			foreach(Vector3 corner in path.corners)
			{
				curve.Add(new Vector3[]{corner});
			}
			
			curve.RefreshImmediately();
		}
		
		isPathDirty = false;
	}	
	#endregion
	
	#region InterpolateAlongSpline	
	private void InterpolateAlongSpline()
	{
		if(curve.IsInitialized == true && path.status == NavMeshPathStatus.PathComplete)
		{
			markerTF.gameObject.SetActive(true);
			// Mathf.Repeat loops the distance: with speed 5 and a length of 20, at 5 seconds 25
			// wraps to 5.
			markerTF.position = curve.InterpolateByDistance(Mathf.Repeat(Time.time * speed, curve.Length));
		}
		else
		{
			markerTF.gameObject.SetActive(false);
		}		
	}
	#endregion
	
	
}
