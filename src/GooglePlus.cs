/*
 * Keeps one persistent GameObject and offers static helpers over the Prime31 Play Game Services
 * plugin for sign-in, achievements and the achievements screen. SignIn and Achievement start a
 * plugin call, then subscribe static handlers to GPGManager result events. Each handler removes
 * both handlers of its pair, so one result detaches them. A successful sign-in stores the player's
 * id, name and avatar URL in RALVENIXGameConstants, then calls
 * OnlineAPIHelper.instance.registerUser.
 */
using System.Runtime.CompilerServices;

using UnityEngine;
using Prime31;

public class GooglePlus : MonoBehaviour
{
	#region Multiple Instance 

	public static GooglePlus insScript;

	/// <summary>
	/// The first instance survives scene loads and becomes insScript; any later copy destroys its
	/// own GameObject.
	/// </summary>
	void Awake()
	{
		if (insScript == null) 
		{
			DontDestroyOnLoad(gameObject);
			insScript = this;
		}
		else if (insScript != this)
			Destroy (gameObject);
	}
	#endregion

	public static bool IsSignedIn()
	{
		if (PlayGameServices.isSignedIn())
		{
			return true;
		}
		else
		{           
			return false;
		}
	}

	/// <summary>
	/// Opens the achievements screen only when the network is reachable and the player is signed
	/// in. When signed out it starts sign-in and does not reopen the screen afterwards; when
	/// offline it calls GameMethods.loadAdditive for the no-internet popup.
	/// </summary>
	public static void AchievementDashboard()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (IsSignedIn())
			{
				Debug.Log ("Show Achievements");
				PlayGameServices.showAchievements();
			}
			else
			{
				SignIn();
			}
		}
		else
		{
			GameMethods.loadAdditive("PopUp","NoInternetPanel");
		}
	}

	public static void Achievement(string id)
	{
		PlayGameServices.unlockAchievement(id,true);
		GPGManager.unlockAchievementFailedEvent += handleUnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent += handleUnlockAchievementSucceed;
	}

	public static void SignIn()
	{
		PlayGameServices.authenticate();
		GPGManager.authenticationSucceededEvent += authenticationSuccess;
		GPGManager.authenticationFailedEvent += authenticationFail;
	}

	static void authenticationSuccess(string obj)
	{
		Debug.Log("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUri:" + PlayGameServices.getLocalPlayerInfo().avatarUri);
		Debug.Log("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUrl:" + PlayGameServices.getLocalPlayerInfo().avatarUrl);
		Debug.Log("Sign In SuccessPlayGameServices.getLocalPlayerInfo().avatarUriHires:" + PlayGameServices.getLocalPlayerInfo().avatarUriHiRes);
		Debug.Log("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUrlHires:" + PlayGameServices.getLocalPlayerInfo().avatarUrlHiRes);
		Debug.Log("Sign In Success PlayGameServices.getLocalPlayerInfo().title:" + PlayGameServices.getLocalPlayerInfo().title);

		RALVENIXGameConstants.googlePlayerId = PlayGameServices.getLocalPlayerInfo().playerId;
		RALVENIXGameConstants.googlePlayerName = PlayGameServices.getLocalPlayerInfo().name;
		RALVENIXGameConstants.googlePlayerAvatarUrl = PlayGameServices.getLocalPlayerInfo().avatarUrl;

		OnlineAPIHelper.instance.registerUser();

		GPGManager.authenticationSucceededEvent -= authenticationSuccess;
		GPGManager.authenticationFailedEvent -= authenticationFail;
	}

	static void authenticationFail(string obj)
	{
		Debug.Log("Sign In Failed: " + obj);

		// A cancelled sign-in while RALVENIXGameConstants.inNBOProgram is set raises
		// dontShowGPGSignIn; other failures are only logged.
		if (obj == "Canceled" && RALVENIXGameConstants.inNBOProgram)
		{
			RALVENIXGameConstants.dontShowGPGSignIn = true;
		}

		GPGManager.authenticationSucceededEvent -= authenticationSuccess;
		GPGManager.authenticationFailedEvent -= authenticationFail;
	}

	static void handleUnlockAchievementFailed(string str1, string str2) {
		Debug.Log("Achievement Failed: " + str1 + ", " + str2);
		GPGManager.unlockAchievementFailedEvent -= handleUnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent -= handleUnlockAchievementSucceed;
	}

	static void handleUnlockAchievementSucceed(string str1, bool boo1) {
		Debug.Log("Achievement Success: " + str1 + ", " + boo1);
		GPGManager.unlockAchievementFailedEvent -= handleUnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent -= handleUnlockAchievementSucceed;
	}

}
