using System;
using UnityEngine;

public class BasicMecanimControl : MonoBehaviour {

	[SerializeField]
	private Animator animator = null;
	[SerializeField]
	private RootMotion.FinalIK.FullBodyBipedIK ik = null;

	private Vector3 lastPos;
	private Vector3 currentPos;
	private CharacterController characterController;
	private float charSpeed;
	private float lastSpeed;
	private bool firstUpdateDone = false;

	public Transform holdAttachmentTransform = null;
	
	void Awake () 
	{
		// Only gives layer 1 full weight when the animator has that layer.
		if(animator.layerCount >= 2)
			animator.SetLayerWeight(1, 1f);		
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}

	public void SetAnimState(string stateName, int layer = 0) 
	{
		// Clamps the layer to the last one the animator has; 5 on a two-layer animator becomes 1.
		layer = Mathf.Min(layer, animator.layerCount-1);
		
		// "None" is ignored on the base layer only; other layers will try to play it.
		if(layer == 0 && String.Equals(stateName, "None", StringComparison.OrdinalIgnoreCase) == true)
			return;
		
		if(animator.IsInTransition(layer) == true)
		{
			// During a transition, plays at once unless the state is already the target, so
			// repeats don't restart it.
			if(animator.GetNextAnimatorStateInfo(layer).IsName(stateName) == false)
				animator.Play(stateName, layer);
		}
		else
		{
			AnimationInfo[] info = animator.GetCurrentAnimationClipState(layer);
			if(info.Length > 0)
			{
				// CrossFade takes a normalized time, so 0.3 seconds is divided by clip length: 0.3
				// on a 1.5 s clip gives 0.2.
				animator.CrossFade(stateName, 0.3f/info[0].clip.length, layer);
			}else{
				animator.CrossFade(stateName, 0.3f, layer);
			}
		}
	}
	
	//Set Speed Function
	public void SetSpeed ( float speed )
	{
		//Don't update if timescale is 0 - causes weird issues
		if(Time.timeScale == 0)
			return;
		
		// Low speeds are set at once so the character stops cleanly; higher speeds are damped over
		// 1 second.
		if( speed <= 0.1f)
			animator.SetFloat("Speed", speed);
		else
			animator.SetFloat("Speed", speed, 1f, Time.deltaTime);
		
	}
	
	
	/// <summary>
	/// Setting lastPos to the destination makes the next Update measure no distance for the jump.
	/// </summary>
	public void WarpToPosition(Vector3 dest) {
		this.lastPos = dest;
	}
	
	// Update is called once per frame
	void Update () 
	{

		currentPos = transform.position;
		if(!firstUpdateDone) 
		{
			// The first frame has no previous position, so it counts as no movement.
			lastPos = currentPos;
			firstUpdateDone = true;
		}	
		
		
		
		NavMeshAgent navmeshAgent = GetComponent<NavMeshAgent>();
		

		
		if(Time.timeScale > 0) 
		{
			//calculate the speed of the characters movement and pass it to the animator
			float charSpeed = Vector3.Distance(lastPos, currentPos) / Time.deltaTime;
			// Capped at 2, so fast moves don't push the blend past that value.
			charSpeed = Mathf.Clamp(charSpeed, 0.0f, 2f);
			
			//Smooth number down
			charSpeed = Mathf.Lerp(lastSpeed, charSpeed, Time.deltaTime * 10);
			lastSpeed = charSpeed;
			
			animator.SetFloat("Speed", charSpeed);
		}
		//Set the last position to the last current position
		lastPos = currentPos;
	}

	void FixedUpdate () 
	{

	}

}
