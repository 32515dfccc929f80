/*
 * Enumerations for achievements, characters, mini-games, objectives, option settings and UI
 * screens, plus an interface for UI elements that animate in and out.
 */
namespace SELTADEX
{
    public enum EnumAchievement
    {
        eAchievementOne,
    }

    public enum EnumCharacter
    {
        Abercrombie,
        Becky,
        Matthews,
        Mitchell,
        Templeton,
        WickedWill,
        /// <summary>
        /// Count follows the six characters, so its value 6 equals the number of named characters.
        /// </summary>
        Count,
    }

    /// <summary>
    /// Living in the SELTADEX namespace keeps it from clashing with the global EnumMiniGames.
    /// </summary>
    public enum EnumMiniGames
    {
        eRapBattle,
        eBeckysBlitz,
        eRideLikeTheWind,
        ePinballWhizzer,
    }

    public enum EnumObjectives
    {
        eTravelToAssemblyHall,
        ePickupTulipSurprise,
        eFindWillsOtherPranks,
        eFindPiecesOfTheTimeCapsule,
        eStopWill,
    }

    public enum EnumOptionType
    {
        eMusicAudio,
        eMusicFX,
        eEffects,
        eSubtitles,
    }

    public enum EnumUIScreen
    {
        eMainMenu,
        eHowTo,
        eAchievements,
        eAbout,
        eMainMenuBeckyBlitz,
    }

    public interface IUIAnimator
    {
        void AnimateIn();
        void AnimateOut();
    }
}
