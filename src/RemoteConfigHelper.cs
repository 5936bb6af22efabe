// Firebase start-up and Remote Config: once Firebase is ready, the Remote Config values are fetched and applied.
using System;
using System.Collections;
using System.Threading.Tasks;
using Firebase.RemoteConfig;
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
        StartCoroutine(FetchRemoteConfig());
    }

    /// <summary>
    /// Applies the fetched level bonus, upsell sequence, end-screen also-play data and the end screens'
    /// also-play/offer sequence (when given); after a failed fetch they stay as the code starts them.
    /// </summary>
    IEnumerator FetchRemoteConfig()
    {
        Task<bool> fetch = FirebaseRemoteConfig.DefaultInstance.FetchAndActivateAsync();
        yield return new WaitUntil(() => fetch.IsCompleted);
        if (fetch.IsFaulted)
        {
            yield break;
        }
        RALVENIXGameConstants.LevelBonusCoin = (int)FirebaseRemoteConfig.DefaultInstance.GetValue("LevelBonusCoin").LongValue;
        PromotionsManager.UpsellIAPData = FirebaseRemoteConfig.DefaultInstance.GetValue("UpsellIAPData").StringValue;
        RALVENIXGameConstants.endScreenAlsoPlay = FirebaseRemoteConfig.DefaultInstance.GetValue("endScreenAlsoPlay").StringValue;
        string alsoPlaySeqList = FirebaseRemoteConfig.DefaultInstance.GetValue("AlsoPlaySeqList").StringValue;
        if (alsoPlaySeqList != string.Empty)
        {
            RALVENIXGameConstants.AlsoPlaySeqList = alsoPlaySeqList;
            RALVENIXGameConstants.AlsoPlaySeq = alsoPlaySeqList.Split(',');
        }
    }

    /// <summary>
    /// The starting coin balance set in Remote Config; 0 (also before a fetch) means no override.
    /// </summary>
    public int FetchDefaultCoinValue()
    {
        return (int)FirebaseRemoteConfig.DefaultInstance.GetValue("DefaultCoinValue").LongValue;
    }
}
