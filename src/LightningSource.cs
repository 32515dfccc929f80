/*
 * Wraps a LightningBolt component and points the bolt's target at whatever transform SetTarget
 * receives.
 */
using UnityEngine;

public class LightningSource : MonoBehaviour 
{
	[SerializeField]
	private LayerMask layers;

	private LightningBolt bolt;
	public Transform fallbackTF;


	// Use this for initialization
	void Start () 
	{
		bolt = GetComponent<LightningBolt>();

		// Start creates the empty fallback object as a child of this source; LightningDetector
		// moves and aims at it, so Start must run before that.
		fallbackTF = new GameObject().transform;
		fallbackTF.parent = this.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	private void CheckLightningHits()
	{
		RaycastHit[] hits = Physics.SphereCastAll(transform.position, 20, transform.forward, 0, ~layers);

		foreach (RaycastHit hit in hits)
		{ 
			bolt.target = hit.collider.transform;

			LightningTarget lt = hit.collider.gameObject.GetComponent<LightningTarget>();

			if (lt != null)
			{
				bolt.target = hit.collider.transform;
			}	
		}	
	}

	public void SetTarget(Transform tf)
	{
		bolt.target = tf;
	}
}
