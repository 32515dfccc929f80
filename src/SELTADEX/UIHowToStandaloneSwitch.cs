/*
 * Each time it is enabled, it shows the close object and hides gHand.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIHowToStandaloneSwitch : MonoBehaviour {

		public GameObject gClose;
		public GameObject gHand;

		void OnEnable()
		{
			gClose.SetActive( true );
			gHand.SetActive( false );
		}
	}
}
