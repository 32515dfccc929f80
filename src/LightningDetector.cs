/*
 * Keeps a list of LightningTarget objects that have entered this trigger and, on each entry,
 * re-aims the serialized LightningSource array so that source i strikes the i-th listed target in
 * entry order. Sources beyond the end of the list aim at their own fallback transform, which is
 * first moved to a random point within 3 units of the detector.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightningDetector : MonoBehaviour 
{
	[SerializeField]
	private LightningSource[] lightningSources;
	
	private List<LightningTarget> lightningTargets;

	void Awake()
	{
		lightningTargets = new List<LightningTarget>();
	}	

	// Update is called once per frame
	void Update () 
	{

	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("LightningTarget"))
		{
			lightningTargets.Add(other.GetComponent<LightningTarget>());			

			int i = 0;

			foreach (LightningSource ls in lightningSources)
			{
				if (lightningTargets.Count <= i)
				{
					ls.fallbackTF.position = transform.position + Random.insideUnitSphere * 3.0f;
					ls.SetTarget(ls.fallbackTF);
				}
				else
				{
					ls.SetTarget(lightningTargets[i].transform);
				}

				i++;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("LightningTarget"))
		{
			LightningTarget foundLt = other.GetComponent<LightningTarget>();

			if (lightningTargets.Contains(foundLt))
			{
				lightningTargets.Remove(foundLt);
			}
		}
	}
}
