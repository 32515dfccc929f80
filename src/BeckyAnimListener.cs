/*
 * Turns calls to JumpEnd, JumpLeftEnd and JumpRightEnd into the matching C# events. Each call is
 * logged, and the invoke is skipped when nothing is subscribed, so callers need no reference to
 * the listeners.
 */
using System;

using UnityEngine;

public class BeckyAnimListener : MonoBehaviour {

    public event Action OnJumpEnd;
	public event Action OnLeftJumpEnd;
	public event Action OnRightJumpEnd;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void JumpEnd()
    {
        Debug.Log("JumpEnd");
        if( OnJumpEnd != null )
            OnJumpEnd();
    }

    public void JumpLeftEnd()
    {
        Debug.Log("JumpLeftEnd");
        if (OnLeftJumpEnd != null)
            OnLeftJumpEnd();
    }

    public void JumpRightEnd()
    {
        Debug.Log("JumpRightEnd");
        if (OnRightJumpEnd != null)
            OnRightJumpEnd();
    }
}
