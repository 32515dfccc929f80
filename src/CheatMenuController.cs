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
        // The same overlay event is broadcast on both open and close.
        Messenger.Broadcast(Events.SHOW_UI_OVERLAY, MessengerMode.DONT_REQUIRE_LISTENER);
        cheatWindow.ShowWindow();
    }

    public void HideCheatMenu()
    {
        Messenger.Broadcast(Events.SHOW_UI_OVERLAY);
        cheatWindow.HideWindow();
    }
}
