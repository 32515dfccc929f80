/*
 * Builds an Achievement record for an EnumAchievement by filling its three strings from separate
 * lookup methods. Each lookup ignores its argument and returns a fixed string, so every enum value
 * yields the same name, description and sprite name.
 */
using System;using UnityEngine;using Random = UnityEngine.Random;
namespace SELTADEX
{
public class AchievementData
{

    public struct Achievement
    {
        public string sName;
        public string sDescription;
        public string sAchievementSpriteName;
    }
    public static Achievement GetAchievement(EnumAchievement eAchievement)
    {
        // All three fields are assigned before the return, which C# requires before an
        // uninitialised local struct can be returned.
        Achievement a;
        a.sName = GetAchievementName(eAchievement);
        a.sDescription = GetAchievementDescription(eAchievement);
        a.sAchievementSpriteName = GetAchievementSpriteName(eAchievement);
        return a;
    }
    private static string GetAchievementName(EnumAchievement eAchievement)
    {
        return "Achievement" ;
    }
    private static string GetAchievementDescription(EnumAchievement eAchievement)
    {
        return "Description" ;
    }
    private static string GetAchievementSpriteName(EnumAchievement eAchievement)
    {
        return "BadgePrankstersParadise";
    }

}
}//- namespace
