using UnityEngine;

namespace Pinball
{
	public class SplatBasic : MonoBehaviour {
		[SerializeField]
		private Transform splatItem;
		
		[SerializeField]
		private float speed = 1.5f;
		
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
			// Uses Translate in local space, so transform.forward is applied relative to the
			// object's own axes.
			transform.Translate(transform.forward * (Time.deltaTime * speed));
		}
	}
} // end of Pinball NS
