/*
 * Stores one-time and unlock flags as persisted integers. Each "is" check treats 0, the value
 * returned for a key that is missing, as the first-time or locked state, and each "set" writes 1.
 * Some pairs use Prime31's P31Prefs and others use Unity's PlayerPrefs. Each flag has to be read
 * and written through the same store.
 */
using UnityEngine;
using Prime31;

public class UserPrefs
{
    static string firstRun = "FirstRun";
    static string firstStyleDiary = "FirstStyleDiary";
    static string firstStyleEvent = "FirstStyleEvent";
    static string levelTrack = "MyLevelStart-";

    public static bool isFirstRun()
    {
        return (P31Prefs.getInt(firstRun) == 0 ? true : false);
    }
    public static bool isIAPFirstRun()
    {
        // Uses its own key, "FirstRun-IAP", so it is tracked separately from the plain first-run
        // flag.
        return (P31Prefs.getInt(firstRun + "-IAP") == 0 ? true : false);
    }
    public static void setIAPFirstRun()
    {
        P31Prefs.setInt(firstRun + "-IAP", 1);
    }

    public static void setFirstRunFalse()
    {
        P31Prefs.setInt(firstRun, 1);
    }

    public static bool isFirstStyleEvent()
    {
        return (P31Prefs.getInt(firstStyleEvent) == 0 ? true : false);
    }

    public static void setFirstStyleEventFalse()
    {
        P31Prefs.setInt(firstStyleEvent, 1);
    }

    public static bool isFirstStyleDiary()
    {
        return (PlayerPrefs.GetInt(firstStyleDiary, 0) == 0 ? true : false);
    }

    public static void setFirstStyleDiaryFalse()
    {
        PlayerPrefs.SetInt(firstStyleDiary, 1);
    }

    public static bool isFirstDatabase()
    {
        return (PlayerPrefs.GetInt("isFirstDatabase", 0) == 0 ? true : false);
    }

    public static void setFirstDatabaseFalse()
    {
        PlayerPrefs.SetInt("isFirstDatabase", 1);
    }

    /// <summary>
    /// One key per score, for example score 500 uses "locked-score-500"; a key that is missing
    /// counts as locked.
    /// </summary>
    public static bool isLocked(int score)
    {
        return (PlayerPrefs.GetInt("locked-score-" + score, 0) == 0 ? true : false);
    }

    public static void setUnlocked(int score)
    {
        PlayerPrefs.SetInt("locked-score-" + score, 1);
    }
    public static void clearAll()
    {
        // Clears Unity's PlayerPrefs store as a whole.
        PlayerPrefs.DeleteAll();
    }

    public static bool isLevelStarted(int level)
    {
        // The sense is the reverse of the first-run checks: this returns true only after
        // setLevelWasStarted has written 1 for that level.
        return PlayerPrefs.GetInt(levelTrack + level, 0) == 0 ? false : true;
    }
    public static void setLevelWasStarted(int level)
    {
        PlayerPrefs.SetInt(levelTrack + level, 1);
    }

    public static bool isItemUnlockedByCoin(string itemID)
    {
        // Reads a bool stored directly under the raw item id in P31Prefs.
        return P31Prefs.getBool(itemID);
    }
}
