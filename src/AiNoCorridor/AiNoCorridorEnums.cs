/*
 * Declares the corridor mini-game's difficulty levels, its play states, and an empty marker
 * interface for corridor areas.
 */
namespace AiNoCorridor
{
    public enum CorridorDifficulty
    {
        Tutorial,
        Easy,
        Medium,
        Hard,
    }

    public enum GameState
    {
        kInPlay,
        kDoing321,
        kPaused,
        kGameOver,
        kShowingHowToPlayAtStart,
    }

    public interface ICorridorArea
    {
    }
}
