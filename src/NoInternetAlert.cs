/*
 * Calling onOkCLick passes "NoInternet" to GameMethods.unloadAdditive to dismiss this alert.
 */
using UnityEngine;

public class NoInternetAlert : MonoBehaviour
{
    public void onOkCLick()
    {
        GameMethods.unloadAdditive("NoInternet");
    }
}
