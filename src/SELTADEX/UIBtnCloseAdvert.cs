/*
 * Settings-style button whose event name is UI_CLOSE_ADVERT, the event UIAdvertScreen listens for
 * to slide the advert out.
 */
using UnityEngine;
namespace SELTADEX
{
	public class UIBtnCloseAdvert : UIBtnSettings 
	{

	//================================================================================================
	protected override string GetEventName()
	{
		return Events.UI_CLOSE_ADVERT ;
	}


}
}//- namespace
