/*
 * Keeps one persistent WebRequestHandler: the first instance survives scene loads and later copies
 * destroy themselves. PutRawData starts a coroutine that PUTs a byte array to a URL with a
 * 20-second timeout and logs success or the request error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;

/// <summary>Uploads raw data to a server.</summary>
public class WebRequestHandler : MonoBehaviour
{
    /// <summary>Object reference.</summary>
    public static WebRequestHandler instance;
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(this);
    }

    public void PutRawData(string url, byte[] data)
    {
        try
        {
            // The coroutine runs on this component, so the call needs an active instance.
            StartCoroutine(UploadRawData(url, data));
        }
        catch { }
    }

    protected IEnumerator UploadRawData(string url, byte[] data)
    {
        UnityWebRequest www = UnityWebRequest.Put(url, data);
        www.timeout = 20; //Abort request after 20 seconds.
        yield return www.Send();
        // A non-null error covers network failures and the timeout; the outcome is only logged,
        // never returned.
        if (www.error != null)
        {
            Debug.Log("Couldn't upload byte data to server. ERROR: " + www.error);
        }
        else
        {
            Debug.Log("Byte data upload successful!");
        }
    }

}
