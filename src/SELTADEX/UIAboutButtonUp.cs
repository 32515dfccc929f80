/*
 * Turns presses on the About panel's up-scroll button into messenger events. Pressing broadcasts
 * the up button's down-state event and activates gUpButton; releasing broadcasts its up-state
 * event and deactivates it. UIAboutScroll uses these to start and stop scrolling up.
 */
using SELTADEX;using UnityEngine;

namespace SELTADEX
{
public class UIAboutButtonUp : MonoBehaviour {

	public GameObject gUpButton;

	private tk2dUIItem item;
	
	//================================================================================================
	void OnEnable()
	{
		// Paired with the removals in OnDisable so each enable subscribes exactly once.
		item = GetComponent<tk2dUIItem>();
		item.OnUp += OnUp;
		item.OnDown += OnDown;
	}
	
	//================================================================================================
	private void OnDown()
	{
		Messenger.Broadcast (Events.UI_ABOUT_BTN_UP_DOWNSTATE);
		gUpButton.SetActive (true);
	}
	
	//================================================================================================
	private void OnUp()
	{
		Messenger.Broadcast (Events.UI_ABOUT_BTN_UP_UPSTATE);
		gUpButton.SetActive (false);
	}
	
	//================================================================================================
	void OnDisable()
	{
		item.OnUp -= OnUp;
		item.OnDown -= OnDown;
	}
}
}
