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
			// transform.forward is already in world space, so Translate is told so.
			transform.Translate(transform.forward * (Time.deltaTime * speed), Space.World);
		}
	}
} // end of Pinball NS
