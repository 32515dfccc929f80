/*
 * Runs a pooled corridor obstacle's reaction to the player. When spawned it subscribes to its main
 * and extra colliders. The first collision unsubscribes from all of them and calls DoPlayerHit,
 * which sets hasPlayerHit, plays an optional hit particle, launches every child obstacle, and
 * hides a powerup or counts a collectible. Despawning unsubscribes again, clears the flag and
 * stops coroutines, so a reused instance starts clean.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class AbstractObstacle : MonoBehaviour, IObstacle {

	public enum ObstacleType {
		kPiano,
		kChair,
		kCopier,
		kBookPile,
		kFilingCabinet,
		kDesk,
		kStoolAndBucket,
		kIceMurdoch,
		kIceNimrod,
		kWoodenSweater,
		kCollectible,
		kWaterFountain,
		kLockers,
		kTrophyCabinet,
		kIceMissGrimshaw,
		kIceTwins,
		kIceSamiaSpeed,
		kIceTyson,
		kIceGazzaTaggit,
		kIceCroydonia,
		kIceStephanie,
		kIceLucas
	};

	/// <summary>
	/// Only kWoodenSweater and kCollectible get extra handling in DoPlayerHit; every other type
	/// just sets the flag, plays the particle and launches its children.
	/// </summary>
	[SerializeField] public ObstacleType obstacleType;

	public int corridorIndex;
	public CorridorArea corridorArea;

	[SerializeField] public float shakeAmount;
	[SerializeField] public float holdUpWeight;

	/// <summary>
	/// The next four values are read by ChildObstacle.DoInteraction from its parent. The sideways
	/// impulse is random in plus or minus sideRandomFlyWhenHit, and the upward impulse is random
	/// between yJumpMin and yJumpMax. A negative shieldJumpValue keeps the doubled upward value
	/// when the shield is on.
	/// </summary>
	[SerializeField] public float sideRandomFlyWhenHit;
	[SerializeField] public float panicIncrease = 0.1f;
	[SerializeField] public float yJumpMin = 2.4f;
	[SerializeField] public float yJumpMax = 3.4f;
	[SerializeField] public float shieldJumpValue = -1;

	[SerializeField] protected ObstacleCollider obstacleCollider;
	[SerializeField] protected ObstacleCollider[] extraObstacleColliders;
	[SerializeField] protected ChildObstacle[] childObstacles;

	/// <summary>
	/// Re-enabled on spawn only when assigned, but DoPlayerHit hides it without a null check, so
	/// kWoodenSweater and kCollectible obstacles need it set.
	/// </summary>
	public GameObject powerupObject;

	public bool hasPlayerHit { get; private set; }
	private Vector3 originalLocalPos;
	private Quaternion originalLocalRot;

	private ParticleSystem hitParticle;

	private Vector3 spawnLocalPos;
	private Quaternion spawnLocalRot;

	public void SetSpawnLocalPos(Vector3 pos) {
		spawnLocalPos = pos;
		transform.localPosition = pos;
	}

	public void SetSpawnLocalRot(Quaternion rot) {
		spawnLocalRot = rot;
		transform.localRotation = rot;
	}
	
	void Awake() {
		// Looks only for a direct child named "HitParticle"; when it is absent, hitParticle stays
		// null and DoPlayerHit skips the effect.
		Transform hitParticleTransform = gameObject.transform.FindChild("HitParticle");
		if( hitParticleTransform != null ) {
			hitParticle = hitParticleTransform.particleSystem;
		} else {
			hitParticle = null;
		}
	}

	// Use this for initialization
	void Start () {
		originalLocalPos = transform.localPosition;
		originalLocalRot = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Unsubscribing from every collider before the hit makes the hit run at most once per spawn,
	/// even when several colliders are touched.
	/// </summary>
	void OnCollided() {
		for( int i = 0; i < extraObstacleColliders.Length; i++ ) {
			extraObstacleColliders[i].OnCollided -= this.OnCollided;
		}

		obstacleCollider.OnCollided -= this.OnCollided;

		DoPlayerHit();
	}

	public void DoPlayerHit() {
		hasPlayerHit = true;

		if( hitParticle != null ) {
			hitParticle.Play();
		}

		foreach( ChildObstacle child in this.childObstacles ) {
			// Each child is launched relative to the player's current position, read from the
			// manager singleton.
			child.DoInteraction(Singleton<AiNoCorridorManager>.Instance.playerController.transform.position);
		}

		switch( this.obstacleType ) {
		case AbstractObstacle.ObstacleType.kWoodenSweater:
			powerupObject.SetActive(false);
			break;
		case ObstacleType.kCollectible:
			powerupObject.SetActive(false);
			// GotOneCollectible returns true for the pickup that completes the corridor; only then
			// are the bonus score, sparkles and sound triggered.
			if( corridorArea.GotOneCollectible() ) {
				Gardadex_Utils.Log("GOT ALL OBSTACLES");

				AiNoCorridor.Globals.g_mainLoop.GotAllCollectiblesInThisCorridor(this.corridorArea);

				SELTADEX.UIController.PlayMiniGameSparkles();
				AiNoCorridor.Globals.g_sfxController.HandleGotAllCollectiblesInCorridor();
			}
			break;
		}
	}

	/// <summary>
	/// Returns this object to the "Obstacles" pool after two seconds; OnDespawned stops it if the
	/// object is despawned sooner.
	/// </summary>
	protected IEnumerator WaitForDestroy() {
		yield return new WaitForSeconds(2.0f);
		PoolManager.Pools["Obstacles"].Despawn(gameObject.transform);
	}

	/// <summary>
	/// Called by the pool on reuse; it re-subscribes the collision handlers and clears hasPlayerHit
	/// so the obstacle can be hit again.
	/// </summary>
	private void OnSpawned() {
		if( powerupObject != null ) {
			powerupObject.SetActive(true);
		}

		for( int i = 0; i < extraObstacleColliders.Length; i++ ) {
			extraObstacleColliders[i].OnCollided += this.OnCollided;
		}

		obstacleCollider.OnCollided += this.OnCollided;	

		hasPlayerHit = false;
	}

	/// <summary>
	/// Removing a handler that was already removed is a no-op for C# events, so this is harmless
	/// after a hit.
	/// </summary>
	private void OnDespawned() {
		for( int i = 0; i < extraObstacleColliders.Length; i++ ) {
			extraObstacleColliders[i].OnCollided -= this.OnCollided;
		}

		obstacleCollider.OnCollided -= this.OnCollided;

		hasPlayerHit = false;

		StopAllCoroutines();
	}
}
