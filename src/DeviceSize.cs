using UnityEngine;

/// <summary>
/// Tells phones from tablets, which use their own ad units and layouts. As on Android, a screen
/// whose shorter side is under 600 density-independent pixels is a phone, e.g. 1080 px at 420 dpi
/// is 411 dp. Without a dpi, a screen longer than 16:10 counts as a phone.
/// </summary>
public static class DeviceSize
{
    const float TABLET_MIN_DP = 600f;
    const float TABLET_MAX_ASPECT = 1.6f;

    public static bool isPhone()
    {
        float shortSide = Mathf.Min(Screen.width, Screen.height);
        float longSide = Mathf.Max(Screen.width, Screen.height);
        if (Screen.dpi > 0)
        {
            return shortSide * 160f / Screen.dpi < TABLET_MIN_DP;
        }
        return longSide / shortSide > TABLET_MAX_ASPECT;
    }
}
