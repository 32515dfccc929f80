/*
 * Turns presses on the About panel's down-scroll button into messenger events. Pressing broadcasts
 * the down-state event and activates gUpButton; releasing broadcasts the up-state event and
 * deactivates it. UIAboutScroll listens for these events to start and stop scrolling down.
 */
using SELTADEX;using UnityEngine;

namespace SELTADEX
{
public class UIAboutButtonDown : MonoBehaviour {
	
	public GameObject gUpButton;
	
	private tk2dUIItem item;

	//================================================================================================
	void OnEnable()
	{
		// Handlers are added on each enable and removed in OnDisable, so re-enabling never
		// subscribes them twice.
		item = GetComponent<tk2dUIItem>();
		item.OnUp += OnUp;
		item.OnDown += OnDown;
	}

	//================================================================================================
	private void OnDown()
	{
		Messenger.Broadcast (Events.UI_ABOUT_BTN_DOWN_DOWNSTATE);
		gUpButton.SetActive (true);
	}

	//================================================================================================
	private void OnUp()
	{
		Messenger.Broadcast (Events.UI_ABOUT_BTN_DOWN_UPSTATE);
		gUpButton.SetActive (false);
	}

	//================================================================================================
	void OnDisable()
	{
		item.OnUp -= OnUp;
		item.OnDown -= OnDown;
	}

}
}//- namespace
