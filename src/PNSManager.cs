// Push notification registration: enabling push registers this device with the push service and keeps its registration id.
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
    /// Turns push notifications on and keeps the registration id in RALVENIXGameConstants.PNSRegistrationID;
    /// the next sign-in sends it with the player's registration.
    /// </summary>
    public void EnablePNSScript()
    {
        PNSActivated = 1;
        RALVENIXGameConstants.PNSRegistrationID = PushService.Register(RALVENIXGameConstants._gameId);
        Debug.Log("PNSManager: push notifications enabled");
    }
}
