/*
 * Button that, when clicked, closes the settings panel and brings up the sign-in screen.
 */
using UnityEngine;

namespace SELTADEX{
	public class UIShowSignInScreenBtn : MonoBehaviour {

		
		private tk2dUIItem item;
		
		void OnEnable()
		{
			item = GetComponent<tk2dUIItem>();
			item.OnClick +=OnClick;
		}
		
		void OnClick ()
		{
			// Neither broadcast requires a listener, so a click works when either screen is
			// absent.
			Messenger.Broadcast(Events.HIDE_SETTINGS, MessengerMode.DONT_REQUIRE_LISTENER);
			Messenger.Broadcast(Events.UI_SIGN_IN_CTA_SHOW, MessengerMode.DONT_REQUIRE_LISTENER);
		}
		
		void OnDisable()
		{
			if(item!=null) //add nullcheck because app quit puts this here.
			{
				item.OnClick -=OnClick;
			}
		}
	}
}
