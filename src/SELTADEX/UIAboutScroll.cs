/*
 * Scrolls the About text, the object this script is on, in step with a scroll-bar handle. A single
 * normalised offset, yOffset, runs from 0 at the top to 1 at the bottom. The scroll buttons'
 * events change it every frame while they are held, and dragging the handle sets it from the
 * mouse. Update then maps that offset to both the handle's and the text's local y. While this
 * component is enabled the common UI is hidden; it is shown again on disable.
 */
using SELTADEX;using UnityEngine;

namespace SELTADEX
{
public class UIAboutScroll : MonoBehaviour {
	
	/// <summary>
	/// Scroll-bar handle; it must carry a tk2dUIItem, which OnEnable fetches.
	/// </summary>
	public GameObject gAboutScrollBar;

	private bool bIsMovingUp = false;
	private bool bIsMovingDown = false;
	private bool bIsHoldingScrollBar = false;
	private tk2dUIItem scrollBarItem;
	/// <summary>
	/// Normalised scroll position in 0..1; 0 puts the handle at local y 138.0123 and 1 puts it at
	/// -132.95.
	/// </summary>
	private float yOffset = 0.0f;

	//================================================================================================
	void OnEnable()
	{
		Messenger.Broadcast (Events.UI_HIDE_COMMON);

		Messenger.AddListener (Events.UI_ABOUT_BTN_UP_DOWNSTATE, ScrollUpButtonDown);
		Messenger.AddListener (Events.UI_ABOUT_BTN_UP_UPSTATE, ScrollUpButtonUp);
		Messenger.AddListener (Events.UI_ABOUT_BTN_DOWN_DOWNSTATE, ScrollDownButtonDown);
		Messenger.AddListener (Events.UI_ABOUT_BTN_DOWN_UPSTATE, ScrollDownButtonUp);

		scrollBarItem = gAboutScrollBar.GetComponent<tk2dUIItem> ();
		scrollBarItem.OnDown += HandleOnDown;
		scrollBarItem.OnRelease += HandleOnUp;
	}

	//================================================================================================
	private void HandleOnUp ()
	{
		bIsHoldingScrollBar = false;
	}

	//================================================================================================
	private void HandleOnDown ()
	{
		bIsHoldingScrollBar = true;
	}

	//================================================================================================
	void OnDisable()
	{
		Messenger.Broadcast (Events.UI_SHOW_COMMON);

		Messenger.RemoveListener (Events.UI_ABOUT_BTN_UP_DOWNSTATE, ScrollUpButtonDown);
		Messenger.RemoveListener (Events.UI_ABOUT_BTN_UP_UPSTATE, ScrollUpButtonUp);
		Messenger.RemoveListener (Events.UI_ABOUT_BTN_DOWN_DOWNSTATE, ScrollDownButtonDown);
		Messenger.RemoveListener (Events.UI_ABOUT_BTN_DOWN_UPSTATE, ScrollDownButtonUp);

		scrollBarItem.OnDown -= HandleOnDown;
		scrollBarItem.OnRelease -= HandleOnUp;
	}

	//================================================================================================
	private void ScrollUpButtonUp()
	{
		bIsMovingUp = false;
	}
	
	//================================================================================================
	private void ScrollUpButtonDown()
	{
		bIsMovingUp = true;
	}
	
	//================================================================================================
	private void ScrollDownButtonUp()
	{
		bIsMovingDown = false;
	}
	
	//================================================================================================
	private void ScrollDownButtonDown()
	{
		bIsMovingDown = true;
	}

	//================================================================================================
	void Update()
	{
		// Saved so that positions are rewritten only on frames where the offset changed.
		float yValuePrior = yOffset;
		if (bIsMovingUp) 
		{
			// The rate is 0.75 of the full range per second, so a held button scrolls end to end
			// in about 1.33 s; holding both buttons cancels out.
			yOffset -= (Time.deltaTime*0.75f);
		}
		if (bIsMovingDown) 
		{
			yOffset += (Time.deltaTime*0.75f);
		}
		yOffset = Mathf.Clamp (yOffset, 0, 1);
		if (bIsHoldingScrollBar) 
		{
			// A z of 20 sets the depth at which the screen point is projected into the world. The
			// handle is then placed in world space before its local y is read back below.
			Vector3 mousePos = Input.mousePosition;
			mousePos.z = 20.0f;
			mousePos = Camera.main.ScreenToWorldPoint (mousePos);
			mousePos.y = Mathf.Clamp(mousePos.y, -132.95f, 138.0123f);
			gAboutScrollBar.transform.position = new Vector3(gAboutScrollBar.transform.position.x, mousePos.y, gAboutScrollBar.transform.position.z);
			// Remap sends local y 138.0123 to 0 and -132.95 to 1. A handle at local y 2.53 gives
			// (2.53 - 138.0123) / -270.9623 ≈ 0.5.
			yOffset = Remap (gAboutScrollBar.transform.localPosition.y, 138.0123f, -132.95f, 0, 1);
		}
		// Exact comparison is enough here: when nothing moved, yOffset holds the same value it had
		// at the start of the frame.
		if (yOffset != yValuePrior) 
		{
			Vector3 barPos = gAboutScrollBar.transform.localPosition;
			// At offset 0.5 the handle sits at about 2.53 and the text at (-20.25 + 88.7) / 2 =
			// 34.225. The text rises as the handle falls.
			barPos.y = Mathf.Lerp (138.0123f, -132.95f, yOffset);

			Vector3 textPos = transform.localPosition;
			textPos.y = Mathf.Lerp (-20.25f, 88.7f, yOffset);
			transform.localPosition = textPos;
			gAboutScrollBar.transform.localPosition = barPos;
		}
	}
	
	//================================================================================================
	public static float Remap (float value, float from1, float to1, float from2, float to2) 
	{
		// Linear map from the range [from1, to1] to [from2, to2], without clamping, so inputs
		// outside the first range extrapolate. If from1 equals to1 this divides by zero.
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}
}
}//- namespace
