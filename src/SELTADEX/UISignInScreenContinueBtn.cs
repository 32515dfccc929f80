/*
 * On click, broadcasts the event that slides the sign-in screen away.
 */
using UnityEngine;

namespace SELTADEX{
	public class UISignInScreenContinueBtn : UIMainMenuBtn {

		protected override void HandleOnClick() {
			Messenger.Broadcast(Events.UI_SIGN_IN_CTA_HIDE);
			//hide screen
		}
	}
}
