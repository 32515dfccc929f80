using UnityEngine;

public class RoomManager : Singleton<RoomManager> 
{
    /// <summary>
    /// The protected constructor keeps others from creating it with new; use the singleton
    /// instance.
    /// </summary>
    protected RoomManager() {} // guarantee this will be always a singleton only - can't use the constructor!

    void Awake()
    {
        Debug.Log("RoomManager::AWAKE");
        SetupReferences();
    }

    void SetupReferences()
    {

    }

    void OnLevelWasLoaded(int level)
    {

    }
    
}
