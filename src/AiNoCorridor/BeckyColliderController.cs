using UnityEngine;

namespace AiNoCorridor {
public class BeckyColliderController : MonoBehaviour {
	public	GameObject	beckyObject;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnTriggerEnter (Collider other)
	{		
		// beckyObject must carry an AiNoCorridorBeckyController, or this call throws.
		beckyObject.GetComponent<AiNoCorridorBeckyController>().OnTriggerEnterCall( other );
	}
}

}
