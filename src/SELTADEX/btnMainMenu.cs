/*
 * Replaces the base click handling with a load of the main menu level through UIController.
 */
using SELTADEX;using UnityEngine;
namespace SELTADEX
{
public class btnMainMenu : UIMainMenuBtn {

	//================================================================================================
	protected override void HandleOnClick ()
	{
		UIController.LoadLevel (LevelNames.MAIN_MENU);
	}

}
}//- namespace
