/*
 * Holds the scene names passed to UIController.LoadLevel; all four minigame entries name the same
 * "InGameUI" scene.
 */
using UnityEngine;

namespace SELTADEX
{
	public class LevelNames
	{
		public LevelNames()
		{
		}

		public static string MAIN_MENU = "MainMenu";
		public static string IN_GAME = "AiNoCorridor";
		public static string MINIGAME_RAP = "InGameUI";
		public static string MINIGAME_BECKY = "InGameUI";
		public static string MINIGAME_WHIZZER = "InGameUI";
		public static string MINIGAME_RIDE = "InGameUI";
	}
}
