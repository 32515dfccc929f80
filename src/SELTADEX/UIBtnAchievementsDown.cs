/*
 * Gives its UIEventButton base UI_ACHIEVEMENTS_BTN_DOWN as the event name, through GetEventName.
 */
using SELTADEX;using UnityEngine;

namespace SELTADEX
{
	public class UIBtnAchievementsDown : UIEventButton {

	//================================================================================================
	protected override string GetEventName()
	{
		return Events.UI_ACHIEVEMENTS_BTN_DOWN;
	}
}
}//- namespace
