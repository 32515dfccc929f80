/*
 * Message names used with Messenger. A broadcast reaches only listeners registered under the same
 * string, so senders and listeners should use these fields.
 */
using UnityEngine;

//events class

public class PinballEvents {
/// <summary>
/// Unlike the others, this value differs from its field name.
/// </summary>
public static string PLAYER_HIT_ITEM = "player hit item";
public static string PLAYER_ENTER_TOILET = "PLAYER_ENTER_TOILET";
public static string PLAYER_COLLIDED = "PLAYER_COLLIDED";
public static string HIT_PLUGHOLE = "HIT_PLUGHOLE";
public static string FLIPPER_ACTIVATED = "FLIPPER_ACTIVATED";
public static string GOT_POWERUP = "GOT_POWERUP";
public static string MIRROR_COLLIDED = "MIRROR_COLLIDED";
public static string MIRROR_EXPLODE = "MIRROR_EXPLODE";
public static string INPUT_LEFT_DOWN = "INPUT_LEFT_DOWN";
public static string INPUT_LEFT_UP = "INPUT_LEFT_UP";
public static string INPUT_RIGHT_DOWN = "INPUT_RIGHT_DOWN";
public static string INPUT_RIGHT_UP = "INPUT_RIGHT_UP";
}
