// A short decaying shake of the local position, which then returns to where it was.
using UnityEngine;

public class BoomShake : MonoBehaviour
{
	public float shakeSize = 0.2f;
	public float shakeDuration = 0.4f;

	private float timeLeft;
	private float size;
	private Vector3 restPosition;

	public void StartShake()
	{
		StartShakeWithSizeMultiplier(1f);
	}

	public void StartShakeWithSizeMultiplier(float multiplier)
	{
		if (timeLeft <= 0f)
		{
			restPosition = transform.localPosition;
		}
		timeLeft = shakeDuration;
		size = shakeSize * multiplier;
	}

	void Update()
	{
		if (timeLeft <= 0f)
		{
			return;
		}
		timeLeft -= Time.deltaTime;
		transform.localPosition = timeLeft > 0f ? restPosition + Random.insideUnitSphere * size * (timeLeft / shakeDuration) : restPosition;
	}
}
