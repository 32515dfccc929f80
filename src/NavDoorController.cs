/*
 * Opens a pair of door leaves with HOTween rotations when either NavDoor side asks, and closes
 * them automatically. Setup links both sides to this controller, records each leaf's starting
 * local rotation and caches every NavMeshAgent in the scene. While open, both sides are
 * deactivated; Update closes the doors and reactivates them once no cached agent is within 1.5
 * units.
 */
using UnityEngine;
using Holoville.HOTween;


public class NavDoorController : MonoBehaviour
{
    [SerializeField]
    NavDoor doorSide1;

    [SerializeField]
    NavDoor doorSide2;

    [SerializeField]
    Transform door1;

    [SerializeField]
    Transform door2;

    bool areDoorsOpen = false;

    public enum eDoorDirection
    {
        TOWARDS,
        AWAY
    }
    Vector3 door1OriginalRotation;
    NavAgentController mitchell;
    Vector3 door2OriginalRotation;
    
    NavMeshAgent[] characters;
    
    // Use this for initialization
    void Start()
    {
        Setup();

    }
    void Setup()
    {
        doorSide1.Setup(this);
        doorSide2.Setup(this);

        if (door1 != null)
        {
            door1OriginalRotation = door1.transform.localRotation.eulerAngles;
        }
        if (door2 != null)
        {
            door2OriginalRotation = door2.transform.localRotation.eulerAngles;
        }
        // Agents created after Start are not in this list, so they never hold the doors open.
        characters = FindObjectsOfType(typeof(NavMeshAgent)) as NavMeshAgent[];
        mitchell = GameObject.FindGameObjectWithTag("Player-Mitchell").GetComponent<NavAgentController>();
    }
    // Update is called once per frame
    void Update()
    {
        CheckCloseDoors();
    }

    void CheckCloseDoors()
    {
        if (!areDoorsOpen) 
        {
            return;
        }
        // An agent close by keeps the doors open.
        bool agentNearby = false;
        foreach (NavMeshAgent character in characters)
        {
            // Squared distance is compared with 1.5 squared (2.25) to skip a square root: an agent
            // 1.4 away gives 1.96 and keeps the doors open.
            if ((character.transform.position - this.transform.position).sqrMagnitude <1.5f*1.5f )
            {
                agentNearby = true;
            }
        }

        if (!agentNearby)
        {
            CloseDoors();
        }
        

    }

    public void OpenDoors(eDoorDirection direction)
    {
        // Repeated opens are ignored, so the first direction stays until the doors close.
        if (areDoorsOpen) { return; }

        areDoorsOpen = true;
        int angle = 0;
        if (direction == eDoorDirection.TOWARDS)
        {
            // TOWARDS turns each leaf -90 degrees about local Y from its stored rotation, AWAY
            // turns it +90; each tween lasts 1 second.
            angle = -90;
        }
        else
        {
            angle = 90;
        }
        if (door1 != null)
        {
            Debug.Log("opening door 1");
            HOTween.To(door1.transform, 1, "localRotation", door1OriginalRotation + (new Vector3(0, angle, 0)));
        }
        if (door2 != null)
        {
            Debug.Log("opening door 2");
            HOTween.To(door2.transform, 1, "localRotation", door2OriginalRotation + (new Vector3(0, angle, 0)));
        }

        doorSide1.gameObject.SetActive(false);
        doorSide2.gameObject.SetActive(false);
    }
    public void CloseDoors()
    {
        areDoorsOpen = false;
        if (door1 != null)
        {
            HOTween.To(door1.transform, 1, "localRotation", door1OriginalRotation);
        }
        if (door2 != null)
        {
            HOTween.To(door2.transform, 1, "localRotation", door2OriginalRotation);
        }
        doorSide1.gameObject.SetActive(true);
        doorSide2.gameObject.SetActive(true);
    }
}
