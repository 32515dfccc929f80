using UnityEngine;

public class LightingController : MonoBehaviour {

	private GameRoom corridorRoot;
	
	// Use this for initialization
	void Awake () 
	{
		// Throws in Awake if no object named "[root_corridor]" exists or it has no GameRoom.
		corridorRoot = GameObject.Find("[root_corridor]").GetComponent<GameRoom>();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		AddListeners();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy () {
		RemoveListeners();
	}
	
	/// <summary>
	/// Adds the listeners.
	/// </summary>
	void AddListeners() {
		// Added in Start and removed in OnDestroy, so every callback registered is also
		// unregistered.
		Messenger<GameRoom>.AddListener(Events.ROOM_ENTER, new Callback<GameRoom>(OnRoomEnter));
		Messenger<GameRoom>.AddListener(Events.ROOM_EXIT, new Callback<GameRoom>(OnRoomExit));
	}
	
	/// <summary>
	/// Removes the listeners.
	/// </summary>
	void RemoveListeners() {
		Messenger<GameRoom>.RemoveListener(Events.ROOM_ENTER, new Callback<GameRoom>(OnRoomEnter));
		Messenger<GameRoom>.RemoveListener(Events.ROOM_EXIT, new Callback<GameRoom>(OnRoomExit));
	}


	void OnRoomEnter(GameRoom room) {
		Debug.Log("LightingController::OnRoomEnter");
		// Rooms with no lights of their own leave the corridor lit.
		if(room.roomLights.Length > 0) {
			room.EnableRoomLights();
			corridorRoot.DisableRoomLights();
		}
	}

	void OnRoomExit(GameRoom room) {
		// Runs for every exit, even for rooms whose entry did not dim the corridor.
		corridorRoot.EnableRoomLights();				
		room.DisableRoomLights();
	}


}
