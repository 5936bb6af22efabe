/*
 * Facebook wrapper kept as a single persistent instance whose operations complete locally. Init
 * reports success at once and never calls the failure action. Login reads the token and user id
 * from AccessToken.CurrentAccessToken and then invokes the success action. The status properties
 * return constants. Callers' actions are stored in fields and later invoked by the private
 * callback methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;

public class FBWrapper : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static FBWrapper instance;

    public static readonly string k_PERM_EMAIL = "email";
    public static readonly string k_PERM_PUBLIC_PROFILE = "public_profile";

    public string CurrentAccessToken { get; private set; }
    public string UserId { get; private set; }

    /// <summary>
    /// Returns the field itself, so callers see and can change the live list.
    /// </summary>
    public List<string> GrantedPermissions
    {
        get
        {
            return grantedAppPermissions;
        }
    }

    private List<string> requestedAppPermissions = new List<string>();
    private List<string> grantedAppPermissions = new List<string>();

    /// <summary>
    /// Always reads false, and assigned values are discarded.
    /// </summary>
    public static bool HasFBLoggedInFirstTime
    {
        get { return false; }
        set { }
    }

    public static bool IsFBLoggedIn
    {
        get { return true; }
    }

    /// <summary>
    /// Always true, but each read logs an error.
    /// </summary>
    public static bool IsFBInited
    {
        get {
            Debug.LogError("yyxx: FB  :: IsFBInited");
            return true;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Keeps the wrapper alive across scene loads so the stored callbacks and token
            // survive.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        Debug.LogError("yyxx: Graph API Version ");
    }
    public void Start()
    {
        Debug.LogError("yyxx:  FB Start :: CallFBInit");
        // Passes its own logging handlers, so the success message is logged during Start.
        Init(OnInitSuccess, OnInitFailed);
    }

    /// <summary>
    /// InitCallback runs synchronously, so the success action fires before Init returns; the
    /// failure action is stored but not invoked here.
    /// </summary>
    public void Init(System.Action initSucessAction, System.Action initFailureAction)
    {
        Debug.LogError("yyxx: FB :: Init 11");
        this.onInitSuccessAction = initSucessAction;
        this.onInitFailureAction = initFailureAction;

        InitCallback();
        Debug.LogError("FB :: Init 11 33");
    }


    System.Action onInitSuccessAction, onInitFailureAction;

    public void LoginWithBasicPermissions(System.Action loginSuccessAction, System.Action loginFailureAction)
    {
        Debug.LogError("yyxx: FB :: LoginWithBasicPermissions 11");
        this.onLoginSuccessAction = loginSuccessAction;
        this.onLoginFailureAction = loginFailureAction;

        // The token and id come from the SDK's current token, not from a new login; the failure
        // action is stored but not called here.
        this.CurrentAccessToken = AccessToken.CurrentAccessToken.TokenString;
        this.UserId = AccessToken.CurrentAccessToken.UserId;
        if (onLoginSuccessAction != null)
        {
            onLoginSuccessAction();
            return;
        }

    }


    System.Action onLoginSuccessAction, onLoginFailureAction;
    public void Logout()
    {
        Debug.LogError("yyxx: Facebook Wrapper Logout called");


    }

    System.Action<IGraphResult> onDetailedLoadedAction;
    public void LoadBasicDetails(System.Action<IGraphResult> detailedLoadedAction)
    {

        onDetailedLoadedAction = detailedLoadedAction;
    }

    System.Action onPhotoLoadedAction;
    public void LoadPhoto(System.Action photoLoadedAction)
    {

        onPhotoLoadedAction = photoLoadedAction;
    }

    private void InitCallback()
    {
        
        Debug.LogError("yyxx: Facebook InitCallback");


        if (onInitSuccessAction != null)
        {
            onInitSuccessAction();
            return;
        }
    }
    private void OnHideUnity(bool isUnityShown)
    {

    }


    /// <summary>
    /// Ignores the result and sets fixed token and id values before invoking the login success
    /// action.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        Debug.LogError("yyxx: Facebook AuthCallback");

        CurrentAccessToken = "323";
        UserId = "1";
        if (onLoginSuccessAction != null)
        {
            onLoginSuccessAction();
            return;
        }
    }
    private void OnInitSuccess()
    {
        Debug.LogError("yyxx: Facebook OnInitSuccess");

    }
    private void OnInitFailed()
    {
        Debug.LogError(string.Format("yyxx: FBWrapper --> OnInitFailed"));
    }


    private void LoadBasicDetailsCallback(IGraphResult result)
    {

        if (onDetailedLoadedAction != null)
        {
            onDetailedLoadedAction(result);
        }
    }
    /// <summary>
    /// The stored action takes no arguments, so the graph result is only logged, after the action
    /// runs.
    /// </summary>
    private void LoadPhotoCallback(IGraphResult result)
    {

        if (onPhotoLoadedAction != null)
        {
            onPhotoLoadedAction();
        }
        Debug.LogError("FB Wrapper --> LoadPhotoCallback " + result.RawResult);
    }


    public void InitiatedCheckout(string sku, string currencyCode, decimal price)
    {
        Debug.LogError("yyxx: Facebook InitiatedCheckout sku:" + sku);

    }
    public void PurchaseCancelled(string sku, string currencyCode, decimal price)
    {
        Debug.LogError("yyxx: Facebook PurchaseCancelled sku:" + sku);

    }

    public void AchievedLevel(string chapterName, int level)
    {

    }
}
