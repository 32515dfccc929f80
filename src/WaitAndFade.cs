/*
 * Fades a billboard out: OnSpawned starts alpha at maxAlpha, and after delayBeforeFade seconds
 * alpha drops by alphaSpeed per second, with BillboardUtils updated each frame.
 */
using UnityEngine;

public class WaitAndFade : MonoBehaviour {
	
	[SerializeField] private float delayBeforeFade = 0;
	[SerializeField] private float alphaSpeed = 0;
	[SerializeField] private float maxAlpha = 0;
	float spawnedTime;
	
	public float alpha = 0;
	
	public void OnSpawned()
	{
		spawnedTime = 0;
		alpha = maxAlpha;
		gameObject.GetComponent<BillboardUtils>().SetAlpha(1);
	}
	
	
	// Update is called once per frame
	void Update () {
	
		spawnedTime += Time.deltaTime;
		
		if(spawnedTime > delayBeforeFade)
		{
		alpha -= alphaSpeed * Time.deltaTime;
		}

		// At or below 0.1, alpha snaps to 0, so the fade ends fully transparent.
		if (alpha <= 0.1f) 
		{
			alpha = 0;
			gameObject.GetComponent<BillboardUtils>().SetAlpha(alpha);
		return;
		}

		gameObject.GetComponent<BillboardUtils>().SetAlpha(alpha);
	
	}
}
