/*
 * Keeps an agent wandering between waypoints: Start sends it to a random one, and each arrival
 * picks a different waypoint and moves on.
 */
using UnityEngine;

public class WanderRandom : MonoBehaviour {

    [SerializeField]
    private NavAgentController agentController;

    NavigationController navController;
    private Waypoint currentWaypoint; 

    // Use this for initialization
    void Start()
    {
        navController = Singleton<SchoolSceneManager>.Instance.navController;
        MoveToWaypoint();
    }

    void MoveToWaypoint()
    {
        if (currentWaypoint == null)
        {
            currentWaypoint = Singleton<SchoolSceneManager>.Instance.waypointController.GetRandomWaypoint(); 
        }
        else
        {
            currentWaypoint = Singleton<SchoolSceneManager>.Instance.waypointController.GetDifferentRandomWaypoint(currentWaypoint);
        }
        agentController.MoveToPosition(currentWaypoint.transform.position);

        // Subscribed once per move; OnReachedDestination unsubscribes before calling back here, so
        // only one subscription is live at a time.
        agentController.OnReachedDestination += OnReachedDestination;
    }

    void MoveToRandomPosition()
    {
        // Sends the agent to a random point on the nav mesh instead of a waypoint, with the same
        // one-shot arrival handling.
        Vector3 randPos = navController.GetRandomPointOnNavMesh();
        agentController.MoveToPosition(randPos);
        agentController.OnReachedDestination += OnReachedDestination;
    }

    void OnReachedDestination()
    {
        Debug.Log("OnReachedDestination");
        agentController.OnReachedDestination -= OnReachedDestination;
        MoveToWaypoint();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
