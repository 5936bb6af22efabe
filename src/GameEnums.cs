// The game's global enums and constant holders.

/// <summary>
/// Music and effects SoundManager.PlaySound can play.
/// </summary>
public enum GameSounds
{
    title, ingame1, ingame2, camera
}

/// <summary>
/// The names are the scene names loaded with ToString().
/// </summary>
public enum GameScenes
{
    Preloader, Intro
}

/// <summary>
/// How the player left a running event; None is the default.
/// </summary>
public enum EventLeavingState
{
    None, GoBack, Abandon
}

/// <summary>
/// Analytics event, parameter and value names, sent as ToString().
/// </summary>
public enum GAEvents
{
    ftue_profile, profile_image_tap, profile_more, style_diary, profile_tap_closet, profile_tap_mylooks_sd,
    profile_tap_mylooks_se, view_looks_sd, view_looks_se, share_sd, share_se, facebook, instagram, gameplay,
    gplay_count, start_level, chapter_name, level, opening_coin_balance, event_name, profile, select_sop
}

/// <summary>
/// Values of RALVENIXGameConstants.currentLanguage, the index Settings.changelanguage stores.
/// </summary>
public enum Language
{
    ENGLISH = 0, FRENCH = 1, ITALIAN = 2, SPANISH = 3, PORTUGUESE = 4, GERMAN = 5, INDONESIA = 6,
    RUSSIAN = 7, TURKISH = 8, JAPANESE = 9, CHINESE = 10
}

/// <summary>
/// The same language index as Language, for the first six languages.
/// </summary>
public enum GameLanguage
{
    English = 0, French = 1, Italian = 2, Spanish = 3, Portuguese = 4, German = 5
}

public class GameConstants
{
    /// <summary>
    /// Values of RALVENIXGameConstants.ftue_intro; ToEnd marks the intro as seen.
    /// </summary>
    public enum initFTUE
    {
        ToEnd = 1
    }

    /// <summary>
    /// The same language index as the global Language.
    /// </summary>
    public enum Language
    {
        English = 0, French = 1, Italy = 2, Spain = 3, Portugal = 4, Germany = 5, Indonesia = 6
    }
}

/// <summary>
/// Button numbers for GUIControls.GetButtonRect, which counts from 1.
/// </summary>
public static class BUTTON_POSITION
{
    public const int ONE = 1;
    public const int TWO = 2;
    public const int THREE = 3;
}
