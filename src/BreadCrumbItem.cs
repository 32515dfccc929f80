/*
 * Moves one NavMesh agent toward points snapped onto the NavMesh and raises OnReachedDestination
 * when it nears the current target. WarpToDestination teleports the agent and disarms the arrival
 * check, and SetDestination starts pathing and arms it.
 */
using UnityEngine;

public class BreadCrumbItem : MonoBehaviour {
	
	#region Events
	public event System.Action OnReachedDestination;
	#endregion
	
	
	#region Cache References
	private NavMeshAgent agent;
	#endregion
	
#region Cache References
	private bool hasDestination;
	#endregion	
	
	#region MonoBehaviour
	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
	}
	#endregion

	
	#region Public
	public void WarpToDestination(Vector3 dest)
	{
		hasDestination = false;
		agent.Warp(NavigationController.GetPositionOnNavMesh(dest));
	}
	
	public void SetDestination(Vector3 dest)
	{
		hasDestination = true;
		agent.SetDestination(NavigationController.GetPositionOnNavMesh(dest));
	}	
	#endregion
	
	#region Unity


	void Update()
	{
		if(hasDestination == false)
		{
			return;
		}
		
		// Frames with no path yet are skipped, so remainingDistance is only read once a path
		// exists.
		if(agent.hasPath == false)
		{
			return;
		}
		
		// The event fires on every frame the agent stays within 0.1 units, until a listener warps
		// or re-targets it.
		if(agent.remainingDistance < 0.1f)
		{
			if(OnReachedDestination != null)
			{
				OnReachedDestination();
			}
		}
	}
	#endregion
}
