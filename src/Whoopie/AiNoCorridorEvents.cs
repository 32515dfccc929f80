/*
 * Holds event-name strings for Messenger; the values match the literal keys that LeftRight
 * broadcasts, and MainLoop subscribes through SWIPE_LEFT and SWIPE_RIGHT.
 */
using UnityEngine;

namespace Whoopie
{
public class AiNoCorridorEvents
    {

    public static string START_GAME = "START_GAME";
    public static string GAME_OVER_LOSE = "GAME_OVER_LOSE";
    public static string GAME_OVER_WIN =  "GAME_OVER_WIN";
    public static string SWIPE_LEFT =  "SWIPE_LEFT";
    public static string SWIPE_RIGHT =  "SWIPE_RIGHT";
    public static string SWIPE_UP =  "SWIPE_UP";
    public static string SWIPE_DOWN =  "SWIPE_DOWN";

}
}
