// Push notification registration; the push service is stood in, so enabling it only records the choice and logs.
using UnityEngine;

public class PNSManager : MonoBehaviour
{
    public static PNSManager instance;

    /// <summary>
    /// 0 until push notifications have been enabled, then 1. Kept in PlayerPrefs.
    /// </summary>
    public static int PNSActivated
    {
        get { return PlayerPrefs.GetInt("PNSActivated", 0); }
        set { PlayerPrefs.SetInt("PNSActivated", value); }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Turns push notifications on. No registration id comes back from the stood-in service, so
    /// RALVENIXGameConstants.PNSRegistrationID stays empty.
    /// </summary>
    public void EnablePNSScript()
    {
        PNSActivated = 1;
        Debug.Log("PNSManager: push notifications enabled");
    }
}
