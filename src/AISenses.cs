using UnityEngine;

/// <summary>
/// Player detection through view cones. Callers poll CheckSenses; nothing is sensed per frame on
/// its own.
/// </summary>
public class AISenses : MonoBehaviour {

    [SerializeField]
    private float offsetAngle = 0f;
	[SerializeField]
	private Viewcone[] viewCones;

	private Vector3 lastKnownPlayerPosition;
	private float lastKnownPlayerPositionTime;

	private float largestRadius;
	private GameObject playerObject;

	private int roomLayerMask;
    private int coneDetectMask;

	[System.NonSerialized]
	public bool playerInRoom;

	void Start () {

		playerObject = Singleton<SchoolSceneManager>.Instance.tempPlayerTF.gameObject;
		CalculateLargestRadius();
        // NavMesh layer index, a separate numbering from physics layers.
        roomLayerMask = (1 << NavMesh.GetNavMeshLayerFromName("Room"));
        playerInRoom = false;
        // The raycast ignores characters, camera triggers and waypoints, so any hit means scenery
        // lies in the way.
        coneDetectMask = ~((1 << LayerMask.NameToLayer("Characters")) |
            (1 << LayerMask.NameToLayer("CameraTriggers")) | 
            (1 << LayerMask.NameToLayer("Waypoints")));
    }
	

	void Update () {
        
    }

	public bool CheckSenses()
	{
		bool playerSensed = false;

        // A player standing on "Room" navmesh within 0.1 is never sensed. No navmesh within 0.1
        // counts as not in a room.
        NavMeshHit hit;
        // sample against all navmesh layers
        if (NavMesh.SamplePosition(playerObject.transform.position, out hit, 0.1f, -1))
            if ((hit.mask & roomLayerMask) != 0)
            {
                playerInRoom = true;
                return false;
            }

        playerInRoom = false;
		playerSensed = CheckCone();

		return playerSensed;
	}

	private bool CheckCone()
	{
		bool playerSensed = false;

        // Unnormalised, because the raycast and angle checks need only its direction.
        Vector3 rayDirection = (playerObject.transform.position - transform.position);
	    Debug.DrawRay(transform.position, rayDirection);

		// first of all (although an optimisation) check the player is even in range, 
		// check against largest radius
        if (Vector3.Distance(transform.position, playerObject.transform.position) < (largestRadius))
        {
            // loop cones
            foreach (Viewcone viewCone in viewCones)
            {
                // The loop stops at the first cone that senses. Earlier cones take priority, and
                // later ones are not drawn that frame.
                DrawCone(viewCone);
                // only check if we've -not already- sensed the player
                playerSensed = CheckCone(viewCone, rayDirection);

                if (playerSensed)
                    break;
            }
        }

		return playerSensed;

	}

    /// <summary>
    /// Checks run in order: distance, then half-angle around forward turned by offsetAngle, then
    /// line of sight, then a random roll. Example: angle 90 allows 45° either side.
    /// </summary>
    private bool CheckCone(Viewcone cone, Vector3 rayDirection)
    {
        bool coneSensed = false;
        // player's position will not be above or below view distance so check now
        if (Vector3.Distance(transform.position, playerObject.transform.position) < (cone.distance))
        {
            // get angle between forward vector and ray, if inside cone angle we're in range
            // By default, this is aligned to eye height+a bit of adjustment at runtime anyway, 
            // so this gives us a predictable cone direction instead 
            if (Vector3.Angle(rayDirection, Quaternion.Euler(0.0f, cone.offsetAngle, 0.0f) * transform.forward) < (cone.angle * 0.5f))
            {

                // first check distance and angle against cone, then we know we are in range
                RaycastHit hit;

                if (Physics.Raycast(transform.position, rayDirection, out hit, cone.distance, coneDetectMask))
                {
                    Debug.Log("Can not see player (hit: "+hit.transform.tag + " | " + hit.transform.gameObject.name + ")");
                }
                else
                {

                    // to add randomness to the cone detection, we will utilize a probability value check
                    if (UnityEngine.Random.Range(0.0f, 1.0f) <= cone.alertProbability)
                    {
                        // Each call rolls again. alertProbability 0.25 passes on roughly one call
                        // in four.
                        coneSensed = true;

                        // track last known position 
                        lastKnownPlayerPosition = playerObject.transform.position;
                        // Updated only on a successful sense; otherwise the last values remain.
                        lastKnownPlayerPositionTime = Time.time;

                    }
                }
            }
        }


        return coneSensed;

    }

	// debug draw the cone
	private void DrawCone(Viewcone cone)
	{
		// left side of cone
		Quaternion rot1 = Quaternion.Euler(0, cone.offsetAngle + -cone.angle * 0.5f, 0);
		// Edges are drawn in the horizontal plane only.
		Vector3 dir = transform.position + (rot1 * transform.forward * cone.distance);
		Debug.DrawLine(transform.position, dir, cone.debugColor);
		
		// right side of cone
		Quaternion rot2 = Quaternion.Euler(0, cone.offsetAngle + cone.angle * 0.5f, 0);
		Vector3 dir2 = transform.position + (rot2 * transform.forward * cone.distance);
		Debug.DrawLine(transform.position, dir2, cone.debugColor);
	}



	public Vector3 GetLastKnownPlayerPosition()
	{
		return lastKnownPlayerPosition;
	}

	public float GetLastKnownPlayerPositionTime()
	{
		return lastKnownPlayerPositionTime;
	}

	/// <summary>
	/// largestRadius starts at 0. With no cones it stays 0, so nothing is ever in range.
	/// </summary>
	private void CalculateLargestRadius()
	{
		foreach(Viewcone viewCone in viewCones)
		{
			
			if(viewCone.distance > largestRadius)
			{
				largestRadius = viewCone.distance;
			}
		}
	}
	
	void OnDrawGizmosSelected() {
	
		foreach(Viewcone viewCone in viewCones)
		{
			
			DrawCone(viewCone);
		}
		
	}
}
