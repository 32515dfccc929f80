/*
 * Pinball play states and static fields holding shared references to the pinball game's main
 * objects.
 */
namespace Pinball
{
    public enum GameState
    {
        kInPlay,
        kDoing321,
        kPaused,
        kGameOver,
    }

    public static class Globals
    {
        public static OtherWorld g_otherWorld;
        public static PinballSFXController g_sfxController;
        public static MainLoop g_mainLoop;
        public static PowerUp g_powerUp;
    }
}
