/*
 * When clicked, hides the settings panel, then broadcasts a game restart.
 */
using UnityEngine;

namespace SELTADEX{
	public class UISettingsScreenBtnRestart : UIMainMenuBtn {

		protected override void HandleOnClick() {
			Messenger.Broadcast(Events.HIDE_SETTINGS);
			Messenger.Broadcast(Events.RESTART_GAME);
		}
	}
}
