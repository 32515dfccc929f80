/*
 * On click, broadcasts HIDE_ABOUT through the base class, then SHOW_SETTINGS.
 */
using UnityEngine;

namespace SELTADEX
{
	public class UIBtnHideAbout : UIEventButton
	{
		protected override string GetEventName() 
		{
            return Events.HIDE_ABOUT;
		}
		
		protected override void HandleOnClick()
		{
			base.HandleOnClick();		
			Messenger.Broadcast(Events.SHOW_SETTINGS);		
		}	
	}
}
