// Stand-in for the publisher's ad/log bridge (PRISATORGameJUCall, SYXGameJUCall): interval ads log, a rewarded video completes at once.
using System;
using UnityEngine;

public class PRISATORGameJUCall
{
    static PRISATORGameJUCall instance;

    Action rewardVideoAdSuccess;

    public static PRISATORGameJUCall GetInstance() { return instance ?? (instance = new PRISATORGameJUCall()); }

    public void logi(string message) { Debug.Log(message); }

    public void showadsInterval(string placement, string tag) { Debug.Log("JUCall: interval ad " + placement + " (" + tag + ")"); }

    public void setRewardVideoAdSuccessEvent(Action callback) { rewardVideoAdSuccess = callback; }

    // The rewarded video plays to the end at once and the stored success callback runs.
    public void showads(string placement, string tag)
    {
        Debug.Log("JUCall: rewarded video " + placement + " (" + tag + ")");
        rewardVideoAdSuccess?.Invoke();
    }

    // Hides the active object at the path, if there is one.
    public void FindObjHide(object root, string path)
    {
        GameObject go = GameObject.Find(path);
        if (go != null) go.SetActive(false);
    }
}

public class SYXGameJUCall
{
    static SYXGameJUCall instance;

    public static SYXGameJUCall GetInstance() { return instance ?? (instance = new SYXGameJUCall()); }

    public void logi(string message) { Debug.Log(message); }
}
