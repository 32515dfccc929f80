/*
 * Supplies UIBtnSettings with the sign-in hide event and hands clicks to the base handler.
 */
using UnityEngine;

namespace SELTADEX{
	public class UISignInScreenCloseBtn : UIBtnSettings {

		protected override string GetEventName ()
		{
			return Events.UI_SIGN_IN_CTA_HIDE;
		}


		protected override void HandleOnClick () 
		{
			base.HandleOnClick ();
			//hide screen;
		}
	}
}
