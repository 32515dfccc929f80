/*
 * Button that asks for confirmation by broadcasting SHOW_CONFIRM_SCREEN with the eRestartPrompt
 * type, rather than restarting directly.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIMainMenuBtnRestart : UIMainMenuBtn {

		protected override void HandleOnClick ()
		{
			base.HandleOnClick();
			Messenger<UIConfirmScreen.ConfirmScreenType>.Broadcast( Events.SHOW_CONFIRM_SCREEN, UIConfirmScreen.ConfirmScreenType.eRestartPrompt );
		}
	}
}
