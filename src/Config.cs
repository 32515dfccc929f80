/*
 * Static flags that turn off debug geometry; DisableCollectableGeometry reads the navmesh flag.
 */
using UnityEngine;

public class Config : MonoBehaviour {
    
    public static bool forceDisableTriggerGeometry = false;
    public static bool forceDisableNavmeshGeometry = false;
    public static bool forceDisableCharacterPositionGeometry = false;
    public static bool forceDisableWaypointGeometry = true;
    
}
