/*
 * Drives a NavMeshAgent toward requested points while turning the transform by hand, with walk or
 * run speed, pause and resume, warping and door activation. MoveToPosition stores the target and
 * time in destLastMove and timeLastMove, which Update reads for the double-tap run check and for
 * barging. Door targets keep their INavigationDest so Update can call ActivateInRange when close
 * enough. When the agent is disabled, door moves and MoveToPositionDisableFollow turn off
 * FollowLeader and go through a coroutine that disables the NavMeshObstacle first.
 */
using UnityEngine;
using System.Collections;
using System;

public class NavAgentController : MonoBehaviour, INavAgentController
{
    float rotationSpeed = 5f;
    
    eDestinationType destinationType;
    INavigationDest navDestination;

    NavMeshAgent agent;
    public float doubleTapThresholdTime  = 0.5f;
    public float doubleTapThresholdDistance  = 0.5f;

    float remainingDistance;
    public float runSpeed = 2;
    public float walkSpeed = 1;
    
    Vector3 destinationBeforePause;
    
    float timeLastMove;
    Vector3 destLastMove = Vector3.zero;
    public bool runOnDoubleTap;
    public bool bargeOthersWhenBlocked;

    public FollowLeader[] bargeTargets;

    public event Action OnReachedDestination;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        // Rotation is left to Update, which slerps toward the steering target, so the agent only
        // moves position.
        agent.updateRotation = false ;
    }

    public void SetAvoidancePriorityElevated()
    {
        // Unity treats lower avoidancePriority values as more important, so 50 here outranks the
        // 60 set by the diminished call.
        agent.avoidancePriority = 50;
    }

    public void SetAvoidancePriorityDiminished()
    {
        agent.avoidancePriority = 60;
    }



    public void SetRunning(bool run = true)
    {
        if (run)
        {
            agent.speed = runSpeed;
        }
        else
        {
            agent.speed = walkSpeed;
        }
    }

    public void Pause()
    {
        if (agent != null)
        {
            // The destination is kept so UnPause can set it again after re-enabling the agent.
            destinationBeforePause = agent.destination;
            agent.enabled = false ;
        }
        else
        {
            Debug.Log("====NavAgentController WARNING: PAUSE() NO agent found on "+gameObject.name);
        }
    }


    public void UnPause()
    {
        if (agent != null)
        {
            agent.enabled = true;
            // Calling UnPause with no earlier Pause sends the agent to the default value of
            // destinationBeforePause, the world origin.
            agent.SetDestination(destinationBeforePause);
        }
        else
        {
            Debug.Log("====NavAgentController WARNING: UNPAUSE() NO agent found on "+gameObject.name);
        }
    }


    void Update()
    {
        if (!agent.enabled)
        {
            return;
        }
        if (bargeOthersWhenBlocked){
            if (!agent.pathPending)
            {
                // timeLastMove stays zero until the first move, so barging cannot start before
                // one.
                if(timeLastMove >0){
                    // Re-issues the last requested point when the agent's goal has moved more than
                    // 0.5 from it on a complete path, or when it has no path while over 0.5 from
                    // its goal, then lets each bargeTarget be barged.
                    if ((((destLastMove - agent.destination).magnitude >0.5)&&(agent.pathStatus == NavMeshPathStatus.PathComplete))
                        ||
                        (((transform.position - agent.destination).magnitude >0.5)&&(!agent.hasPath)))
                    {
                        MoveToPosition(destLastMove);
                        foreach(FollowLeader target in bargeTargets)
                        {
                            target.AllowBarging();
                        }
                    }
                }
            }
        }
		
         remainingDistance = agent.remainingDistance ; 
        // Check for reached destination
          if (agent.hasPath && agent.remainingDistance <= agent.stoppingDistance)
	      {
			// The path is reset before the event is raised, so a handler that sets a new
			// destination keeps it.
			agent.ResetPath();

	          if(OnReachedDestination!=null){
	              OnReachedDestination();
	          }
	      }
        
        Vector3 targetPosition = agent.steeringTarget;

        // Calculate the normalized direction.
        Vector3 dir = (targetPosition - transform.position).normalized;
        
        // Stops turning at the steering target or within stopping distance; the door check below
        // is skipped on those frames too.
        if(dir == Vector3.zero || agent.remainingDistance <= agent.stoppingDistance) return;

        Quaternion towardTarget = Quaternion.LookRotation(dir);
        // With rotationSpeed 5 at 60 fps the slerp factor is 5/60, covering about 8% of the
        // remaining angle each frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, towardTarget, Time.deltaTime * rotationSpeed);


        // When in radius of navdestination, activate it.
	if (destinationType == eDestinationType.DOOR && Vector3.Distance(transform.position,navDestination.GetWorldPosition()) < navDestination.GetRange())
	{
		// Once the agent is within the destination's range the door is activated and the type
		// falls back to NORMAL, so it fires only once per door move.
		navDestination.ActivateInRange();
		destinationType = eDestinationType.NORMAL;
	}
    }

    IEnumerator EnableAgentAndMove(Vector3 dest, eDestinationType destType, INavigationDest navDest)
    {
        // Needs a NavMeshObstacle on the object; when it is on, one frame passes between disabling
        // it and enabling the agent.
        if(GetComponent<NavMeshObstacle>().enabled){
            GetComponent<NavMeshObstacle>().enabled = false;
            yield return 0;
        }
        GetComponent<NavMeshAgent>().enabled = true;
        MoveToPosition(dest, destType, navDest);
    }

    public void MoveToPositionDisableFollow(Vector3 dest){
        // Objects without a FollowLeader skip the coroutine, so a disabled agent makes the move
        // below do nothing.
        if(GetComponent<FollowLeader>())
        {
            GetComponent<FollowLeader>().enabled = false;
            if(!GetComponent<NavMeshAgent>().enabled){
                StartCoroutine(EnableAgentAndMove(dest, eDestinationType.NORMAL, null));
                return;
            }
        }
		
        MoveToPosition(dest);
    }
    public void MoveToPosition(Vector3 dest)
    {
        MoveToPosition(dest, eDestinationType.NORMAL, null);
    }

    public void MoveToPosition(Vector3 dest, eDestinationType destType, INavigationDest navDest)
    {
        // Door moves switch off following so the agent walks to the door itself.
        if(destType == eDestinationType.DOOR && GetComponent<FollowLeader>())
        {
            GetComponent<FollowLeader>().enabled = false;
            if(!GetComponent<NavMeshAgent>().enabled){
                StartCoroutine(EnableAgentAndMove(dest, destType, navDest));
                return;
            }
        }
        
        if (!GetComponent<NavMeshAgent>().enabled)
        {
            return;
        }

        if (runOnDoubleTap)
        {
            // Running needs a second request within doubleTapThresholdTime seconds and
            // doubleTapThresholdDistance units of the last: with defaults, 0.3 s and 0.2 apart
            // runs, 0.3 s and 0.8 apart walks.
            if ((Time.timeSinceLevelLoad - timeLastMove) < doubleTapThresholdTime)
            {
                if ((dest - destLastMove).magnitude < doubleTapThresholdDistance)
                {
                    agent.speed = (runSpeed);
                }
                else
                {
                    agent.speed = (walkSpeed);
                }
            }
            else
            {
                agent.speed = (walkSpeed);
            }
        }
        // Recorded even when runOnDoubleTap is off, because barging in Update reads it.
        timeLastMove = Time.timeSinceLevelLoad;

        destinationType = destType;
        navDestination = navDest;
        
        SetDestination(dest);

    }

    public int GetNavigationMask()
    {
        return agent.walkableMask;
    }
    public bool IsMoving()
    {
        return (this.agent.velocity.magnitude > 0.01f);
    }

    public void WarpToPosition( Vector3 dest )
    {
        // Warping re-enables a paused agent and turns its obstacle off in the same frame, with no
        // wait.
        if(!agent.enabled)
        {
            agent.enabled = true;
            NavMeshObstacle navObstacle = GetComponent<NavMeshObstacle>();
            if(navObstacle != null)
            {
                navObstacle.enabled = false;
            }
        }

        BasicMecanimControl mecanim = GetComponent<BasicMecanimControl>();
        if ( mecanim != null )
        {
            mecanim.WarpToPosition(dest);
        }
        // The barging check in Update then compares against the warp point rather than an earlier
        // target.
        destLastMove = dest;
        agent.Warp(dest);
    }

    void SetDestination(Vector3 dest)
    {
        destLastMove = dest;
        agent.SetDestination(dest) ;

    }
}
