/*
 * Turns left clicks into movement, interactions and agent switching. A click is dropped if a ray
 * from camera2D hits navigationSuppressionMask; otherwise a ray from the active camera against
 * navigationLayerMask decides by hit layer: interaction triggers get OnClicked, NavDoors send an
 * agent to the door, collectables are collected or walked to, and anything else is walked to.
 * Points on the alternate nav layer go to another controller that can walk there. Cutscene and
 * collect sequences block clicks through messenger events.
 */
using UnityEngine;

public class NavigationController : MonoBehaviour
{

    [SerializeField]
    LayerMask navigationLayerMask;

    [SerializeField]
    LayerMask navigationSuppressionMask;

    [SerializeField]
    public NavAgentController agentController;

    [SerializeField]
    NavAgentController primaryController;

    [SerializeField]
    NavAgentController[] otherControllers;
    private CameraController cameraController;

    [SerializeField]
    Transform marker;

    [SerializeField]
    Collider totalNavArea;

    public Camera camera2D;

    Vector3 mousePosDown;
    bool isNavInteractionDisabled;

    /// <summary>
    /// layers the agents walk on by default.
    /// </summary>
    static int allWalkableLayers;

    /// <summary>
    /// layers that can be walked on if target is different.
    /// </summary>
    static int alternateLayers;
    /// <summary>
    /// The masks are static and set here, so the static GetPositionOnNavMesh samples no layers
    /// until an instance has woken.
    /// </summary>
    void Awake()
    {
        // Each term sets the bit for a named nav mesh layer; with Default at 0 and Room at 3 the
        // mask would be 1|8 = 9.
        allWalkableLayers = ( 1 << NavMesh.GetNavMeshLayerFromName("Default")) | (1 << NavMesh.GetNavMeshLayerFromName("Room"));
        alternateLayers = (1 << NavMesh.GetNavMeshLayerFromName("GirlsToilet"));
        AddListeners();
    }
    void Start()
    {
        cameraController = Singleton<SchoolSceneManager>.Instance.camController;
    }
    void OnDestroy()
    {
        RemoveListeners();
    }

    void AddListeners()
    {
        // Cutscene and collect events share one flag, so whichever end event comes first
        // re-enables clicks.
        Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleStartCutscene);
        Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleEndCutscene);

        Messenger.AddListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_START, HandleCollectItemStart);
        Messenger<eCollectableType>.AddListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleCollectItemEnd);
    }

    void RemoveListeners()
    {
        Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleStartCutscene);
        Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleEndCutscene);

        Messenger.RemoveListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_START, HandleCollectItemStart);
        Messenger<eCollectableType>.RemoveListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleCollectItemEnd);
    }

    void HandleCollectItemStart()
    {
        isNavInteractionDisabled = true;
    }

    void HandleCollectItemEnd(eCollectableType itemType)
    {
        isNavInteractionDisabled = false;
    }
    void HandleStartCutscene(eCutsceneInteraction interaction)
    {
        // Only Scene and FrozenCharacter cutscenes block clicks, yet any cutscene end clears the
        // block.
        if (interaction == eCutsceneInteraction.Scene || interaction == eCutsceneInteraction.FrozenCharacter)
        {
            isNavInteractionDisabled = true;
        }
    }
    void HandleEndCutscene(eCutsceneInteraction interaction)
    {
        isNavInteractionDisabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mousePosDown = Input.mousePosition;
            CheckUserInput(mousePosDown);
        }
    }

    public void SetAgentController(NavAgentController newController)
    {
        // The old controller stops barging, drops to priority 60 and resumes following unless it
        // is the primary; the new one gets priority 50, barges and stops following unless primary.
        // Every non-primary controller needs a FollowLeader.
        if (agentController != newController)
        {
            agentController.bargeOthersWhenBlocked = false;
            if (agentController != primaryController)
            {
                agentController.GetComponent<FollowLeader>().enabled = true;
            }
            agentController.SetAvoidancePriorityDiminished();
            agentController = newController;
            newController.SetAvoidancePriorityElevated();
            newController.bargeOthersWhenBlocked = true;
            if (newController != primaryController)
            {
                newController.GetComponent<FollowLeader>().enabled = false;
            }
        }
    }

    public void Reset()
    {
        SetAgentController(primaryController);
    }
    
    void CheckUserInput(Vector3 mousePos)
    {

        if ((this.isNavInteractionDisabled))
        {
            return;
        }
        bool updateMarkerFlag = true;
        RaycastHit hit;
        Ray ray2D = camera2D.ScreenPointToRay( mousePos );
        // Any hit on the suppression mask through camera2D swallows the click.
        if( Physics.Raycast(ray2D, out hit, 1000.0f, navigationSuppressionMask) )
        {
            return;
        }
        

        Ray ray = cameraController.GetActiveCamera().GetCamera().ScreenPointToRay(mousePos);
        Debug.DrawRay(ray.origin, ray.direction, Color.red);

        if (Physics.Raycast(ray, out hit, 1000.0f, navigationLayerMask))
        {
            Vector3 destination = GetPositionOnNavMesh(hit.point);
            Debug.Log("NavigationController::hit layer:"+hit.collider.gameObject.layer +" : "+LayerMask.LayerToName(hit.collider.gameObject.layer) + " : "+hit.collider.gameObject.name);

            bool updateDestinationFlag = false;
            // Trigger interactions return before the marker update, so no marker appears for them.
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer("TriggerInteraction"))
            {
                hit.collider.gameObject.SendMessage("OnClicked", SendMessageOptions.DontRequireReceiver);
                return; // interaction is not nav interaction. 
            }
            else if (hit.collider.gameObject.layer == LayerMask.NameToLayer("NavDoor"))
            {
                Debug.Log("Nav Door Hit");
                NavDoor navDoor = hit.collider.gameObject.GetComponent<NavDoor>();
                navDoor.InteractWithDoor();
                // The agent goes to the door's navDestination rather than the clicked collider,
                // with the NavDoor passed so it opens on approach.
                destination = GetPositionOnNavMesh(navDoor.navDestination.position);

                // A door limited to one agent gives that agent control and halts the primary by
                // sending it to its own position; otherwise the primary takes control and walks
                // there.
                if (navDoor.onlyPermitAgent != null)
                {
                    SetAgentController(navDoor.onlyPermitAgent);
                    agentController.MoveToPosition(destination, eDestinationType.DOOR, navDoor);
                    primaryController.MoveToPosition(primaryController.transform.position);
                }
                else
                {
                    SetAgentController(primaryController);
                    agentController.MoveToPosition(destination, eDestinationType.DOOR, navDoor);
                }
            }
            else if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Collectables"))
            {
                AbstractCollectable collectable = hit.collider.GetComponent<CollectableCollider>().GetCollectable();
                // An in-range collectable is collected at once with no marker; otherwise its nav
                // point becomes the destination.
                if (collectable.isUserInRange())
                {
                    collectable.CollectItem();
                    updateMarkerFlag = false;
                }
                else
                {
                    destination = GetPositionOnNavMesh(collectable.GetNavDest().position);
                    updateDestinationFlag = true;
                }
            }
            else
            {
                updateDestinationFlag = true;
            }

            if (updateDestinationFlag == true)
            {
                NavMeshHit navMeshHit;
                // Sampling within 0.1 units on the alternate layers tells whether the target lies
                // on an area only some agents can walk.
                if( NavMesh.SamplePosition(destination, out navMeshHit, 0.1f, alternateLayers) )
                {
                    // navigate with the controller that can walk there
                    foreach (NavAgentController navAgentController in otherControllers)
                    {
                        // Each controller whose walkable mask overlaps the sampled area is chosen
                        // and moved in turn, so with several matches the last becomes
                        // agentController.
                        if ( ( navAgentController.GetNavigationMask() & navMeshHit.mask) != 0)
                        {
                            SetAgentController(navAgentController);
                            navAgentController.MoveToPositionDisableFollow(destination);
                        }
                    }
                }
                else
                {
                    // keep with same controller
                    if(agentController != primaryController && !NavMesh.SamplePosition(agentController.transform.position, out navMeshHit, 0.01f, alternateLayers))
                    {
                        // need to change back to the primary controller now.
                        SetAgentController(primaryController);
                    }
                    // A non-primary agent still standing on the alternate area keeps control and
                    // walks out itself.
                    agentController.MoveToPosition(destination);
                }
            }
            if (updateMarkerFlag == true)
            {
                // Toggling the marker off and on makes its OnEnable run for every click; it sits
                // 0.01 units above the destination.
                marker.gameObject.SetActive(false);
                marker.transform.position = destination + new Vector3(0, 0.01f, 0);
                marker.gameObject.SetActive(true);
            }
        }
        else
        {
            Debug.LogWarning("NavigationController::Nothing hit");
        }
    }

    /// <summary>
    /// Picks X and Z uniformly inside totalNavArea's bounds at height 0, then snaps the point to
    /// the nav mesh.
    /// </summary>
    public Vector3 GetRandomPointOnNavMesh()
    {
        float minX = totalNavArea.bounds.min.x;
        float maxX = totalNavArea.bounds.max.x;
        float minZ = totalNavArea.bounds.min.z;
        float maxZ = totalNavArea.bounds.max.z;

        float randomX = UnityEngine.Random.Range(minX, maxX);
        float randomZ = UnityEngine.Random.Range(minZ, maxZ);

        Vector3 random = new Vector3(randomX, 0, randomZ) ;

        return GetPositionOnNavMesh(random);
    }

    public static Vector3 GetRandomPositionWithinCircle(Vector3 center, float radius)
    {
        // The unit-circle point is scaled and laid on the XZ plane at center's height: (0.5, -0.2)
        // with radius 4 offsets by (2, 0, -0.8).
        Vector2 pos = UnityEngine.Random.insideUnitCircle * radius;

        return GetPositionOnNavMesh(new Vector3(center.x + pos.x, center.y, center.z + pos.y));
    }

    /// <summary>
    /// Gets the position within navmesh.
    /// </summary>
    /// <returns>The position on nav mesh with tolerance 1000f.</returns>
    /// <param name="point">Point World position to sample.</param>
    public static Vector3 GetPositionOnNavMesh(Vector3 point)
    {
        NavMeshHit navHit;
        Vector3 bestPos = Vector3.zero;
        // Searches up to 1000 units on default, room and alternate layers and returns Vector3.zero
        // when nothing is found.
        if (NavMesh.SamplePosition(point, out navHit, 1000, allWalkableLayers | alternateLayers))
        {
            bestPos = navHit.position;
        }
        return bestPos;
    }
}
