/*
 * Pops an object in and shrinks it out by sending MultiplyScale, SetIsVisible and SetAlpha
 * messages. StartZoomToScale sets state to kDoing, and FixedUpdate then overshoots scale past
 * destinationScale by popupRatio, settles back, and stops once the decaying spinAngle nears zero.
 * HideZoom instead routes FixedUpdate into UpdateHiding, which shrinks the object over
 * hideDuration seconds and then hides it. Delayed show and delayed hide use timers that are
 * checked at the start of FixedUpdate.
 */
using UnityEngine;

public class ZoomAndPopup : MonoBehaviour
{
	public enum State
	{
		kDoing, kFinished

	}

	public GameObject fadeObject;

	State state = State.kFinished;


	float hideTimer;

	float spinAngle;
	float scale;
	bool isHiding = false;
	float startScale = 0;

	float waitToShow = 0;
	float waitToHide = 0;

	public float startSpinAngle = 18f;
	public float hideDuration = 0.5f;
	
	public bool noSpin = true;  
	public float popupRatio = 1.15f;

    float destinationScale = 1;
    float scaleSize = 1;


    float dontshowtimer;
    bool isHidden;
    bool settlingBack = false;

	// Use this for initialization
	void Start ()
    {
		
	}

	public void HideZoomWithDelay(float delayTime)
	{
		waitToHide = delayTime;
	}
	
	public void HideZoom() {
		
        isHidden = false;

		hideTimer = 0;
		isHiding = true;
		state = State.kDoing;
	}


	public void HideZoomIfShown()
	{
		if (!isHidden) {
			HideZoom();
		}
	}
	
	public void StartSpinAndZoomWithDelay(float inDelay)
	{
		Gardadex_Utils.Log("StartSpinAndZoomWithDelay " + inDelay);
		waitToShow = inDelay;
	}
	
	public void StartSpinAndZoom_Hack()
	{
		dontshowtimer = 0.06f;
        gameObject.SendMessage("SetIsVisible", false);
	}

	public void StartSpinAndZoom() 
    {
        isHidden = false;
		
		StartZoomToScale(0, 1);
		
		settlingBack = false;
	}
	public void StartZoomToScale(float fromScale, float toScale) 
    {
        SendMessage("SetIsVisible", true);
		
		startScale = fromScale;
		destinationScale = toScale;
		scaleSize = destinationScale - startScale;
		
		spinAngle = startSpinAngle;
		state = State.kDoing;
		
		scale = startScale;
		isHiding = false;


		SendMessage("MultiplyScale", scale);


	}
	
	void UpdateHiding() 
    { 
		hideTimer += Time.deltaTime;
		if (hideTimer >= hideDuration) 
        {
			isHiding = false;
			state = State.kFinished;
			
			// Hiding ends at the scale the last zoom started from, which is 0 after
			// StartSpinAndZoom, and only then is the object made invisible.
			scale = startScale;
			SendMessage("MultiplyScale", scale);
            SendMessage("SetIsVisible", false);
			
			isHidden = true;
		}
		else 
        {
 
			float blendValue = 1 - Gardadex_Utils.GetCosInterpolationHalf(hideTimer, 0, hideDuration);
		
			scale = startScale + blendValue * scaleSize;

		float alpha = scale * 1.6f;
		
		if (alpha > 1)
			alpha = 1;

		if (fadeObject != null)
					fadeObject.SendMessage("SetAlpha", alpha);
			
			SendMessage("MultiplyScale", scale);
		}
	}
	
	void FixedUpdate() 
    {
        // While dontshowtimer, set by StartSpinAndZoom_Hack, is still positive and Approach has
        // not returned true, the rest of the step is skipped, so delays and animation pause.
        if (Gardadex_Utils.Approach(ref dontshowtimer, 0, Time.deltaTime) == true)
        {
            gameObject.SendMessage("SetIsVisible", true);
        }
        else if (dontshowtimer > 0)
        {
            return;
        }

		if (Gardadex_Utils.Approach( ref waitToShow, 0, Time.deltaTime) == true) 
        {
            Gardadex_Utils.Log("StartSpiFFFFFF ");
			StartSpinAndZoom();
		}
		
		if (Gardadex_Utils.Approach( ref waitToHide, 0, Time.deltaTime) == true) 
        {
			HideZoom();
		}
		
		if (state == State.kFinished)
			return;
		
		
		if (isHiding) 
        {
			UpdateHiding();
			return;
		}

		float alp = 0.2f;
		float blendDes = 0.5f;
		
		// spinAngle eases 10% of the way toward -1 each step, so it always crosses 0.01 and ends
		// the animation; from 18 it goes to 16.1, then 14.39.
		spinAngle += ((-1) - spinAngle) * 0.1f;


		if (settlingBack) {
			
					
			scale += (destinationScale - scale) * alp;
			
		}
		else { 
			
			// In the overshoot phase, scale closes half the gap to destinationScale × popupRatio
			// (1.15 by default) each step; once within 0.01, settlingBack eases it back at 20% per
			// step.
			scale += ((destinationScale * popupRatio) - scale) * blendDes;
			if (Mathf.Abs(scale - destinationScale * popupRatio) < 0.01f) {
				settlingBack = true;
			}
			
			
		}
		
		if (spinAngle <= 0.01f) 
        {
			spinAngle = 0;
			state = State.kFinished;
			scale = destinationScale;
		}

		// Alpha tracks scale, capped at 1: a scale of 0.5 gives 0.8, and any scale from 0.625 up
		// gives 1.
		float a = scale * 1.6f;
		
		if (a > 1)
			a = 1;

		if (fadeObject != null) {
			fadeObject.SendMessage("SetAlpha", a);
		}
			
			
		if (noSpin == false) 
        {
			gameObject.transform.localEulerAngles = new Vector3(0, 0, spinAngle * Mathf.Rad2Deg);
		}
		SendMessage("MultiplyScale", scale);
	}
}
