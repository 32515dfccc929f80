/*
 * tk2d UI button that shows itself while a CUSTOM cutscene queue runs and hides itself when that
 * queue ends. A click broadcasts SKIP_CUTSCENE. Listeners are added in Start and removed in
 * OnDestroy.
 */
using UnityEngine;

public class SkipBtn : MonoBehaviour
{
	tk2dUIItem uiItem;
	
	public SkipBtn() {}
	
	private void Awake()
	{
		// Fetched in Awake so it is set before Start attaches the click handler.
		uiItem = GetComponent<tk2dUIItem>();
	}
	
	private void Start()
	{
		// Start runs only once the object is active, so a button that begins inactive never
		// registers for the cutscene events that would show it.
		AddListeners();
	}
	
	private void OnDestroy()
	{
		RemoveListeners();
	}
	
	private void AddListeners()
	{
		Debug.Log("SkipBtn::AddListeners");
		uiItem.OnClick += HandleClick;
		
		Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleCutsceneStart);
		Messenger<eCutsceneInteraction>.AddListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleCutsceneEnd);
	}
	
	private void HandleCutsceneEnd(eCutsceneInteraction interaction)
	{
		if(interaction == eCutsceneInteraction.CUSTOM)
		{
			Debug.Log ("==HIDE SKIP BUTTON==");
			HideButton();
		}
	}
	
	private void HandleCutsceneStart(eCutsceneInteraction interaction)
	{
		if(interaction == eCutsceneInteraction.CUSTOM)
		{
			Debug.Log ("==SHOW SKIP BUTTON==");
			ShowButton();
		}
	}
	
	private void RemoveListeners()
	{
		uiItem.OnClick -= HandleClick;
		
		Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.START_CUTSCENE_QUEUE, HandleCutsceneStart);
		Messenger<eCutsceneInteraction>.RemoveListener(CutsceneEvents.END_CUTSCENE_QUEUE, HandleCutsceneEnd);
	}
	
	private void HideButton()
	{
		// Deactivating does not remove the Messenger listeners, since they are removed only in
		// OnDestroy, so the next CUSTOM start event can show the button again.
		gameObject.SetActive(false);
	}
	
	private void ShowButton()
	{
		gameObject.SetActive(true);
	}
	
	private void HandleClick()
	{
		// Uses the mode that lets the broadcast go out even when nothing currently handles
		// skipping.
		Messenger.Broadcast(Events.SKIP_CUTSCENE, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
