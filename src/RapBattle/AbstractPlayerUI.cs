using UnityEngine;

namespace RapBattle {
	/// <summary>
	/// Empty base shared by the human and computer player UI.
	/// </summary>
	public class AbstractPlayerUI : MonoBehaviour {
	
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}
	}
}
