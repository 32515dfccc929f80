/*
 * Returns random child Waypoints, inactive ones included, collected in Awake; currentWaypoints
 * starts as a copy of all of them and is refilled only when empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaypointController : MonoBehaviour {

	Waypoint[] allWaypoints;
	
	private List<Waypoint> currentWaypoints;

	void Awake () {
		allWaypoints = this.gameObject.GetComponentsInChildren<Waypoint>(true);
		currentWaypoints = new List<Waypoint> (allWaypoints);
	}

	public Waypoint GetRandomWaypoint()
	{
		if (currentWaypoints.Count == 0)
		{
			currentWaypoints.AddRange(allWaypoints);
		}

		// The pick stays in the list, so any waypoint can come back again.
		return currentWaypoints[ Random.Range(0,currentWaypoints.Count)];
	}
	
	

	public Waypoint GetDifferentRandomWaypoint(Waypoint notThisWaypoint)
	{
		// With fewer than two waypoints any one is returned, possibly notThisWaypoint; otherwise
		// picks repeat until one differs.
		if (allWaypoints.Length < 2)
		{
			return GetRandomWaypoint();
		}
		bool foundwp = false;
		Waypoint waypointToReturn = null; 
		while (!foundwp){
			waypointToReturn = GetRandomWaypoint();
			if (waypointToReturn != notThisWaypoint){
				foundwp = true;
			}
		}
		return waypointToReturn;
	} 
}
