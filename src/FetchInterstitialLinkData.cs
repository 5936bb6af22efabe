/*
 * Downloads a JSON document at startup and applies server-provided values to static game constants
 * and to saved daily rewards. The decoded result object gives an extras table with the latest
 * version, coin balance and remote-config cache time, and a prizes table with per-day reward
 * strings. A constant is replaced only when its value is present and parses; otherwise its current
 * value stays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FetchInterstitialLinkData : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(FetchIntersData());
    }

    IEnumerator FetchIntersData()
    {
        WWW w = new WWW(RALVENIXGameConstants.interstitialLink);
        yield return w;
        // On a network error nothing is changed.
        if (w.error == null)
        {
            Hashtable table = (Hashtable)MiniJSON.jsonDecode(w.text);
            Hashtable resultHash = table["result"] as Hashtable;
            if (resultHash != null)
            {
                // The catch is empty, so any exception, such as a missing extras table, silently
                // skips every later step, including the daily rewards.
                try
                {
                    Hashtable extraHash = resultHash["extras"] as Hashtable;


                    float latest = RALVENIXGameConstants.latest_version;
                    if (extraHash["latest_version"] != null)
                    {
                        // When TryParse fails, the local is overwritten but the constant is left
                        // untouched.
                        bool x = float.TryParse(extraHash["latest_version"].ToString().Trim(), out latest);
                        if (x)
                            RALVENIXGameConstants.latest_version = latest;
                    }

                    int coin = RALVENIXGameConstants.IngameCoin;
                    if (extraHash["coin_balance"] != null)
                    {
                        bool x = int.TryParse(extraHash["coin_balance"].ToString().Trim(), out coin);
                        if (x)
                            RALVENIXGameConstants.IngameCoin = coin;
                    }

                    // A positive remote-config default overrides the server coin_balance, so a
                    // server value of 100 and a remote value of 50 gives 50; zero or less keeps
                    // the server value.
                    coin = RemoteConfigHelper.instance.FetchDefaultCoinValue();
                    if (coin > 0)
                        RALVENIXGameConstants.IngameCoin = coin;

                    int cacheseconds = RALVENIXGameConstants.RemoteConfigCacheSeconds;
                    if (extraHash["remote_config_cache_seconds"] != null)
                    {
                        bool x = int.TryParse(extraHash["remote_config_cache_seconds"].ToString().Trim(), out cacheseconds);
                        if (x)
                            RALVENIXGameConstants.RemoteConfigCacheSeconds = cacheseconds;
                    }

                    int inter = RALVENIXGameConstants.IngameInterstitial;

                    Hashtable prizesDetail = resultHash["prizes"] as Hashtable;
                    if (prizesDetail != null)
                    {
                        Hashtable dailyRewardsHash = prizesDetail["dailyrewards"] as Hashtable;
                        // Keys run from day1 to dayN, where N is the dailyRewards length; 7
                        // entries read day1 to day7, and a missing key throws in ToString, so
                        // nothing is saved.
                        string[] dailyRewardsArray = new string[RALVENIXGameConstants.dailyRewards.Length];
                        for (int i = 0; i < RALVENIXGameConstants.dailyRewards.Length; i++)
                        {
                            string r = dailyRewardsHash["day" + (i + 1)].ToString();
                            if (r != null)
                                dailyRewardsArray[i] = r;
                        }

                        // The stored array is written only after every day has been read, and it
                        // replaces the previous one.
                        PlayerPrefsX.SetStringArray("DailyRewards", dailyRewardsArray);
                    }
                }
                catch
                {

                }
            }
        }
    }
}
