// The school's cutscenes, cameras and teacher (being written).
using UnityEngine;

public static partial class Levels
{
	// Called by School() with the school level's root objects.
	static void SchoolCutscenes(GameObject level) {}
}
