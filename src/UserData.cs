/*
 * Holds the player's progress as static flags and counters and moves them to and from SaveManager.
 * Save writes each flag only when it is true, so only Clear ever writes zeros for flags. Load
 * first resets every saved field to its default, then sets a flag only when its stored value is
 * exactly 1. Keys must match across all three methods, including the "killCOunt" spelling.
 */
using UnityEngine;

public class UserData : MonoBehaviour {

    public static bool audioOnGamepad = false;

    public static bool canWiFi = false;
    public static bool canCloak = false;
    public static bool canShoot = false;
    public static bool hasSemiAuto = false;
    public static bool canLie = false;

    /// <summary>
    /// Neither meaningful-point counter is saved, loaded or cleared in this class.
    /// </summary>
    public static int meaningfulPointsFound = 0;

    public static int meaningfulPointsThisRound = 0;

    /// <summary>
    /// Only the per-round counter grows; meaningfulPointsFound is not touched.
    /// </summary>
    public static void AddMeaningfulPoint()
    {
        UserData.meaningfulPointsThisRound++;
    }

    public static int killCount = 0;

    /// <summary>
    /// dataPoints and dataPointsFound are reset by Load and Clear but never written to the save.
    /// </summary>
    public static int dataPoints = 0;
    public static int dataPointsFound = 0;
    public static bool hasSeenStatusTutorial = false;
    public static bool hasSeenStatusIntro = false;
    public static bool hasSeenLogTutorial = false;
    public static bool hasSeenItemTutorial = false;
    public static bool hasSeenKillTubeTutorial = false;
    public static bool hasSeenCrucifictions = false;
    public static bool hasSeenCivicPowerup = false;
    public static bool rule3Broken = false;
    public static bool hasHadCivicConversation = false;
    public static bool hasThoughtForHerself = false;
    public static bool hasThoughtCars = false;
    public static bool hasThoughtTruck = false;

    /// <summary>
    /// selfAwareness, antiAliasing and audioOnGamepad take no part in Save, Load or Clear.
    /// </summary>
    public static int selfAwareness = 1;

    public static int level2MeritPoints = 0;

    /// <summary>
    /// brightness is saved and loaded, but Clear leaves both the stored and in-memory value as they
    /// are.
    /// </summary>
    public static float brightness = 1f;

    public static bool antiAliasing = true;

    /// <summary>
    /// Saves on every point, so the count persists at once. Achievements fire only on reaching
    /// exactly 4 or 8: going from 3 to 4 grants the first, while 5 through 7 grant nothing.
    /// </summary>
    public static void AddMeritPoint()
    {
        level2MeritPoints++;
        Save();

        if (level2MeritPoints == 4)
        {
            Achievements.GrantAchivement("Domesticated");
        }
        else if (level2MeritPoints == 8)
        {
            Achievements.GrantAchivement("Validated");
        }
    }

    /// <summary>
    /// False flags are skipped rather than written as 0, so Save can record progress but never
    /// remove it.
    /// </summary>
    public static void Save()
    {
        if (canWiFi)
        {
            SaveManager.SetInt("canWiFi", 1);
        }

        if (canCloak)
        {
            SaveManager.SetInt("canCloak", 1);
        }

        if (canShoot)
        {
            SaveManager.SetInt("canShoot", 1);
        }

        if (hasSemiAuto)
        {
            SaveManager.SetInt("hasSemiAuto", 1);
        }

        if (hasSeenStatusTutorial)
        {
            SaveManager.SetInt("hasSeenStatusTutorial", 1);
        }

        if (hasSeenStatusIntro)
        {
            SaveManager.SetInt("hasSeenStatusIntro", 1);
        }

        if (hasSeenLogTutorial)
        {
            SaveManager.SetInt("hasSeenLogTutorial", 1);
        }

        if (hasSeenItemTutorial)
        {
            SaveManager.SetInt("hasSeenItemTutorial", 1);
        }

        if (hasSeenKillTubeTutorial)
        {
            SaveManager.SetInt("hasSeenKillTubeTutorial", 1);
        }

        if (hasSeenCrucifictions)
        {
            SaveManager.SetInt("hasSeenCrucifictions", 1);
        }

        if (hasSeenCivicPowerup)
        {
            SaveManager.SetInt("hasSeenCivicPowerup", 1);
        }

        if (rule3Broken)
        {
            SaveManager.SetInt("rule3Broken", 1);
        }

        if (hasHadCivicConversation)
        {
            SaveManager.SetInt("hasHadCivicConversation", 1);
        }

        if (hasThoughtForHerself)
        {
            SaveManager.SetInt("hasThoughtForHerself", 1);
        }

        if (hasThoughtCars)
        {
            SaveManager.SetInt("hasThoughtCars", 1);
        }

        if (hasThoughtTruck)
        {
            SaveManager.SetInt("hasThoughtTruck", 1);
        }

        // The version string is written on each save; Load does not read it.
        SaveManager.SetString("Version", Settings.version);

        SaveManager.SetFloat("brightness", UserData.brightness);
        SaveManager.SetInt("level2MeritPoints", UserData.level2MeritPoints);
        // Kill count and merit points are written unconditionally, so these two can go down as
        // well as up.
        SaveManager.SetInt("killCOunt", UserData.killCount);

    }

    /// <summary>
    /// Memory is reset to defaults before reading, so nothing from an earlier session lingers in
    /// fields whose stored flag is not 1.
    /// </summary>
    public static void Load()
    {
        // These match the fields' initial values, so a fresh start and a load of an empty save
        // begin alike.
        canWiFi = false;
        canCloak = false;
        canShoot = false;
        hasSemiAuto = false;
        dataPointsFound = 0;
        level2MeritPoints = 0;
        hasSeenStatusTutorial = false;
        hasSeenStatusIntro = false;
        hasSeenItemTutorial = false;
        hasSeenLogTutorial = false;
        hasSeenCrucifictions = false;
        hasSeenKillTubeTutorial = false;
        hasSeenCivicPowerup = false;
        hasHadCivicConversation = false;
        hasThoughtForHerself = false;
        rule3Broken = false;

        dataPoints = 0;
        killCount = 0;
        brightness = 1f;
        hasThoughtCars = false;
        hasThoughtTruck = false;

        int cw = SaveManager.GetInt("canWiFi", 0);
        int cc = SaveManager.GetInt("canCloak", 0);
        int cs = SaveManager.GetInt("canShoot", 0);
        int has = SaveManager.GetInt("hasSemiAuto", 0);
        int hst = SaveManager.GetInt("hasSeenStatusTutorial", 0);
        int hsi = SaveManager.GetInt("hasSeenStatusIntro", 0);
        int hsl = SaveManager.GetInt("hasSeenLogTutorial", 0);
        int hsit = SaveManager.GetInt("hasSeenItemTutorial", 0);
        int hsc = SaveManager.GetInt("hasSeenCrucifictions", 0);
        int hks = SaveManager.GetInt("hasSeenKillTubeTutorial", 0);
        int hsp = SaveManager.GetInt("hasSeenCivicPowerup", 0);
        int r3 = SaveManager.GetInt("rule3Broken", 0);
        int hch = SaveManager.GetInt("hasHadCivicConversation", 0);
        int hfh = SaveManager.GetInt("hasThoughtForHerself", 0);
        int toth = SaveManager.GetInt("hasThoughtTruck", 0);
        int tthc = SaveManager.GetInt("hasThoughtCars", 0);
        // GetFloat is given 1 as its fallback, the same default set above.
        UserData.brightness = SaveManager.GetFloat("brightness", 1f);

        // Any stored value other than 1, such as 0 or 2, leaves the flag false.
        if (cw == 1)
        {
            UserData.canWiFi = true;
        }

        if (cc == 1)
        {
            UserData.canCloak = true;
        }

        // Restoring the shoot ability also re-enables the HUD, so InGameHUD.instance must already
        // exist when Load runs with this flag saved.
        if (cs == 1)
        {
            UserData.canShoot = true;
            InGameHUD.instance.init = false;
            InGameHUD.instance.enabled = true;
            InGameHUD.instance.barChargeModifier = 1f;
        }

        if (has == 1)
        {
            UserData.hasSemiAuto = true;
        }

        if (hst == 1)
        {
            UserData.hasSeenStatusTutorial = true;
        }

        if (hsi == 1)
        {
            UserData.hasSeenStatusIntro = true;
        }

        if (hsl == 1)
        {
            UserData.hasSeenLogTutorial = true;
        }

        if (hsit == 1)
        {
            UserData.hasSeenItemTutorial = true;
        }

        if (hsc == 1)
        {
            UserData.hasSeenCrucifictions = true;
        }

        if (hks == 1)
        {
            UserData.hasSeenKillTubeTutorial = true;
        }

        if (hsp == 1)
        {
            UserData.hasSeenCivicPowerup = true;
        }

        if (r3 == 1)
        {
            UserData.rule3Broken = true;
        }

        if (hfh == 1)
        {
            UserData.hasThoughtForHerself = true;
        }

        if (hch == 1)
        {
            UserData.hasHadCivicConversation = true;
        }

        if (tthc == 1)
        {
            UserData.hasThoughtCars = true;
        }

        if (toth == 1)
        {
            UserData.hasThoughtTruck = true;
        }

        // Must use the same "killCOunt" key that Save and Clear write.
        killCount = SaveManager.GetInt("killCOunt", 0);

        level2MeritPoints = SaveManager.GetInt("level2MeritPoints", 0);

    }

    /// <summary>
    /// Writes 0 to every saved flag and counter key, then resets the in-memory values to match.
    /// Brightness and the version string stay as stored.
    /// </summary>
    public static void Clear()
    {
        SaveManager.SetInt("canWiFi", 0);
        SaveManager.SetInt("canCloak", 0);
        SaveManager.SetInt("canShoot", 0);
        SaveManager.SetInt("hasSemiAuto", 0);
        SaveManager.SetInt("hasSeenStatusTutorial", 0);
        SaveManager.SetInt("hasSeenStatusIntro", 0);
        SaveManager.SetInt("hasSeenLogTutorial", 0);
        SaveManager.SetInt("hasSeenItemTutorial", 0);
        SaveManager.SetInt("hasSeenKillTubeTutorial", 0);
        SaveManager.SetInt("hasSeenCivicPowerup", 0);
        SaveManager.SetInt("hasSeenCrucifictions", 0);
        SaveManager.SetInt("level2MeritPoints", 0);
        SaveManager.SetInt("killCOunt", 0);
        SaveManager.SetInt("rule3Broken", 0);
        SaveManager.SetInt("hasHadCivicConversation", 0);
        SaveManager.SetInt("hasThoughtForHerself", 0);
        SaveManager.SetInt("hasThoughtCars", 0);
        SaveManager.SetInt("hasThoughtTruck", 0);
        UserData.canWiFi = false;
        UserData.canCloak = false;
        UserData.canShoot = false;
        UserData.hasSemiAuto = false;
        UserData.dataPointsFound = 0;
        UserData.level2MeritPoints = 0;
        UserData.hasSeenStatusTutorial = false;
        UserData.hasSeenStatusIntro = false;
        UserData.hasSeenItemTutorial = false;
        UserData.hasSeenLogTutorial = false;
        UserData.hasSeenCrucifictions = false;
        UserData.hasSeenKillTubeTutorial = false;
        UserData.hasSeenCivicPowerup = false;
        UserData.rule3Broken = false;
        UserData.hasHadCivicConversation = false;
        UserData.hasThoughtForHerself = false;
        UserData.dataPoints = 0;
        UserData.killCount = 0;
        UserData.hasThoughtCars = false;
        UserData.hasThoughtTruck = false;

    }
}
