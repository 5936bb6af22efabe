// Stand-in for the push notification service: registers this device for an app and hands back its registration
// id, derived from the device and the app, so the same device and app always get the same id.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class PushService
{
    public static string Register(string appId)
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + SystemInfo.deviceModel + "/" + appId));
        string id = appId + ":" + Convert.ToHexString(hash, 0, 16).ToLowerInvariant();
        Debug.Log("PushService: registered this device for " + appId + " as " + id);
        return id;
    }
}
