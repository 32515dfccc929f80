/*
 * Gives its UIEventButton base UI_ACHIEVEMENTS_BTN_UP as the event name, through GetEventName.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class UIBtnAchievementsUp : UIEventButton 
{
	//================================================================================================
	protected override string GetEventName()
	{
		return Events.UI_ACHIEVEMENTS_BTN_UP;
	}

}
}//- namespace
