/*
 * Turns trigger-volume entries and exits into ROOM_ENTER and ROOM_EXIT broadcasts carrying the
 * GameRoom that registered through Setup.
 */
using UnityEngine;

public class MainRoomTrigger : MonoBehaviour {

    string sceneName;
    RoomConfig.eRoomName roomName;

    GameRoom gameRoom;
    public void Setup(GameRoom pGameRoom)
    {
        sceneName = pGameRoom.baseSceneName;
        roomName = pGameRoom.roomName;
        gameRoom = pGameRoom;
    }

    void OnTriggerEnter(Collider other)
    {

        Debug.Log("MainRoomTrigger::Enter Room:" + sceneName + " : "+other.gameObject.name);
        // Entering colliders are not filtered here, so any of them broadcasts, and gameRoom is
        // null until Setup has run.
        Messenger<GameRoom>.Broadcast(Events.ROOM_ENTER, gameRoom);
        
    }
    void OnTriggerExit(Collider other)
    {
        Debug.Log("MainRoomTrigger::Exit Room:" + sceneName + " : "+other.gameObject.name);
        Messenger<GameRoom>.Broadcast(Events.ROOM_EXIT, gameRoom);
    }
}
