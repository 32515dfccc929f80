/// <summary>
/// Game-wide enumerations for which mini-game is meant, the kind and exact identity of
/// collectables, cutscene interaction styles, destination kinds and rap-battle camera shots.
/// </summary>
public enum EnumMiniGames
{
    PINBALL,
    WHOOPIE,
    AINOCORRIDOR,
    RAPBATTLE,
}

public enum eCollectableItemType
{
    PRANK,
    PART,
    HOMEWORK,
}

public enum eCollectableType
{
    /// <summary>
    /// NONE is the first member, so it is the value 0 that an unassigned eCollectableType field
    /// holds.
    /// </summary>
    NONE,
    TULIP,
    ROPE,
    MIRROR,
    WHOOPIE,
    INQUISITOR,
    QUEEN,
    /// <summary>
    /// Members number upward from NONE at 0, so PART1 is 7 and HOMEWORK1 is 13.
    /// </summary>
    PART1,
    PART2,
    PART3,
    PART4,
    PART5,
    PART6,
    HOMEWORK1,
    HOMEWORK2,
    HOMEWORK3,
    HOMEWORK4,
    HOMEWORK5,
    HOMEWORK6,
}

public enum eCutsceneInteraction
{
    FullCutscene,
    InGameEvent,
    FrozenCharacter,
    HoldOnTight,
    Scene,
    ClaraAtGrave,
    CUSTOM,
    eMINI_GAME,
}

public enum eDestinationType
{
    NORMAL,
    DOOR,
}

public enum eRapBattleCameras
{
    BECKY_EXTREME,
    BECKY_MEDIUM,
    WILL_MEDIUM,
    WIDE_SHOT,
    MITCHELL_MEDIUM,
    TWO_SHOT,
}
