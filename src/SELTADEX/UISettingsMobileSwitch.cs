/*
 * On every enable, shows the web variant and hides the mobile one.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UISettingsMobileSwitch : MonoBehaviour {
		public GameObject gMobile;
		public GameObject gWeb;
		void OnEnable(){
			gMobile.SetActive(false);
			gWeb.SetActive(true);
		}
	}
}
