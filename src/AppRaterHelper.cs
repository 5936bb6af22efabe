/*
 * Handles the rate-app popup's buttons: dismissing it or choosing "remind later" both go through
 * the shared back-button handler, while rating first checks for a network.
 */
using UnityEngine;

public class AppRaterHelper : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {

    }
    public void removeAppRator()
    {

        BackButtonScript.instance.backButtonPressed();
    }
    public void onRateClick()
    {
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
        }
    }
    public void onRemindLaterClick()
    {
        BackButtonScript.instance.backButtonPressed();
    }
}
