/*
 * Static helpers for moving between scenes and panels, each logging through the PRISATORGameJUCall
 * instance and often showing an ad first, plus a stepped movement helper and a score total. Scene
 * changes record the current scene, previous scene and type on RALVENIXGameConstants. Additive
 * loads set activePanel, which unloading a PopUp clears.
 */
using System;
using MyGame;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMethods
{
    /// <summary>
    /// Holds the name passed to the last non-Store additive load; it is cleared only when PopUp is
    /// unloaded.
    /// </summary>
    public static string activePanel;
 
    // Change the Scene
    public static void changeScene(string currentScene, string prevScene, string scenetype = "Scene")
    {
        PRISATORGameJUCall.GetInstance().logi("GameMethods changeScene currentScene:" + currentScene);
        PRISATORGameJUCall.GetInstance().showadsInterval("intervalgameview", "GameMethods changeScene");
        PromotionsManager.isEndScreen = false;

        RALVENIXGameConstants.CurrentScene = currentScene;
        RALVENIXGameConstants.PreviousScene = prevScene;
        RALVENIXGameConstants.SceneType = scenetype;

        // Banner toggling is skipped only for Intro.
        if (currentScene != "Intro")
        {
            RALVENIXAdHelper.ToggleBanner(true);
            RALVENIXAdHelper.ToggleExitBanner(false);
        }

        // For any other scene type only the bookkeeping above happens and no scene is loaded.
        if (scenetype == "Scene")
        {
			SceneManager.LoadScene(currentScene);
        }
    }

    public static void loadAdditive(string scene, string activePanelName = "")
    {
        PRISATORGameJUCall.GetInstance().logi("GameMethods loadAdditive scene:" + scene);
        // Store is never loaded as a scene. Instead, a reward callback is registered and a
        // rewarded video shown; on success, 1000 coins are added to both the balance and
        // BoughtCoin, and prefs are saved.
        if (scene.Equals("Store"))
        {

            PRISATORGameJUCall.GetInstance().setRewardVideoAdSuccessEvent(() =>
            {


                RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = 1000;
                RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED;
                RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED;
                PlayerPrefs.Save();
                if (MainMenuScript.instance != null)
                {
                    MainMenuScript.instance.refreshCoinUI();
                }
                Debug.Log("yyxx: GameMethods loadAdditive RALVENIXAdHelper.instance == null:  has not reward");
                return;
                
            });
            PRISATORGameJUCall.GetInstance().showads("videorewardads", "GameMethods loadAdditive");


        }
        else
        {

            PRISATORGameJUCall.GetInstance().showadsInterval("intervalgameview", "GameMethods changeScene");
            activePanel = activePanelName;
            SceneManager.LoadScene(scene, LoadSceneMode.Additive);
        }
    }

    /// <summary>
    /// Unload errors, such as naming a scene that is not loaded, are caught and ignored.
    /// </summary>
    public static void unloadAdditive(string scene)
    {
        PRISATORGameJUCall.GetInstance().logi("GameMethods unloadAdditive scene:" + scene);
        Debug.Log("CLICKED_1");

        try
        {
            if (scene == "PopUp") activePanel = String.Empty;
            Debug.Log("CLICKED_2");
            Application.UnloadLevel(scene);
        }
        catch
        {
			
        }
    }

    public static void activateSubPanel(GameObject currentPanel, string scenetype) {
        PRISATORGameJUCall.GetInstance().logi("GameMethods activateSubPanel currentPanel:" + (currentPanel != null ? currentPanel.gameObject.name : "null"));

        if (currentPanel != null)
        {
			
            RALVENIXGameConstants.SceneType = scenetype;
            RALVENIXGameConstants.CurrentPopup = currentPanel;
            RALVENIXGameConstants.CurrentPopup.SetActive(true);
        }
    }

    public static void deactivateSubPanel()
    {


    }
    /// <summary>
    /// Hides prevMenu before showing menu; either may be null and is then skipped.
    /// </summary>
    public static void activateMenu(GameObject menu, MenuStates menuState, GameObject prevMenu = null)
    {
        if (prevMenu != null)
        {
            prevMenu.SetActive(false);
        }
        if (menu != null)
        {
            menu.SetActive(true);
        }

    }
    public static void activateMenu(GameObject menu, GameObject prevMenu = null)
    {
        if (prevMenu != null)
        {
            prevMenu.SetActive(false);
        }
        if (menu != null)
        {
            menu.SetActive(true);
        }

    }

    /// <summary>
    /// Moves from curPos toward finalPos by speed times deltaTime. From (0,0,0) to (10,0,0) with
    /// speed 4 and deltaTime 0.5, the step is 2, giving (2,0,0). With a step of 12 the result
    /// (12,0,0) lies past the target, so finalPos is returned instead.
    /// </summary>
    public static Vector3 getPositionAfterTimeAndSpeed(Vector3 curPos, Vector3 finalPos, float speed, float deltaTime){
        // Returning early when the points are equal avoids dividing by a zero magnitude.
        if (curPos == finalPos){
            return finalPos;
        }
        Vector3 vectorToMove = (finalPos - curPos) / (finalPos - curPos).magnitude * speed * deltaTime;
        Vector3 posToReturn = curPos + vectorToMove;
        if (isVectorInBounds(posToReturn, curPos, finalPos)){
            return posToReturn;
        }
        return finalPos;


    }
    /// <summary>
    /// True when each coordinate of v lies between the matching coordinates of v1 and v2, inclusive
    /// and in either order.
    /// </summary>
    static bool isVectorInBounds(Vector3 v, Vector3 v1, Vector3 v2)
    {
        if (((v.x >= v1.x && v.x <= v2.x) || (v.x <= v1.x && v.x >= v2.x)))
        {
            if ((v.y >= v1.y && v.y <= v2.y) || (v.y <= v1.y && v.y >= v2.y))
            {
                if ((v.z >= v1.z && v.z <= v2.z) || (v.z <= v1.z && v.z >= v2.z))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Adds the scores of EventInfo entries 0 through 98 for the category and rounds up, so a sum
    /// of 123.2 returns 124.
    /// </summary>
    public static int getTotalScore(EventCategory cat){
        float totalScore = 0;
        for (int i = 0;i<99;i++){
            totalScore += new EventInfo(cat, i).score;
        }
        return (Mathf.CeilToInt(totalScore));
    }
}

namespace MyGame
{
    public class GameVariables
    {
        public static string[] gameLevels = {"Intro", "MainMenu", "Ingame", "ScoreScene", "ScoreScene", "Store", "Winner", "Loading", "Voting", "PopUp", "DailyReward", "AppRater", "Preloader" };
    }


}
