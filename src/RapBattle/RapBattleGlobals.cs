/*
 * Rap-battle play states, static references to its controllers, the options a player can pick,
 * winner kinds and an empty marker interface for segments.
 */
namespace RapBattle
{
    public enum GameState
    {
        kInPlay,
        kDoing321,
        kPaused,
        kGameOver,
        kShowingHowToPlayAtStart,
        kShowingWinner,
        kShowingBecky,
    }

    /// <summary>
    /// Each field is static and starts null until some code assigns it.
    /// </summary>
    public static class Globals
    {
        public static CharactersController g_characterController;
        public static ScreenController g_screenController;
        public static RapBattleCameraController g_rapBattleCameraController;
        public static SFXController g_sfxController;
        public static MainLoop g_mainLoop;
        public static CardController g_cardController;
    }

    public enum ePlayerOption
    {
        /// <summary>
        /// NONE and TIMEOUT precede the three hand choices, so ROCK is 2, PAPER 3 and SCISSORS 4.
        /// </summary>
        NONE,
        TIMEOUT,
        ROCK,
        PAPER,
        SCISSORS,
    }

    public enum eWinnerType
    {
        NONE,
        HUMAN,
        COMPUTER,
    }

    public interface IRapBattleSegment
    {
    }
}
