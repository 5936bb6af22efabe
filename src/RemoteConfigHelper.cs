// Firebase start-up and Remote Config; the Firebase SDK is stood in, so it is ready at once and Remote Config has no values.
using System;
using UnityEngine;

/// <summary>
/// Starts Firebase once, from the Preloader scene. Analytics calls made before that are queued on
/// OnFirebaseInitedAction and run once when Firebase is ready.
/// </summary>
public class RemoteConfigHelper : MonoBehaviour
{
    public static RemoteConfigHelper instance;
    public static bool IsFirebaseInitialized;
    public static Action OnFirebaseInitedAction;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            InitializeFirebase();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void InitializeFirebase()
    {
        IsFirebaseInitialized = true;
        Debug.Log("RemoteConfigHelper: Firebase initialized");
        // Cleared before running, so each queued action runs once.
        Action queued = OnFirebaseInitedAction;
        OnFirebaseInitedAction = null;
        if (queued != null)
        {
            queued();
        }
    }

    /// <summary>
    /// The starting coin balance set in Remote Config; 0 means no override. Remote Config has no
    /// fetched values here, so this is always 0.
    /// </summary>
    public int FetchDefaultCoinValue()
    {
        return 0;
    }
}
