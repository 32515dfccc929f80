// The online account's objects (being written).
using UnityEngine;

public static partial class Levels
{
	// Called by UISet() with the root of the UI kit's set kept across levels.
	static void Online(GameObject ui) {}
}
