/*
 * Play states for the Whoopie mini-game, and static references to its sound controller and main
 * loop.
 */
namespace Whoopie
{
    public enum GameState
    {
        kInPlay,
        kDoing321,
        kPaused,
        kGameOver,
        kShowingHowToPlayAtStart,
    }

    public static class Globals
    {
        public static SFXController g_sfxController;
        public static MainLoop g_mainLoop;
    }
}
