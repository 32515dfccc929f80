using UnityEngine;
using Pinball;

/// <summary>
/// Key-driven table nudge with a cooldown: shakes the camera and pushes the ball.
/// </summary>
public class JiggleTable : MonoBehaviour {
	public PinballTempleton ball;
	public CameraFollow camFollow;
	public KeyCode key;
	public float jiggleForce;
	public float minTimeTweenJiggles;
	
	private float timeOfLastJiggle;
	
	void Update()
	{
		if (Input.GetKeyDown(key))
		{
			StartJiggle();
		}
	}
	
	void StartJiggle()
	{
		// timeOfLastJiggle starts at 0, so nudges are blocked for minTimeTweenJiggles after level
		// load.
		float diffTime = Time.timeSinceLevelLoad - timeOfLastJiggle;
		//make sure user isn't spamming it
		if (diffTime > minTimeTweenJiggles)
		{	
			camFollow.shakeObject.StartShake();
			ball.StartJiggle(jiggleForce);
			// The cooldown restarts only on accepted nudges, so spamming does not extend it.
			timeOfLastJiggle = Time.timeSinceLevelLoad;
			
			//if ball is charged by powerup, end it now before minigame ends
			Globals.g_powerUp.EndEarlyIf();
		}
	}
}
