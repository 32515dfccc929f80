/*
 * Drives an AI character for the PlayMaker state machine on the same object: public Start and
 * Update methods move the navigation agent, set animation, face and audio, and report outcomes
 * back as named FSM events such as OnPlayerDetected, OnPlayerCaught or OnWaypointReached. Patrol,
 * pursuit and search each run their own sensing checks, and CheckDistanceToPlayer can end any of
 * them. The isAIDisabled flag, set by collectable sequences and two cutscene types, pauses the
 * agent and makes most entry points return early. Awake subscribes to those messages before Start,
 * which waits one frame before sending OnInitialisationComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaymakerAIMediator : MonoBehaviour, IAIMediator
{
    [SerializeField]
    private NavAgentController mitchellController;

    // Components
    private PlayMakerFSM aiFSM;
    /// <summary>
    /// Fetched in Awake rather than Start so the message handlers can pause the agent as soon as
    /// they are subscribed.
    /// </summary>
    private NavAgentController agentController;
    private bool hasWaypoint;

    private Waypoint currentWaypoint;
    private AISenses senses;

    private bool playerSensed;
    /// <summary>
    /// Player position stored when pursuit ends; a search timeout sends the agent back here.
    /// </summary>
    private Vector3 lastKnownPlayerPosition;

    private float startSearchTime;

    [SerializeField]
    private float idleWaitDuration = 2.0f;

    [SerializeField]
    private float pursuitTimeOut = 3.0f;
    /// <summary>
    /// Set by collect sequences and some cutscenes; most entry points and CheckDistanceToPlayer do
    /// nothing while it is true.
    /// </summary>
    private bool isAIDisabled = false;

    [SerializeField]
    private float searchTimeOut = 3.0f;

    [SerializeField]
    private float searchRadius = 5.0f;

    [SerializeField]
    private float catchDistance = 1.0f;

    public List<Waypoint> inOfficeWaypoints; 

    public AudioClip[] announceSounds;
    public AudioClip[] evadeSounds;
    /// <summary>
    /// Working copies holding the clips not yet played in the current cycle; they are refilled from
    /// the arrays once empty.
    /// </summary>
    private List<AudioClip> announceSoundsToUse;
    private List<AudioClip> evadeSoundsToUse;
    /// <summary>
    /// Last clip played from each set, kept so a refill cannot repeat it straight away.
    /// </summary>
    private AudioClip lastAnnounceSound; 
    private AudioClip lastEvadeSound;

	// Use this for initialization
	void Start()
	{
        aiFSM = GetComponent<PlayMakerFSM>();
        senses = GetComponent<AISenses>();

        // Copying into lists lets clips be removed without changing the serialized arrays.
        announceSoundsToUse = new List<AudioClip>(announceSounds);
        evadeSoundsToUse = new List<AudioClip>(evadeSounds);

        StartCoroutine(WaitForInitialisation());
	}

    void Awake()
    {
        agentController = GetComponent<NavAgentController>();
        AddListeners();
    }

    void OnDestroy()
    {
        RemoveListeners();
    }

    private void AddListeners()
    {
        Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleStartCutscene);
        Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleEndCutscene);

        // Handle collected item
        Messenger.AddListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_START, HandleCollectItemStart);
        Messenger<eCollectableType>.AddListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleCollectItemEnd);
    }

    private void RemoveListeners()
    {
        Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleStartCutscene);
        Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleEndCutscene);
        Messenger.RemoveListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_START, HandleCollectItemStart);
        Messenger<eCollectableType>.RemoveListener(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, HandleCollectItemEnd);
    }

    void HandleCollectItemStart()
    {
        isAIDisabled = true;
        agentController.Pause();
    }

    /// <summary>
    /// The item type is not used; the end message only clears the flag and resumes the agent.
    /// </summary>
    void HandleCollectItemEnd(eCollectableType itemType)
    {
        isAIDisabled = false;
        agentController.UnPause();
    }

    void HandleStartCutscene(eCutsceneInteraction interaction)
    {
        // Only these two interactions pause the AI; other cutscenes leave it running.
        if (interaction == eCutsceneInteraction.ClaraAtGrave || interaction == eCutsceneInteraction.FrozenCharacter)
        {
            isAIDisabled = true;
            agentController.Pause();
        }
    }

    void HandleEndCutscene(eCutsceneInteraction interaction)
    {
        if (interaction == eCutsceneInteraction.ClaraAtGrave || interaction == eCutsceneInteraction.FrozenCharacter)
        {
            isAIDisabled = false;
            agentController.UnPause();
        }
    }
    IEnumerator WaitForInitialisation()
    {
        // Waiting for the end of the frame holds the initialisation event until this frame's Start
        // and Update calls have finished.
        yield return new WaitForEndOfFrame();

        aiFSM.SendEvent("OnInitialisationComplete");
    }

    public void PlayerDetected()
    {
        if (isAIDisabled)
        {
            return;
        }

        // A sighting during Pursue sends nothing; otherwise the pending waypoint-arrival handler
        // is removed first so a late arrival cannot send OnWaypointReached after the switch.
        if (aiFSM.ActiveStateName != "Pursue")
        {
            Debug.Log("FSM EVENT: Sending OnPlayerDetected, state was " + aiFSM.ActiveStateName);
            agentController.OnReachedDestination -= OnReachedDestination;
            aiFSM.SendEvent("OnPlayerDetected");
        }
    }

    public void StartPatrol()
    {
        if (isAIDisabled)
        {
            return;
        }

        // Setup
        GetComponent<NavMeshAgent>().speed = GetComponent<NavAgentController>().walkSpeed; 

        // Get a random waypoint
        if (currentWaypoint == null)
        {
            // The first patrol may pick any waypoint; later ones pass the current waypoint to
            // GetDifferentRandomWaypoint.
            currentWaypoint = Singleton<SchoolSceneManager>.Instance.waypointController.GetRandomWaypoint(); 
        }
        else
        {
            currentWaypoint = Singleton<SchoolSceneManager>.Instance.waypointController.GetDifferentRandomWaypoint(currentWaypoint);
        }

        MoveToWaypoint(); 
    }

    public void UpdatePatrol()
    {
        if (isAIDisabled)
        {
            return;
        }

        // A true result means OnPlayerCaught has already been sent, so sensing is skipped this
        // frame.
        if (CheckDistanceToPlayer())
        {
            return;
        }

        playerSensed = senses.CheckSenses();

        if (playerSensed)
        {
            PlayerDetected();
        }
    }

    IEnumerator WaitForAnnounce(float length)
    {
        yield return new WaitForSeconds(length);

        Debug.Log("FSM EVENT: OnAnnounceComplete");
        aiFSM.SendEvent("OnAnnounceComplete");
    }

    /// <summary>
    /// Shuffle-bag draw: with clips {A, B, C}, last clip C and an empty list, the list refills, a
    /// draw of C is removed and rejected, then A from {A, B} is played; with a single clip the
    /// repeat check is skipped so the loop cannot spin forever.
    /// </summary>
    public void PlayEvadeSound()
    {
        AudioClip clip = null;
        do
        {
            if (evadeSoundsToUse.Count == 0)
            {
                evadeSoundsToUse.AddRange(evadeSounds);
            }

            // Choose random sound from the sounds left to use
            clip = evadeSoundsToUse[Random.Range(0, evadeSoundsToUse.Count)];
            evadeSoundsToUse.Remove(clip);

        } while (clip == lastEvadeSound && evadeSounds.Length > 1);

        lastEvadeSound = clip;
        audio.clip = clip;
        audio.Play();
    }

    public void StartAnnounce()
    {
        // Moving to its own position halts the agent where it stands during the rant.
        agentController.MoveToPosition(transform.position);

        // Abercrombie sfx - Shout Start
        GetComponent<BasicMecanimControl>().SetAnimState("Rant");
        GetComponent<FacialExpressions>().SetProfile("Angry");

        AudioClip clip = null;
        do
        {
            if (announceSoundsToUse.Count == 0)
            {
                announceSoundsToUse.AddRange(announceSounds);
            }

            // Choose random sound from the sounds left to use
            clip = announceSoundsToUse[Random.Range(0, announceSoundsToUse.Count)];
            announceSoundsToUse.Remove(clip);

        } while (clip == lastAnnounceSound && announceSounds.Length > 1);

        lastAnnounceSound = clip;
        audio.clip = clip;
        audio.Play();

        // The announce ends after the chosen clip's length in seconds, when WaitForAnnounce sends
        // OnAnnounceComplete.
        StartCoroutine(WaitForAnnounce(clip.length));
    }

    public void StartPursue()
    {
        if (isAIDisabled)
        {
            return;
        }

        GetComponent<FacialExpressions>().SetProfile("Silent");

        GetComponent<BasicMecanimControl>().SetAnimState("Run");

        GetComponent<NavMeshAgent>().speed = GetComponent<NavAgentController>().runSpeed; 
        // Targets the player's position at this moment; UpdatePursuit keeps refreshing it.
        agentController.MoveToPosition(Singleton<SchoolSceneManager>.Instance.tempPlayerTF.position);
    }

    /// <summary>
    /// Checks in order: sensed player (follow and test for a catch), player in a room (switch to
    /// walking, play an evade sound, send OnPlayerEnterRoom), catch distance, then pursuit timeout;
    /// if none applies the agent keeps heading for the player's current position.
    /// </summary>
    public void UpdatePursuit()
    {
        if (isAIDisabled)
        {
            return;
        }

        // Check if player still in sight, follow player
        playerSensed = senses.CheckSenses();
        if (playerSensed)
        {
            // Keep pursuing
            agentController.MoveToPosition(Singleton<SchoolSceneManager>.Instance.tempPlayerTF.position);
            
            // Check distance to player, catch player if close enough
            CheckDistanceToPlayer();
            return;
        }

        if (senses.playerInRoom)
        {
            GetComponent<BasicMecanimControl>().SetAnimState("Walk");
            GetComponent<NavMeshAgent>().speed = GetComponent<NavAgentController>().walkSpeed; 
            // Saved so a later search timeout can send the agent back to this spot.
            lastKnownPlayerPosition = Singleton<SchoolSceneManager>.Instance.tempPlayerTF.position;
            PlayEvadeSound();
            Debug.Log("FSM EVENT: Sending OnPlayerEnterRoom, state was " + aiFSM.ActiveStateName);
            aiFSM.SendEvent("OnPlayerEnterRoom");
            return;
        }

        // Check distance to player, catch player if close enough
        if (CheckDistanceToPlayer())
        {
            return;
        }

        // Check time since last player sighting
        if (senses.GetLastKnownPlayerPositionTime() + pursuitTimeOut < Time.time)
        {
            Debug.Log("FSM EVENT: OnPlayerLost");
            GetComponent<BasicMecanimControl>().SetAnimState("Idle");
            GetComponent<NavMeshAgent>().speed = GetComponent<NavAgentController>().walkSpeed; 
            lastKnownPlayerPosition = Singleton<SchoolSceneManager>.Instance.tempPlayerTF.position;
            Debug.Log("FSM EVENT: Sending OnPlayerLost, state was " + aiFSM.ActiveStateName);
            aiFSM.SendEvent("OnPlayerLost");
            return;
        }

        // Keep pursuing
        agentController.MoveToPosition(Singleton<SchoolSceneManager>.Instance.tempPlayerTF.position);
    }

    public void StartSearch()
    {
        if (isAIDisabled)
        {
            return;
        }

        // Searches around the position recorded by the senses, not the lastKnownPlayerPosition
        // field, within searchRadius (5 by default).
        Vector3 randPos = NavigationController.GetRandomPositionWithinCircle(senses.GetLastKnownPlayerPosition(), searchRadius);
        agentController.MoveToPosition(randPos);

        // A cube primitive marks the search target and is destroyed after searchTimeOut seconds.
        GameObject marker = GameObject.CreatePrimitive(PrimitiveType.Cube);
        marker.transform.position = randPos;
        Destroy(marker, searchTimeOut);

        startSearchTime = Time.time;
    }

    public void UpdateSearch()
    {
        if (isAIDisabled)
        {
            return;
        }

        if (CheckDistanceToPlayer())
        {
            return;
        }

        // Check for player
        playerSensed = senses.CheckSenses();
        if (playerSensed)
        {
            PlayerDetected();
            return;
        }

        // Search for player
        if (senses.playerInRoom)
        {
            Debug.Log("FSM EVENT: Sending OnPlayerEnterRoom, state was " + aiFSM.ActiveStateName);
            PlayEvadeSound();
            aiFSM.SendEvent("OnPlayerEnterRoom");
            return;
        }

        // Timeout
        if (startSearchTime + searchTimeOut < Time.time)
        {
            Debug.Log("FSM EVENT: OnSearchTimeOut");
            agentController.MoveToPosition(lastKnownPlayerPosition);
            aiFSM.SendEvent("OnSearchTimeOut");
            return;
        }
    }

    /// <summary>
    /// Sends OnIdleDurationEnd after idleWaitDuration seconds, 2 by default, through WaitForIdle.
    /// </summary>
    public void StartIdle()
    {
        StartCoroutine(WaitForIdle());
    }

    /// <summary>
    /// The caught sequence is a fixed 3-second wait before OnCaughtCutsceneComplete.
    /// </summary>
    public void StartCaught()
    {
        StartCoroutine(StartCutscene());
    }

    IEnumerator StartCutscene()
    {
        yield return new WaitForSeconds(3.0f);

        Debug.Log("OnCaughtCutsceneComplete");
        aiFSM.SendEvent("OnCaughtCutsceneComplete");
    }

    /// <summary>
    /// Sends OnExitOfficeComplete after a fixed 10 seconds, separately from the move to a new
    /// waypoint, which can also send OnWaypointReached on arrival.
    /// </summary>
    public void StartExitOffice()
    {
        StartCoroutine(DoExitOffice());

        // Clearing currentWaypoint means the first draw is compared against null; draws repeat
        // until the waypoint is outside inOfficeWaypoints.
        currentWaypoint = null;
        do
        {
            currentWaypoint =  Singleton<SchoolSceneManager>.Instance.waypointController.GetDifferentRandomWaypoint(currentWaypoint);
        }while(inOfficeWaypoints.Contains(currentWaypoint));

        MoveToWaypoint(); 
    }

    IEnumerator DoExitOffice()
    {
        yield return new WaitForSeconds(10.0f);

        Debug.Log("OnExitOfficeComplete");
        aiFSM.SendEvent("OnExitOfficeComplete");
    }

    void MoveToWaypoint()
	{
        agentController.MoveToPosition(currentWaypoint.transform.position);
        // Subscribed once per move and removed on arrival or a sighting, so each waypoint yields
        // exactly one OnWaypointReached.
        agentController.OnReachedDestination -= OnReachedDestination;
        agentController.OnReachedDestination += OnReachedDestination;
	}

    void OnReachedDestination()
    {
        agentController.OnReachedDestination -= OnReachedDestination;

        Debug.Log("FSM EVENT: OnWaypointReached");
        aiFSM.SendEvent("OnWaypointReached");
    }

    IEnumerator WaitForIdle()
    {
        yield return new WaitForSeconds(idleWaitDuration);

        Debug.Log("FSM EVENT: OnIdleDurationEnd");
        aiFSM.SendEvent("OnIdleDurationEnd");
    }

    /// <summary>
    /// Returns true only after broadcasting the caught message and sending OnPlayerCaught; it never
    /// catches while the AI is disabled or the senses report the player in a room.
    /// </summary>
    bool CheckDistanceToPlayer()
    {
        if (isAIDisabled || senses.playerInRoom)
        {
            return false;
        }

        // Check distance to player
        float dist = Vector3.Distance(transform.position, mitchellController.transform.position);

        if (dist <= catchDistance)
        {
            Messenger.Broadcast(Events.SCHOOL_ABERCROMBIE_CAUGHT_PLAYER);
            // Resets to walk speed so the run speed from pursuit does not carry over after the
            // catch.
            GetComponent<NavMeshAgent>().speed = GetComponent<NavAgentController>().walkSpeed;  
            Debug.Log ("FSM EVENT: Sending OnPlayerCaught, state was " + aiFSM.ActiveStateName);
            aiFSM.SendEvent("OnPlayerCaught");
            return true;
        }

        return false;
    }
}
