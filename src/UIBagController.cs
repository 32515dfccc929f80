/*
 * Bag button that opens on click by swapping to the open art and showing the map and to-do list,
 * then broadcasting a bag-open event. A click while open broadcasts a close request and blocks
 * further clicks until the close-animation-finished event swaps back to the closed art.
 */
using UnityEngine;
using Holoville.HOTween;

public class UIBagController : MonoBehaviour {
	private tk2dUIItem item;
	public GameObject gBagOpen;
	public GameObject gBagClosed;

	public GameObject	gMap;
	public GameObject	gToDo;
	

	private bool bCanToggleBag = true;

	void OnEnable()
	{
		item = GetComponent<tk2dUIItem>();
		item.OnHoverOut +=OnHoverOut;
		item.OnHoverOver +=OnHoverOver;
		item.OnClick +=ToggleBag;
		
		Messenger.AddListener(Events.UI_BAGCLOSE_FINISHED_ANIM, CloseBag);
	}

	void OnHoverOut()
	{
		HOTween.To(gBagClosed.transform, 0.3f, "localPosition", new Vector3(0, -0, -2.3f));
	}

	void OnHoverOver()
	{
		// Hover nudges the closed bag down 7 units; hover out returns it to 0.
		HOTween.To(gBagClosed.transform, 0.3f, "localPosition", new Vector3(0, -7, -2.3f));
	}

	void ToggleBag()
	{
		if(!bCanToggleBag)
			return;

		if(gBagOpen.activeSelf)
		{
			Messenger.Broadcast(Events.UI_BAGCLOSE, MessengerMode.DONT_REQUIRE_LISTENER);
			bCanToggleBag = false;	
		}
		else
		{
			gBagOpen.SetActive(true);
			gBagClosed.SetActive(false);
			gMap.SetActive(true);
			gToDo.SetActive(true);
			Messenger.Broadcast(Events.UI_BAGOPEN, MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}

	void CloseBag()
	{
		bCanToggleBag = true;
		gBagOpen.SetActive(false);
		gBagClosed.SetActive(true);
	}

	void OnDisable()
	{
		Messenger.RemoveListener(Events.UI_BAGCLOSE_FINISHED_ANIM, CloseBag);
		
		item.OnClick -=ToggleBag;
		item.OnHoverOut -=OnHoverOut;
		item.OnHoverOver -=OnHoverOver;
	}
}
