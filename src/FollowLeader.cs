using UnityEngine;

/*
 * A script to make this object follow a leader, and prevent it 
 * from occupying the same physical space as the leader, or the leader's path,
 * using Navmesh obstacles when appropriate, NavMesh Agents when not.
 */
public class FollowLeader : MonoBehaviour {

    public NavAgentController agentController;

	public NavMeshAgent leader; //The agent to follow
	public Vector3 leaderOffset; //An offset to adjust, if we want to follow at a short distance away from the position of the leader
	public float minDistanceStartMoving = 2.0f; //min distance to the leader when we should start moving, using an AgentController to navigate
	public float maxDistanceStopMoving = 1.0f; //max distance to the leader within which we should stop moving, using an ObstacleController to avoid the leader
    /// <summary>
    /// During the first second after level load the follower does not chase. It then switches to
    /// obstacle mode once.
    /// </summary>
    private bool startupMoveReset = true;

    private float minAgentModeTime = 5.0f; // min period of time (from the moment we switch from obstcle mode to agent mode) in which we should remain an agent, regardless of the distance between us and our leader

    private bool goToAgentMode; // flag that indicates that the memeber wants to switch to NavMesh Agent mode
    private bool goToObstacleMode; // flag that indicates that the memeber wants to switch to NavMesh Obstacle mode
    private bool hasMoved; //flag indicating if we have moved in this formation ever yet
    private bool commenceBarge; //flag indicating if we can use obstacle mode to barge through the ppl ahead of us
    private float agentModeStartTime; //time at wehich we started being an agent off a navmeshobstacle

	void Start () {

	}

    // special flag indicating that we can barge now, height of ballache
    public void AllowBarging()
    {
        // Barging can only start from obstacle mode.
        if (GetComponent<NavMeshObstacle>().enabled == true)
        {
            commenceBarge = true;
        }
    }

	// Update is called once per frame
	void Update () {

        // Mode flags set lower down are applied at the top of the next Update. So the obstacle is
        // off for a frame before the agent turns on.
        NavMeshAgent agent = GetComponent<NavMeshAgent>();

        //If this member wants to turn on nav-agent mode, make the switch as soon as it's safe to do so.
        if (goToAgentMode && !commenceBarge)
		{
            if (!agent.enabled)
            {
                //Record the time of the last time we switch to NavMesh Agent mode.
                agentModeStartTime = Time.timeSinceLevelLoad;

                agent.enabled = true;
            }
			goToAgentMode = false;
            agent.speed = leader.speed;
        }

		//If this member wants to use NavMesh Obstacles, make the switch as soon as it's safe to do so.
		if (goToObstacleMode && !commenceBarge)
        {
            // The agent is turned off before the obstacle turns on.
            agent.enabled = false;
            GetComponent<NavMeshObstacle>().enabled = true;

            goToObstacleMode = false;
		}

        // OK TIME TO GO BYE
        if (commenceBarge)
        {
            NavMeshObstacle obstacle = GetComponent<NavMeshObstacle>();
            obstacle.enabled = false;
            goToAgentMode = true;
            goToObstacleMode = false;
            // Cleared so the follower cannot drop back to obstacle mode until it has moved again.
            hasMoved = false;

            commenceBarge = false;
        }

		Vector3 myPosition = transform.position;
		// leaderOffset is in the leader's local space. The result is snapped onto the navmesh.
		Vector3 desiredPosition = NavigationController.GetPositionOnNavMesh(leader.transform.TransformPoint(leaderOffset));
		float distanceBetweenMyPositionAndDesiredPosition = (desiredPosition - myPosition).magnitude;

        if (startupMoveReset)
        {
            if (Time.timeSinceLevelLoad > 1.0f)
            {
                goToObstacleMode = true;
                startupMoveReset = false;
            }
        }
        // The agent should only move if it is far from its destination...
        else if (distanceBetweenMyPositionAndDesiredPosition > minDistanceStartMoving)
        {
            NavMeshObstacle obstacle = GetComponent<NavMeshObstacle>();

            obstacle.enabled = false;
            goToAgentMode = true;
            
            // On the frame the switch is requested the agent is still off, so movement starts a
            // frame later.
            if (agent.enabled)
            {
                agentController.MoveToPosition(desiredPosition);
                hasMoved = true;
            }
		}
        // ... and revert to obstacle mode if we're close enough to our leader and 
        // we've had enough time to be a NavMesh Agent, so we can go back again
        else if (distanceBetweenMyPositionAndDesiredPosition < maxDistanceStopMoving)
        {
            /* Once we've been given a target, a NavMesh Agent will always try to reach it,
             * but we don't always want that to be the case. If we're close enough to our leader, 
             * that's not where we want to go, so set our destination back to our current location.
             */
            if (agent.enabled)
            {
                // Warping to the current position and clearing the path drops the old destination,
                // so the agent stops.
                agent.Warp(this.transform.position);
                agent.ResetPath();
			}

            // only switch back to obstacle mode after a period of time; 
            // this will avoid irrotant snapping that ruins the whole aggent/avoid thing
            if (hasMoved && Time.timeSinceLevelLoad - agentModeStartTime > minAgentModeTime)
            {
                goToObstacleMode = true;
            }
        }
	}
}
