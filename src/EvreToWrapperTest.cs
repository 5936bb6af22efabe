/*
 * Draws a debug panel with IMGUI: five buttons are laid out through GUIControls by slot index.
 * Each press calls into the EvreToWrapper or FBWrapper singleton, and the callbacks passed along
 * write the outcome to the log.
 */
using Facebook.Unity;
using Prime31;
using UnityEngine;

/// <summary>
/// On-screen debug panel drawn with IMGUI. Like EvreToWrapper, it keeps a single persistent copy.
/// </summary>
public class EvreToWrapperTest : MonoBehaviour
{
    #region Static Variables

    /// <summary>
    /// Set by the first Awake; later copies destroy themselves.
    /// </summary>
    public static EvreToWrapperTest instance;

    #endregion

    #region MonoBehaviour Callbacks

    // Use this for initialization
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

    #endregion

    #region OnGUI Methods

    /// <summary>
    /// IMGUI can call OnGUI several times per frame, but GUI.Button returns true only for the click
    /// event, so each press runs its action once.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(GUIControls.GetButtonRect(1), "Check Offers"))
        {
            // EvreToWrapper.instance must already exist. This logs one line per registered product.
            EvreToWrapper.instance.CheckForSpecialOffersTest();
        }

        if (GUI.Button(GUIControls.GetButtonRect(2), "Init"))
        {
            // The success and failure handlers below only log.
            FBWrapper.instance.Init(OnInitSuccess, OnInitFailed);
        }

        if (GUI.Button(GUIControls.GetButtonRect(3), "FB Login"))
        {
            FBWrapper.instance.LoginWithBasicPermissions(LoginSuccess, LoginFailed);
        }

        if (GUI.Button(GUIControls.GetButtonRect(4), "Is FB Logged In"))
        {
            // Shows the current login flag as a toast instead of logging it.
            EtceteraAndroid.showToast(FBWrapper.IsFBLoggedIn.ToString(), true);
        }

        if (GUI.Button(GUIControls.GetButtonRect(5), "LoadBasicDetails"))
        {
            FBWrapper.instance.LoadBasicDetails(DetailsLoadedAction);
        }
    }

    #endregion

    #region Private Methods

    private void OnInitSuccess()
    {
        Debug.LogError(string.Format("FBWrapper --> OnInitSuccess"));
    }

    private void OnInitFailed()
    {
        Debug.LogError(string.Format("FBWrapper --> OnInitFailed"));
    }
    /// <summary>
    /// Reads the user id and the granted permissions from FBWrapper.instance after login and joins
    /// the permissions with commas.
    /// </summary>
    public void LoginSuccess()
    {
        Debug.LogError(string.Format("FBWrapper --> LoginSuccess: User ID : {0}, Permissions : {1}",
            FBWrapper.instance.UserId, string.Join(",", FBWrapper.instance.GrantedPermissions.ToArray())));
    }

    public void LoginFailed()
    {
        Debug.LogError(string.Format("FBWrapper --> LoginFailed"));
    }

    private void DetailsLoadedAction(IGraphResult result)
    {
        Debug.LogError(string.Format("FB Wrapper --> DetailsLoadedAction. Sucess : {0}, Raw Result : {1}", result.Error, result.RawResult));
    }

    #endregion
}
