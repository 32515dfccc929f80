using UnityEngine;

namespace RapBattle {
	public class HumanPlayerUI : AbstractPlayerUI
	{
	
		// Use this for initialization
		void Start ()
		{
		}
		
		// Update is called once per frame
		void Update () {
		}
	}

}
