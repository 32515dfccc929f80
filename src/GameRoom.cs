/*
 * Shows a room's sky object and light objects only while the player is inside it. In Start it
 * passes itself to the MainRoomTrigger on roomTrigger, which broadcasts ROOM_ENTER and ROOM_EXIT,
 * then hides the sky and subscribes. Every GameRoom hears every enter and exit and reacts only
 * when the sent room's roomName equals its own; on enter it also broadcasts ROOM_CHANGED.
 */
using UnityEngine;

public class GameRoom : MonoBehaviour {

    [SerializeField]
    public string baseSceneName;
    [SerializeField]
    public RoomConfig.eRoomName roomName;
    [SerializeField]
    Collider roomTrigger;
    
    [SerializeField]
    Transform skyArea;

    [SerializeField]
    Transform door;
    
    [SerializeField]
    public Light[] roomLights;
    public GameObject[] disableObjectsWhenLoaded;
    // Use this for initialization
    void Start()
    {
        if (roomTrigger != null)
        {
            roomTrigger.GetComponent<MainRoomTrigger>().Setup(this);
        }
        Setup();
        AddListeners();
    }

    void Setup()
    {
        ToggleSky(false);
    }
    
    void OnDestroy()
    {
        RemoveListeners();
    }
    
    void RemoveListeners()
    {
        Messenger<GameRoom>.RemoveListener(Events.ROOM_ENTER, OnRoomEnter);
        Messenger<GameRoom>.RemoveListener(Events.ROOM_EXIT, OnRoomExit);

    }
    
    void AddListeners()
    {
        Messenger<GameRoom>.AddListener(Events.ROOM_ENTER, OnRoomEnter);
        Messenger<GameRoom>.AddListener(Events.ROOM_EXIT, OnRoomExit);
    }
    
    void OnRoomEnter(GameRoom room)
    {
        // Matching by roomName rather than by reference means every GameRoom sharing that name
        // reacts together.
        if (room.roomName == this.roomName)
        {
            ToggleSky(true);
			this.EnableRoomLights();
            Messenger<GameRoom>.Broadcast(Events.ROOM_CHANGED, this, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
    
    void OnRoomExit(GameRoom room)
    {
        if (room.roomName == this.roomName)
        {
            ToggleSky(false);
			this.DisableRoomLights();
        }
    }
	
	public void EnableRoomLights()
	{
		// Each entry's whole GameObject is switched, not just the Light component, and roomLights
		// must be assigned.
		foreach (Light light in roomLights) {
			light.gameObject.SetActive (true);
				}
	}
	public void DisableRoomLights()
	{
		foreach (Light light in roomLights) {
			light.gameObject.SetActive (false);
		}
	}

    
    void ToggleSky(bool showSky)
    {
        // skyArea is optional; rooms without one skip the sky toggle.
        if (skyArea != null)
        {
            skyArea.gameObject.SetActive(showSky);
        }
    }
}
