/*
 * Holds shared string constants: button and status text, unit stat labels, and keys naming each
 * tutorial. GetDescriptionForID turns item IDs such as "shield_upg" into display names. Because
 * these are const, their values are compiled into each caller, so callers in other assemblies need
 * rebuilding after a value changes.
 */
using System.Collections.Generic;

public class VELTEREL_Strings
{
    private static Dictionary<string, int> abm;
    public const string START = "START";
    public const string RESTART = "RESTART";
    public const string RESUME = "RESUME";
    public const string PAUSE = "PAUSE";
    /// <summary>
    /// Differs from PAUSE in case, so the two are separate strings.
    /// </summary>
    public const string Paused = "Paused";
    public const string STOP = "STOP";
    public const string Capture_Planet = "Capture Planet";
    public const string Captured = "Captured!";
    public const string Planet_Captured = "Planet Captured";
    public const string Planet_Unlocked = "Planet Unlocked";
    public const string Try_Again = "Try Again";
    public const string Match = "Match";
    public const string Not_Enough_Coins = "Not enough Coins!";
    public const string Health = "Health";
    public const string Damage = "Damage";
    public const string RateOfFire = "Rate Of Fire";
    public const string Range = "Range";
    public const string LifeTime = "Life Time";

    //tutorial strings
    public const string BasicTutorial = "BasicTutorial";
    public const string WeaponTutorial = "WeaponTutorial";
    public const string ModuleTutorial = "ModuleTutorial";
    public const string WeaponSlotTutorial = "WeaponSlotTutorial";
    public const string ModuleSlotTutorial = "ModuleSlotTutorial";
    public const string MeteorStrikeTutorial = "MeteorStrikeTutorial";
    public const string PlanetScanTutorial = "PlanetScanTutorial";
    public const string PlanetSelectTutorial = "PlanetSelectTutorial";
    public const string PlanetUnlockTutorial = "PlanetUnlockTutorial";
    public const string StartDefendingTutorial = "StartDefendingTutorial";
    public const string WeaponUpgradeTutorial = "WeaponUpgradeTutorial";
    /// <summary>
    /// The value differs from the constant's name; any lookup by this key matches
    /// "WeaponChooseCompleteClickDefend".
    /// </summary>
    public const string WeaponSelectComplete = "WeaponChooseCompleteClickDefend";
    /// <summary>
    /// As with WeaponSelectComplete, the stored value is "CapturePlanetClickStart", not the
    /// constant's name.
    /// </summary>
    public const string CapturePlanetStart = "CapturePlanetClickStart";
    public const string CapturePlanetGameTutorial = "CapturePlanetGameTutorial";
    public const string ModuleSwipeCollectTutorial = "ModuleSwipeCollectTutorial";
    public const string QuestsTutorial = "QuestsTutorial";
    public const string FirstPlanetScannerTutorial = "FirstPlanetScannerTutorial";
    public const string FirstPlanetCompleteTutorial = "FirstPlanetCompleteTutorial";
    public const string FirstGameInfo = "FirstGameInfo";

    //Power-Up reference strings
    public static string GetDescriptionForID(string id)
    {
        // Matching is exact and case-sensitive; any unknown ID, such as "Coins_Gold", falls to the
        // default case.
        switch (id)
        {
            case "XP":
                return "Experience Points";
            case "coins_gold":
                return "Coins";
            case "scanner_small":
                return "Planet Scanner Small";
            case "scanner_medium":
                return "Planet Scanner Medium";
            case "scanner_large":
                return "Planet Scanner Large";
            case "double_damage_upg":
                return "Double Damage Power-Up";
            case "double_rate_upg":
                return "Double Rate Of Fire Power-Up";
            case "shield_upg":
                return "Weapon Shields Power-Up";
            case "meteor_strike":
                return "Meteor Strike Super Power";
            default:
                // Unknown IDs give an empty string rather than null, so callers can show the
                // result directly.
                return string.Empty;
        }
    }
}
