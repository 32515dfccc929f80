/*
 * Runs a pooled powerup with the same pattern as the obstacles but one collider. Spawning
 * subscribes and clears hasPlayerHit. The first collision unsubscribes and sets the flag, and
 * despawning unsubscribes and stops coroutines.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class AbstractPowerup : MonoBehaviour {

	public enum PowerupType {
		kWoodenSweater
	};

	[SerializeField] public PowerupType powerupType;

	[SerializeField] protected ObstacleCollider obstacleCollider;

	public bool hasPlayerHit { get; private set; }
	private Vector3 originalLocalPos;
	private Quaternion originalLocalRot;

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
	
	// Use this for initialization
	void Awake() {
	}

	void Start () {
		originalLocalPos = transform.localPosition;
		originalLocalRot = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Dropping the subscription first lets only one hit register per spawn.
	/// </summary>
	void OnCollided() {
		obstacleCollider.OnCollided -= this.OnCollided;

		DoPlayerHit();
	}

	public void DoPlayerHit() {
		hasPlayerHit = true;
	}

	/// <summary>
	/// Two seconds after it starts, this hands the object back to the "Powerups" pool.
	/// </summary>
	protected IEnumerator WaitForDestroy() {
		yield return new WaitForSeconds(2.0f);
		PoolManager.Pools["Powerups"].Despawn(gameObject.transform);
	}

	private void OnSpawned() {
		obstacleCollider.OnCollided += this.OnCollided;	

		hasPlayerHit = false;
	}

	private void OnDespawned() {
		obstacleCollider.OnCollided -= this.OnCollided;

		hasPlayerHit = false;

		StopAllCoroutines();
	}
}
