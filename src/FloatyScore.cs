/*
 * Shows a pooled score popup. StartFloatyScore switches on one number child and one background
 * child, chosen by enum index. It places the popup near the given position with a random offset
 * and sets a drift velocity. Update moves the popup by that velocity each frame. Once both active
 * children have faded to alpha 0.1 or below, it despawns the popup to the "FloatyScores" pool. The
 * number and bubbleBack arrays must be ordered like the enums, because their values are used
 * directly as indexes.
 */
using UnityEngine;

public class FloatyScore : MonoBehaviour {
	
	public enum FloatyScoreType
	{
		/// <summary>
		/// Values index number[] directly: k10..k200 are 0..3, kNeg_10..kNeg_100 are 4..7 and kX2
		/// is 8, so number needs nine entries.
		/// </summary>
		k10 = 0,
		k50,
		k100,
		k200,
		
		kNeg_10 = 4,
		kNeg_20,
		kNeg_50,
		kNeg_100,
		
		kX2,
	}
	
	public enum BubbleBackType
	{
		/// <summary>
		/// Indexes bubbleBack directly: yellow is 0, red is 1 and yellowX2 is 2.
		/// </summary>
		kYellow = 0,
		kRed,
		kYellowX2,
	};
	
	private FloatyScoreType floatyScoreType;
	private BubbleBackType bubbleBackType;
	/// <summary>
	/// The y set in the inspector becomes the normal rise rate in Awake. x and z are overwritten on
	/// every spawn.
	/// </summary>
	public Vector3 floatUpSpeed;
	
	[SerializeField] private float runSpeedMultiplier;
	[SerializeField] private Vector3 spawnOffset;
	[SerializeField] private GameObject[] bubbleBack;
	[SerializeField] private GameObject[] number; 
	[SerializeField] private float xRandOffset;
	public ParticleSystem hitParticles;
	
	private float normalFloatUpSpeed;
	
	void Awake()
	{
		// Captured once, so the slower kX2 rise cannot compound when a pooled popup is reused.
		normalFloatUpSpeed = floatUpSpeed.y;
	}
	
	void OnSpawned()
	{	
	}
	
	void OnDespawned()
	{
	}
	
	public void StartFloatyScore(Vector3 pos, Vector3 velocity, FloatyScoreType fsType)
	{
		floatyScoreType = fsType;
		for(int i = 0; i < number.Length; i++)
		{
			if (i == (int)fsType)
			{
				number[i].SetActive(true);
				number[i].GetComponent<WaitAndFade>().OnSpawned();
			}
			else
			{
				number[i].SetActive(false);
			}
		}
		
		// Enum order picks the background: 0..3 get yellow, kX2 gets yellowX2 plus particles, and
		// 4..7 get red.
		if (fsType <= FloatyScoreType.k200)
		{
			bubbleBackType = BubbleBackType.kYellow;
		}
		else if (fsType == FloatyScoreType.kX2)
		{
			bubbleBackType = BubbleBackType.kYellowX2;
			hitParticles.Play();
		}
		else
		{
			bubbleBackType = BubbleBackType.kRed;
		}
		
		for(int i = 0; i < bubbleBack.Length; i++)
		{
			if (i == (int)bubbleBackType)
			{
				bubbleBack[i].SetActive(true);
				bubbleBack[i].GetComponent<WaitAndFade>().OnSpawned();
			}
			else
			{
				bubbleBack[i].SetActive(false);
			}
		}

		gameObject.SetActive(true);
		
		
		// The random offset is added to z, not x. It lies between -xRandOffset and xRandOffset as
		// GetRandBetween produces it.
		float randOffset = Gardadex_Utils.GetRandBetween(-xRandOffset, xRandOffset);
		pos.z += randOffset;
		transform.position = pos + spawnOffset;
		
		// x follows the source velocity scaled by runSpeedMultiplier and z copies it, so the popup
		// drifts along with what spawned it.
		floatUpSpeed.x = velocity.x * runSpeedMultiplier;
		floatUpSpeed.z = velocity.z;
		
		if (fsType == FloatyScoreType.kX2)
		{
			// An x2 popup rises at 70% of the normal rate. For example, a normal rate of 2 gives
			// 1.4.
			floatUpSpeed.y = normalFloatUpSpeed*0.7f;
		}
		else
		{
			floatUpSpeed.y = normalFloatUpSpeed;
		}

		number[(int)floatyScoreType].GetComponent<BillboardUtils>().SetIsVisible(true);
		bubbleBack[(int)bubbleBackType].GetComponent<BillboardUtils>().SetIsVisible(true);
		
		Vector3 numberEuler = number[(int)floatyScoreType].transform.localEulerAngles;
		// Gives the number a random z tilt drawn by GetRandBetween(-4, 8).
		numberEuler.z = Gardadex_Utils.GetRandBetween(-4f, 8f);
		number[(int)floatyScoreType].transform.localEulerAngles = numberEuler;
	}

	void Update ()
	{
		// The popup despawns only when both visible children are at or below 0.1 alpha. The return
		// keeps a despawned transform from being moved.
		if (bubbleBack[(int)bubbleBackType].GetComponent<WaitAndFade>().alpha <= 0.1f &&
		    number[(int)floatyScoreType].GetComponent<WaitAndFade>().alpha <= 0.1f)
		{
			PathologicalGames.PoolManager.Pools["FloatyScores"].Despawn(transform);
			return;
		}
		
		Vector3 pos = gameObject.transform.position;
		pos += floatUpSpeed * Time.deltaTime;
		gameObject.transform.position = pos;
	}
}
