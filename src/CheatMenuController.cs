/*
 * Opens and closes the cheat window, broadcasting a show or hide UI overlay event before each
 * change.
 */
using UnityEngine;

public class CheatMenuController : MonoBehaviour {

    [SerializeField]
    private CheatWindow cheatWindow;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void OpenCheatMenu()
    {
        // The listener-optional mode lets this broadcast go out when nothing is subscribed to it.
        Messenger.Broadcast(Events.SHOW_UI_OVERLAY, MessengerMode.DONT_REQUIRE_LISTENER);
        cheatWindow.ShowWindow();
    }

    public void HideCheatMenu()
    {
        Messenger.Broadcast(Events.HIDE_UI_OVERLAY, MessengerMode.DONT_REQUIRE_LISTENER);
        cheatWindow.HideWindow();
    }
}
