/*
 * Marks one side of a door as a navigation target: an agent sent here gets ActivateInRange within
 * 1 unit, which opens the shared NavDoorController's doors in this side's direction.
 */
using UnityEngine;

public class NavDoor : MonoBehaviour, INavigationDest
{
    
    [SerializeField]
    public Transform navDestination;


    [SerializeField]
    NavDoorController.eDoorDirection openDoorDirection;
    
    public NavAgentController onlyPermitAgent;
    NavDoorController doorController;


    // Use this for initialization
    void Start()
    {
    }
    
    public void Setup(NavDoorController pDoorController)
    {
        doorController = pDoorController;
    }
    
    public void InteractWithDoor()
    {
    }

    public Vector3 GetWorldPosition()
    {
        return transform.position;
    }

    public void ActivateInRange()
    {
        // Requires NavDoorController.Setup to have run, as doorController is unset before it.
        doorController.OpenDoors(openDoorDirection);
    }

    public float GetRange()
    {
        return 1f;
    }

    void OnDrawGizmosSelected()
    {
        if (navDestination != null)
        {
            Gizmos.color = Color.green;
            // The green line leads to the point agents are sent to when this door is clicked.
            Gizmos.DrawLine(transform.position,navDestination.transform.position);
        }
    }
}
