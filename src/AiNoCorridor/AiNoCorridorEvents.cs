/*
 * Message keys for the corridor minigame's Messenger: swipe input sends SWIPE_* to the player,
 * which sends jump, land and lose events. The fields are static but not readonly, so reassigning
 * one changes the key for later calls.
 */
using UnityEngine;

namespace AiNoCorridor
{
	public class AiNoCorridorEvents
	{
        public static string PLAYER_HIT_OBJECT = "PLAYER_HIT_OBJECT";
		public static string PLAYER_JUMP_UP = "PLAYER_JUMP_UP";
		public static string PLAYER_JUMP_SIDEWAYS = "PLAYER_JUMP_SIDEWAYS";
		public static string PLAYER_LAND = "PLAYER_LAND";
		public static string START_GAME = "START_GAME";
		public static string GAME_OVER_LOSE = "GAME_OVER_LOSE";
		public static string GAME_OVER_WIN = "GAME_OVER_WIN";
		public static string SWIPE_LEFT = "SWIPE_LEFT";
		public static string SWIPE_RIGHT = "SWIPE_RIGHT";
		public static string SWIPE_UP = "SWIPE_UP";
		public static string SWIPE_DOWN = "SWIPE_DOWN";
	}
}
