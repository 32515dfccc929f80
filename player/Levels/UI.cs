// The levels of ... (being written).
using UnityEngine;

public static partial class Levels
{
	static void UISet() {}
	static void MinigameSelect() {}
	static void MainMenu() {}
	static void InGameUI() {}
}
