/*
 * Drives one pooled obstacle through three states. On the track it despawns once the hero passes
 * it; when GotHit runs it hops in an arc to a free clinging slot on the hero and stays there.
 * ObstacleFactory calls StartObject after spawning it, and ObstacleTrigger calls GotHit on
 * contact.
 */
using UnityEngine;

public class ObstacleWill : MonoBehaviour 
{
    public enum State
    {
        kOnTrack,
        kJumpingOver,
        kClingingOn

    };
    public State state;


    public GameObject collider;
    public GameObject danglePos;
    public GameObject localObject;


    [SerializeField]
    private Animator animator;


	public WhoopieCushion whoopie;




	float jumpingOverTimer;

	public float jumpingOverDuration;
	Vector3 startJumpOverLocalPos;
	Vector3 endJumpOverLocalPos;


	[SerializeField]
	private AnimationCurve jumpOverCurve; // [0-1] value to -> height of jump

	[SerializeField]
	private float jumpOverHeight;

	/// <summary>
	/// Stays at 1000 until StartObject stores the real spline position.
	/// </summary>
	float splinePosition = 1000;


	void Awake()
	{
		Gardadex_Utils.Log("Awake " + base.gameObject.name );

		this.whoopie =  FindObjectOfType (typeof(WhoopieCushion)) as WhoopieCushion;
	}

	void OnSpawned()
	{
		Gardadex_Utils.Log("Spawn " + base.gameObject.name );


        // The pool reuses instances, so the state and the collider that GotHit turns off are
        // restored on each spawn.
        this.state = State.kOnTrack;

	    base.gameObject.SetActive(true);

        this.collider.SetActive(true);

	}
	void OnDespawned()
	{
		Gardadex_Utils.Log("OnDespawned " + base.gameObject.name );
	}

	public void StartObject(Vector3 startPos, Transform fakeObstacleTransform, float inSplinePosition)
	{
		Gardadex_Utils.Log("StartObject " + base.gameObject.name );
		
		this.splinePosition = inSplinePosition;

		this.transform.position = startPos;
		this.transform.rotation = fakeObstacleTransform.rotation;

	}
	

	public void GotHit()
    {
        this.state = ObstacleWill.State.kJumpingOver;

        this.localObject.transform.localPosition = new Vector3(0, 0, 0);
        
		animator.SetTrigger("GotHitByWhoopie");
        
		collider.SetActive(false);

		int i = whoopie.GetClingingPositionIndex();

		// When the hero reports -1 because no slot is free, the obstacle goes back to the pool
		// instead of clinging.
		if (i == -1)
		{
			PathologicalGames.PoolManager.Pools["Obstacles"].Despawn(this.transform);
			return;
		}
		

		// Setting the parent keeps the world position, so the start point read next is the current
		// position expressed in clingingWills' space, and the jump then plays in that space.
		this.transform.parent = whoopie.clingingWills.transform;
		
		this.startJumpOverLocalPos = this.transform.localPosition;
		this.endJumpOverLocalPos = whoopie.GetClingingPosition(i).transform.localPosition;

		jumpingOverTimer = 0;

		this.localObject.transform.rotation = whoopie.GetClingingPosition(i).transform.rotation;
        
			
	}


	void Update()
	{

        if (this.state == State.kOnTrack)
        {
		    
               
            // Despawns once the hero is 0.1 past it; across the wrap from 1 back to 0 the hero's
            // position is taken a lap on or back.
            if ( this.splinePosition + 0.1f < whoopie.GetSplinePositionNear(this.splinePosition))
            {
                PathologicalGames.PoolManager.Pools["Obstacles"].Despawn(this.transform);
            }

        }
        else if (this.state == State.kJumpingOver)
        {
		    this.jumpingOverTimer += Time.deltaTime;
        
		    if (this.jumpingOverTimer >= this.jumpingOverDuration)
		    {
		    	// snap to end
		    	this.transform.localPosition = endJumpOverLocalPos;

		    	// set state
                state = ObstacleWill.State.kClingingOn;

		    }
		    else
		    {	// interp ...

		    	// For example, a duration of 0.5 and a timer of 0.25 give progress 0.5; the point
		    	// GetPositionBetween returns for 0.5 is raised by jumpOverHeight times the curve's
		    	// value at 0.5.
		    	float progress = 	jumpingOverTimer / jumpingOverDuration;
		    	 
		    	float height = jumpOverHeight * jumpOverCurve.Evaluate(progress);
		    	 
		    	Vector3 pos = Gardadex_Utils.GetPositionBetween(progress, this.startJumpOverLocalPos, this.endJumpOverLocalPos);

		    	pos.y += height;

		    	 this.transform.localPosition = pos;
		    	

		    }

        }
        else if (this.state == State.kClingingOn)
        {

		
		}

	}



}
