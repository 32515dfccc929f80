using UnityEngine;

namespace Pinball {
	public class PlugHoleManager : MonoBehaviour {

		[SerializeField] private PlugHole[] plugHoles;

		// Use this for initialization
		void Awake () {
			Singleton<PinballManager>.Instance.plugHoleManager = this;
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		/// <summary>
		/// Always returns the second hole whatever hole was entered, so at least two must be
		/// assigned.
		/// </summary>
		public PlugHole GetOutPlughole(PlugHole inPlug) {
            return plugHoles[1];
		}
	}
}
