/*
 * Shared static slots for the SFXController, the MainLoop, and the per-collectable score.
 */
using UnityEngine;

namespace AiNoCorridor {
public static class Globals
{
    //----------
    // PUBLIC VARIABLES
    //----------

	public static SFXController	g_sfxController;
	public static MainLoop g_mainLoop;

   public static float      scoreForCollectable = 10.0f;
}

}
