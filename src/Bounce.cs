/*
 * Reacts to the ball hitting this object. Every hit adds scorePlus to the score. If no scale tween
 * is running, it also pushes the ball away, pulses the visible object's scale and colour with
 * HOTween, and broadcasts PLAYER_HIT_ITEM. The isScaling flag blocks further pushes until the
 * scale tween's completion callback clears it.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Bounce : MonoBehaviour {
	
	public GameObject floatyScorePrefab;
	
	
	[SerializeField]
	private Transform visibleObject;
	[SerializeField]
	private float bounceForce = 5000.0f;
	
	[SerializeField]
	private float scaleTime = 0.3f;
	
	[SerializeField]
    private float scaleMultiplier = 1.3f;
	
    private float bounceRandomMin = 0.1f;
    private float bounceRandomMax = 0.5f;
	
	/// <summary>
	/// Set when a push starts and cleared only in CompletedScale, so hits during the tween score
	/// but do not push again.
	/// </summary>
	bool isScaling = false;
	
	public GameObject floatyScorePos;	// object to base the position of floatyscore around
	
	public int scorePlus;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	void OnCollisionEnter(Collision other) {
		// Passes the colliding object on; BallHitMe reads its rigidbody, so the collider needs
		// one.
		BallHitMe(other.gameObject);
	}
	
	// sometimes we will call this externally
	public void BallHitMe(GameObject other) {
		
		Gardadex_Utils.Log("other name " + other.name);
		
		// Score is added before the isScaling guard, so even hits that are blocked from pushing
		// still score.
		Pinball.Globals.g_mainLoop.AddScore(scorePlus);
		
		if (isScaling) {
			return;
		}
				
		isScaling = true;
		
  		Debug.Log("Collided");
		Debug.DrawRay(transform.position, other.transform.position-transform.position);
		// The direction is not normalized, so a farther ball gets a harder push. With bounceForce
		// 5000 and a random factor of 0.1 to 0.5, the direction is scaled by 500 to 2500.
		other.rigidbody.AddForce((other.transform.position-transform.position)*(bounceForce*Random.Range(bounceRandomMin,bounceRandomMax)),ForceMode.Impulse);
	
		// Two yoyo loops grow the object and then shrink it back, and OnComplete fires only after
		// both.
		HOTween.To(visibleObject, scaleTime, new TweenParms().Prop("localScale", visibleObject.transform.localScale * scaleMultiplier).Loops( 2, LoopType.Yoyo).OnComplete(CompletedScale));
		HOTween.To( visibleObject.transform.renderer.material, 0.2f, new TweenParms().Prop("color", Color.red ).Loops( 2, LoopType.Yoyo));
		
		Messenger.Broadcast(PinballEvents.PLAYER_HIT_ITEM);
	}
	
	// comlete callback so we dont go back odd
	void CompletedScale() {
		isScaling = false;
	}
}
