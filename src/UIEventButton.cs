using UnityEngine;

/// <summary>
/// Base class for buttons that broadcast one event on click. Subclasses supply the event name by
/// overriding GetEventName.
/// </summary>
public class UIEventButton : MonoBehaviour
{
	protected tk2dUIItem item;
	
	/// <summary>
	/// item is fetched once and then reused on every later enable.
	/// </summary>
	protected virtual void OnEnable() 
	{
		//-- if we don't have the item yet, we need to acquire it.
		if(item == null)
		{
			item = GetComponent<tk2dUIItem>();
		}
		
		//-- since this button is basically a "control" button, we need to override OnClick
        item.OnClick += HandleOnClick;
    }
	
	protected virtual void OnDisable() 
	{
        // Assumes OnEnable has already set item.
        item.OnClick -= HandleOnClick;
    }
	
	protected virtual void HandleOnClick()
	{
		// The event name is read at click time, so a subclass override is used even though the
		// handler lives here.
		Messenger.Broadcast(GetEventName(), MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	protected virtual string GetEventName()
	{
		return string.Empty;
	}
}
