/*
 * Closes the settings panel, then shows the quit confirmation prompt when clicked.
 */
using UnityEngine;

namespace SELTADEX{
	public class UISettingsScreenBtnQuit : UIMainMenuBtn {

		protected override void HandleOnClick() {
			Messenger.Broadcast(Events.HIDE_SETTINGS);
			UIController.ShowConfirmationScreen(UIConfirmScreen.ConfirmScreenType.eQuitPrompt);
		}
	}
}
