/*
 * Close button on the confirm popup. Its event name is HIDE_CONFIRM_SCREEN, and a click broadcasts
 * SHOW_SETTINGS before the base click handling runs.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
	public class UIConfirmPopupCloseBtn : UIBtnSettings {

	//================================================================================================
	protected override string GetEventName ()
	{
		return Events.HIDE_CONFIRM_SCREEN;
	}
	
	//================================================================================================
	protected override void HandleOnClick ()
	{
		Messenger.Broadcast (Events.SHOW_SETTINGS);
		base.HandleOnClick();
	}
}
}//- namespace
