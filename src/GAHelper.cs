/*
 * Wraps Firebase Analytics, with Unity Analytics alongside, so game code can set user properties
 * and log events whether or not Firebase has finished starting up. Each public call builds a
 * closure and runs it at once when RemoteConfigHelper.IsFirebaseInitialized is true, otherwise
 * subscribes it to RemoteConfigHelper.OnFirebaseInitedAction. The LogFireBaseEvent overloads that
 * take an action and a label share one static buffer. Parameters accumulate under a single event
 * name and go out as one event when a call passes sendTrigger or names a different event.
 * spendVirtualCurrency shows the expected order: several calls under one name, with the last one
 * flushing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using Firebase.Analytics;
using UnityEngine.Analytics;

public class GAHelper
{
    /// <summary>
    /// Pending batch shared by the buffered LogFireBaseEvent overloads. currentEvent is the name
    /// being built, and is empty when nothing is pending. listOfParams holds the Firebase
    /// parameters and dictionaryOfParams the same pairs for Unity Analytics. Being static, only one
    /// batch is pending at a time for the whole game.
    /// </summary>
    static string currentEvent = string.Empty;
    static List<Parameter> listOfParams = new List<Parameter>();
    static Dictionary<string, object> dictionaryOfParams = new Dictionary<string, object>();

    // Names of the "assets" event, its parameters and chapter values, as InGameScript writes them.
    public const string FIREBASE_ASSETS = "assets";
    public const string FIREBASE_BUYTHESEITEMS = "buy_these_items";
    public const string FIREBASE__PARAM_EVENT_NAME = "event_name";
    public const string FIREBASE__PARAM_SOURCE = "source";
    public const string FIREBASE__PARAM_BUY_NOW = "buy_now";
    public const string FIREBASE__PARAM_CHAPTER_NAME = "chapter_name";
    public const string FIREBASE__PARAM_LEVEL = "Level";
    public const string FIREBASE__PARAM_COIN_VALUE = "coin_value";
    public const string FIREBASE__PARAM_ASSET_ID = "asset_id";
    public const string FIREBASE__PARAM_COIN_SOURCE = "coin_source";
    public const string CHAPTER_STYLEEVENT = "style_events";
    public const string CHAPTER_STYLEDIARY = "style_diary";

    public static void StartSession()
    {
    }

    public static void LogRichEvent(string eventName, params string[] properties)
    {
    }

    /// <summary>
    /// Sets a Firebase user property now if Firebase is ready, else subscribes the same call to
    /// OnFirebaseInitedAction.
    /// </summary>
    public static void UserProperty(string name, string property)
    {
        Action userPropAction = () => {
            FirebaseAnalytics.SetUserProperty(name, property);
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            userPropAction();
        }
        else {
            RemoteConfigHelper.OnFirebaseInitedAction += userPropAction;
        }
    }

        /// <summary>
        /// Works like the string overload, but the int is turned into its decimal text because
        /// SetUserProperty takes a string, so 42 is stored as "42".
        /// </summary>
        public static void UserProperty(string name, int property)
    {
        Action userPropAction = () => {
            FirebaseAnalytics.SetUserProperty(name, property.ToString());
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            userPropAction();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += userPropAction;
        }
    }

    private static Action loginAction;

    /// <summary>
    /// Logs Firebase's predefined login event through a closure built on the first call and reused
    /// afterwards, deferring it like the other calls when Firebase is not ready; any SDK exception
    /// is swallowed.
    /// </summary>
    public static void LogEvent()
    {
        if (loginAction == null)
        {
            loginAction = () =>
            {
                try
                {
                    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
                }
                catch 
                {
                }
            };
        }

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            loginAction();
        }
        else {
            RemoteConfigHelper.OnFirebaseInitedAction += loginAction;
        }
    }

    /// <summary>
    /// Logs a parameterless event now or deferred. It bypasses the shared buffer, so a batch
    /// pending under currentEvent is neither sent nor cleared here.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory)
    {
        Action firebaseEvent= () => {
            try
            {
                FirebaseAnalytics.LogEvent(eventCategory);
            }
            catch 
            {
            }
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            firebaseEvent();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += firebaseEvent;
        }
    }

    /// <summary>
    /// Float-label overload of the buffered logger. A call for the pending name, or when none is
    /// pending, appends one parameter; with sendTrigger it also sends the batch and resets it. A
    /// call for another name first sends the pending batch, then starts a new one with this
    /// parameter. It fills only the Firebase list, so the Unity Analytics dictionary never receives
    /// float values.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory, string eventAction, float eventLabel, bool sendTrigger = false)
    {
        Action firebaseEvent = () =>
        {
            // Example: ("a","x",1) then ("a","y",2,true) send one event "a" with x=1 and y=2; a
            // following ("b","z",3) opens a new pending batch under "b".
            if (currentEvent == string.Empty || currentEvent == eventCategory)
            {
                currentEvent = eventCategory;
                listOfParams.Add(new Parameter(eventAction, eventLabel));

                if (sendTrigger)
                {
                    FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());

                    currentEvent = string.Empty;
                    listOfParams.Clear();
                }
            }
            else
            {
                // A different name arrived, so the old batch goes out without its own trigger.
                // This parameter opens the next batch, which waits for a trigger or another name
                // change.
                FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());

                currentEvent = eventCategory;
                listOfParams.Clear();
                listOfParams.Add(new Parameter(eventAction, eventLabel));
            }
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            firebaseEvent();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += firebaseEvent;
        }
    }

    /// <summary>
    /// Records a coin purchase by adjusting either the bought or the earned coin balance, then
    /// builds one spend_virtual_currency event from six buffered calls. Only "pant" and "beach", in
    /// any case, are renamed; other names keep their original case. A null itemName throws at
    /// ToLower, which sits outside the try block.
    /// </summary>
    public static void spendVirtualCurrency(int coinToUnlock, string itemName)
    {
        switch (itemName.ToLower())
        {
            case "pant":
                {
                    itemName = "bottom";
                }
                break;
            case "beach":
                {
                    itemName = "swim";
                }
                break;
            default:
                {

                }
                break;
        }
        try
        {
            // Coins count as bought when the bought balance covers at least 80% of the price. For
            // coinToUnlock 100 the cut-off is 80: BoughtCoin 120 takes this branch and drops to
            // 20, while 79 charges the whole 100 to EarnedCoin instead.
            if (RALVENIXGameConstants.BoughtCoin >= coinToUnlock * 0.8f)
            {
                LogFireBaseEvent("spend_virtual_currency", "coin_source", "bought", false);
                GAHelper.LogEvent("Spend Coins", itemName + " - " + "Bought", coinToUnlock.ToString(), 1);
                RALVENIXGameConstants.BoughtCoin -= coinToUnlock;
            }
            else
            {
                LogFireBaseEvent("spend_virtual_currency", "coin_source", "earned", false);
                GAHelper.LogEvent("Spend Coins", itemName + " - " + "Earned", coinToUnlock.ToString(), 1);
                RALVENIXGameConstants.EarnedCoin -= coinToUnlock;
            }

            // The logged level is one-based, so EventCount text "4" or contestId 4 both give level
            // 5. int.Parse throws on non-numeric EventCount; the catch below logs a message, no
            // trigger call is made, and what was already added stays pending for this event.
            if (GameDatas.instance.onlineContest)
            {
                LogFireBaseEvent("spend_virtual_currency", "chapter_name", "style_events", false);
                LogFireBaseEvent("spend_virtual_currency", "level", int.Parse(GameDatas.instance.EventCount) + 1, false);
            }
            else
            {
                LogFireBaseEvent("spend_virtual_currency", "chapter_name", "style_diary", false);
                LogFireBaseEvent("spend_virtual_currency", "level", GameDatas.instance.contestId + 1, false);
            }

            LogFireBaseEvent("spend_virtual_currency", "virtual_currency_name", "coin", false);
            LogFireBaseEvent("spend_virtual_currency", "value", coinToUnlock, false);
            // Only this call passes true, so the event reaches Firebase and Unity Analytics once,
            // carrying all six parameters.
            LogFireBaseEvent("spend_virtual_currency", "item_name", itemName, true);
        }
        catch
        {
            RALVENIXGameConstants.ShowLog("INSIDEJJHDHJGDGJHDGFJHD");
        }
    }

    /// <summary>
    /// String-label overload, with the same pending-batch rules as the float one. It also mirrors
    /// each pair into dictionaryOfParams and sends the batch to Unity Analytics with
    /// AnalyticsEvent.Custom as well as to Firebase.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory, string eventAction, string eventLabel, bool sendTrigger = false)
    {
        Action firebaseEvent= () =>
        {
            try
            {
                if (currentEvent == string.Empty || currentEvent == eventCategory)
                {
                    currentEvent = eventCategory;
                    listOfParams.Add(new Parameter(eventAction, eventLabel));

                    // Dictionary keys must be unique, so an action name repeated within a batch
                    // keeps its first value here while the Firebase list carries both entries.
                    if (!dictionaryOfParams.ContainsKey(eventAction))
                    {
                        dictionaryOfParams.Add(eventAction, eventLabel);
                    }


                    if (sendTrigger)
                    {
                        // The reset runs only after both sends succeed. If either throws, the
                        // exception is swallowed and the batch, including this parameter, stays
                        // pending.
                        try
                        {
                            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
                            AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);

                            currentEvent = string.Empty;
                            listOfParams.Clear();
                            dictionaryOfParams.Clear();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    // If a send throws here, the catch skips the reset, so the old batch stays
                    // pending and this call's parameter is dropped.
                    try
                    {
                        FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());


                        AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);

                        dictionaryOfParams.Clear();
                        dictionaryOfParams.Add(eventAction, eventLabel);
                        currentEvent = eventCategory;
                        listOfParams.Clear();
                        listOfParams.Add(new Parameter(eventAction, eventLabel));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            {
            }
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            firebaseEvent();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += firebaseEvent;
        }
    }

    /// <summary>
    /// Int-label overload with the same batching as the string one. Firebase gets the value widened
    /// to long and Unity Analytics gets the int itself. Send failures are written through
    /// RALVENIXGameConstants.ShowLog.
    /// </summary>
    public static void LogFireBaseEvent(string eventCategory, string eventAction, int eventLabel, bool sendTrigger = false)
    {
        Action firebaseEvent = () =>
        {
            try
            {
                if (currentEvent == string.Empty || currentEvent == eventCategory)
                {
                    currentEvent = eventCategory;
                    listOfParams.Add(new Parameter(eventAction, (long)eventLabel));

                    if (!dictionaryOfParams.ContainsKey(eventAction))
                    {
                        dictionaryOfParams.Add(eventAction, eventLabel);
                    }


                    if (sendTrigger)
                    {
                        try
                        {
                            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());

                            AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);


                            currentEvent = string.Empty;
                            listOfParams.Clear();
                            dictionaryOfParams.Clear();
                        }
                        catch (Exception exep)
                        {
                            RALVENIXGameConstants.ShowLog("EVENT ERROR:" + exep);
                        }
                    }
                }
                else
                {
                    try
                    {
                        FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());

                        AnalyticsEvent.Custom(currentEvent, dictionaryOfParams);

                        dictionaryOfParams.Clear();
                        dictionaryOfParams.Add(eventAction, eventLabel);
                        currentEvent = eventCategory;
                        listOfParams.Clear();
                        listOfParams.Add(new Parameter(eventAction, (long)eventLabel));
                    }
                    catch (Exception exep)
                    {
                        RALVENIXGameConstants.ShowLog("EVENT ERROR333333:" + exep);
                    }
                }
            }
            catch
            {
            }
        };

        if (RemoteConfigHelper.IsFirebaseInitialized)
        {
            firebaseEvent();
        }
        else
        {
            RemoteConfigHelper.OnFirebaseInitedAction += firebaseEvent;
        }
    }

    /// <summary>
    /// Sends one event with caller-built parameters straight to Firebase and Unity Analytics,
    /// skipping both the shared buffer and the Firebase-ready check; any exception is swallowed.
    /// Its currentEvent parameter hides the static field, so the pending batch is left untouched.
    /// </summary>
    public static void LogFireBaseDirectly(string currentEvent, List<Parameter> dictionaryOfFirebaseParam, Dictionary<string, object> dictionaryOfAnalyticsParam)
    {
        try
        {
            FirebaseAnalytics.LogEvent(currentEvent, dictionaryOfFirebaseParam.ToArray());
            AnalyticsEvent.Custom(currentEvent, dictionaryOfAnalyticsParam);
        }
        catch
        {
        }
    }

    public static void LogEvent(string eventCategory, string eventAction = "")
    {
    }

    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long eventValue = 0)
    {
    }

    public static void LogScreen(string screenTitle)
    {
    }
}
