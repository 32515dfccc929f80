/*
 * Drives the whoopie cushion along a spline. Each frame it eases the walker's speed toward a
 * target set by how many riders cling on, plays a short vertical bump after an obstacle hit, and
 * eases sideways toward one of three lanes chosen by swipes. GetClingingPositionIndex hands out
 * the clinging slots and also lowers the target speed.
 */
using UnityEngine;

public class WhoopieCushion : MonoBehaviour {
	///Splines
	public SplineWalker splineWalkerNew;
	
	public const int kMaxClingers = 4;
	
	[SerializeField]
	private Animator whoopieAnimator;
	
	#region Clinging positions
	public GameObject clingingWills;

	public GameObject centerPos;
	public GameObject leftPos;
	public GameObject rightPos;
	
	public GameObject[] clingingPosition;
	#endregion
	
	#region Speeding
	
	[SerializeField]
	private float accelerationLag;
	public float minSpeed = 0f;
	public float maxSpeed;
	
	
	private float currentDesiredSpeed = 0f;
		
	
	private float speed = 0f;

	#endregion
	
	public int numberOfClingers;
	
	public float totalLag;
	
	private int xPosition; //-1 to 1, sideways as in screen space
	
	#region Bump
	
	[SerializeField]
	private AnimationCurve bumpAnim;
	[SerializeField]
	private float bumpDuration;
	[SerializeField]
	private float bumpHeight;
	private float bumpTimer = 0f;
		
	private float minLocalHeight;
	
	#endregion
	
	void Awake(){
		// The resting height, captured before any bump; the bump adds to it, and the object
		// returns to it when the bump ends.
		minLocalHeight = gameObject.transform.localPosition.y;
	}

	// Use this for initialization
	void Start () {
		xPosition = 0;
		currentDesiredSpeed = maxSpeed;	
		
		speed = 0f;
		
		numberOfClingers = 0;
		
		bumpTimer = 0f;
	}
	
	public float GetSplinePosition(){
			
		return splineWalkerNew.TF;	
	}
	
	// The hero's position taken a lap on or back across the wrap from 1 to 0, so that it lies
	// within half a lap of splinePosition.
	public float GetSplinePositionNear(float splinePosition){
		float heroPosition = GetSplinePosition();
		if(heroPosition < splinePosition - 0.5f){
			// Example: with splinePosition 0.9 and the hero at 0.1, 0.1 is below 0.4, so it
			// becomes 1.1.
			heroPosition += 1;
		}
		else if(heroPosition > splinePosition + 0.5f){
			heroPosition -= 1;
		}
		return heroPosition;
	}
	
	public void HitObstacle(){
		// Speed drops to 0, and UpdateSpeed then eases it back up toward the target.
		speed = 0f;
		bumpTimer = bumpDuration;
	}
	
	private void UpdateBump(){
		if(bumpTimer > 0f){
			bumpTimer -= Time.deltaTime;
			if(bumpTimer <= 0f){
				Gardadex_Utils.SetLocalPositionY(gameObject, minLocalHeight);
			}else{
				// t runs from 1 down to 0, so bumpAnim is read backwards; with bumpDuration 0.5,
				// after 0.2 seconds the timer is 0.3 and t is 0.6.
				float t = bumpTimer/bumpDuration;
				float val = bumpAnim.Evaluate(t) * bumpHeight;				
				Gardadex_Utils.SetLocalPositionY(gameObject, val + minLocalHeight);
			}
		}
	}
	
	private void UpdateSpeed(){	
		Gardadex_Utils.LagTo(ref speed, currentDesiredSpeed, 0.1f);
		
		splineWalkerNew.Speed = speed;
	}
	
	
	// Update is called once per frame
	void Update () {
		UpdateSpeed();
		UpdateBump();
		whoopieAnimator.ForceStateNormalizedTime(0.5f);//go straight to the smooth bit
		
		Vector3 midTargetPos = gameObject.transform.localPosition;
		// xPosition 1 takes leftPos's x, -1 takes rightPos's x and 0 takes the centre; the move
		// toward it is eased, not immediate.
		if(xPosition == 1){
			midTargetPos.x = leftPos.transform.localPosition.x;
		}else if ( xPosition == -1){
			midTargetPos.x = rightPos.transform.localPosition.x;
		}else{
			midTargetPos.x = 0f;
		}
		
		Vector3 newPosition = gameObject.transform.localPosition;
		Gardadex_Utils.LagTo(ref newPosition.x, midTargetPos.x, 0.13f);
		gameObject.transform.localPosition = newPosition;
	}
	
	public int GetClingingPositionIndex(){
		// The first free slot in array order wins. It is marked taken, and the count and target
		// speed are updated before the index is returned; -1 means every slot is occupied.
		for(int i=0; i<clingingPosition.Length; i++){
			if(clingingPosition[i].GetComponent<ClingingPosition>().isFree == true){
				numberOfClingers ++;
				ChangedNumberOfClingers();
				clingingPosition[i].GetComponent<ClingingPosition>().isFree = false;
				return i;
			}
		}
		return -1;
	}
	
	
	private void ChangedNumberOfClingers(){
		float diff = maxSpeed - minSpeed;
		// Each clinger takes a quarter of the range off maxSpeed; for example, with minSpeed 2,
		// maxSpeed 10 and 3 clingers, the result is 2 + 8/4 * (4 - 3) = 4.
		diff /= kMaxClingers;
		currentDesiredSpeed = minSpeed + diff * (kMaxClingers - numberOfClingers);
	
	}
	
	public GameObject GetClingingPosition(int clingIndex){
		return clingingPosition[clingIndex];
	}
	
	public void HandleSwipeLeft(){
		// Clamped so xPosition stays within -1 to 1; extra swipes do nothing.
		if( xPosition > -1){
			xPosition --;
		}
	}
	
	public void HandleSwipeRight(){
		if( xPosition < 1){
			xPosition ++;
		}
	}
}
