/*
 * Holds the GAME_OVER event name as a public static, non-readonly string.
 */
using UnityEngine;

namespace RapBattle
{
    public class RapBattleEvents
    {

        public static string GAME_OVER = "GAME_OVER";
    }
}
