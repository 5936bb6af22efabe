/*
 * Downloads numbered asset packs one after another through a shared threaded download queue and
 * records each pack's progress in player prefs. DownloadAllAssets walks packs 1 to
 * AssetUploadedVersion. Packs already marked downloaded only rebroadcast a "DownloadResponse"
 * message, and the rest are queued by DownloadAssetsForPack. When a download completes, a callback
 * marks the pack, copies its files into the persistent folder and broadcasts. The last pack also
 * cleans up and may reload the game scene. A repeating checkDownload call acts as a stall watchdog
 * while loading, aborting the queue and resetting the UI if progress stops moving.
 */
using Prime31;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AssetDownloadHelper : MonoBehaviour {

	/// <summary>
	/// Pack states stored per pack under "allAssets_v{n}_status". PlayerPrefs.GetInt returns 0 for
	/// a missing key, so a pack never seen reads as NOT_DOWNLOADED.
	/// </summary>
	[HideInInspector] public int NOT_DOWNLOADED = 0;
	[HideInInspector] public int IS_DOWNLOADING = 1;
	[HideInInspector] public int IS_DOWNLOADED = 2;
	[HideInInspector] public int IS_LOADED_IN_MEMORY = 3;

    /// <summary>
    /// Set by the first Awake; later copies destroy themselves.
    /// </summary>
    public static AssetDownloadHelper instance = null;
	public int packNO = 1;
    public string[] loadingTextArr = new string[] { "We're setting up your closet...hang on!", "New outfits and accessories on the way...",
                                                    "Your new closet is loading...hold on!","A new wardrobe is on its way...excited?" };
    public string loadingText = "We're setting up your closet...hang on!";
    /// <summary>
    /// The watchdog compares these two values on each tick, and only previousProgress is written in
    /// this class.
    /// </summary>
    public static float previousProgress;
    public static float currentProgress;

    public ThreadedWWWQueue threadedWWWQueue { get { return ThreadedWWWManager.instance.GetQueueWithName(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER); } }
    string DownloadedAssetPath { get { return Path.Combine(Application.persistentDataPath, RALVENIXGameConstants.DownloadedFolderName); } }
    string DownloadedAssetSubFolderPath { get { return Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName + "/top"; } }
    /// <summary>
    /// The required space grows with the pack count: with AssetUploadedVersion 4 the check needs at
    /// least 4 * 7 + 10 = 38, in whatever unit CheckAvailableSpace reports.
    /// </summary>
    bool HasEnoughDiskSpace { get { return SimpleDiskUtils.DiskUtils.CheckAvailableSpace(true) >= RALVENIXGameConstants.AssetUploadedVersion * 7 + 10; } }
    bool DoesAssetsDirectoryExist { get { try { return Directory.Exists(DownloadedAssetPath); } catch { return false; } } }
    bool DoesContainSubFolders { get { try { return Directory.Exists(DownloadedAssetSubFolderPath); }catch { return false; } } }
    public int GetCurrentPackVersionStatus(int packIndex) { return PlayerPrefs.GetInt(CurrentPackVersion + "_status"); }
    public void SetCurrentPackVersionStatus(int packIndex, int status) { PlayerPrefs.SetInt(CurrentPackVersion + "_status", status); }
    void DeleteCurrentPackVersionStatus(int packIndex){ PlayerPrefs.DeleteKey(CurrentPackVersion + "_status"); }

	public static int CurrentPackVersion{
        // Defaults to 1 when nothing has been saved yet.
        get { return P31Prefs.getInt("CurrentPackVersion",1); }
        set { P31Prefs.setInt("CurrentPackVersion", value); }
    }

    public int GetPackStatus(int curIndex){ return PlayerPrefs.GetInt("allAssets_v"+ curIndex +"_status"); }
    public void SetPackStatus(int curIndex, int status){ PlayerPrefs.SetInt("allAssets_v"+ curIndex +"_status", status); }

    public static bool assetsDownloaded{
        get { return P31Prefs.getBool("assetsDownloaded"); }
        set { P31Prefs.setBool("assetsDownloaded", value); }
    }

    /// <summary>
    /// Unity Functions!!
    /// </summary>

    public void Awake(){
        // The first instance survives scene loads; any later one is destroyed, so the watchdog and
        // callbacks run on a single object.
        if (instance == null){
                DontDestroyOnLoad(gameObject);
                instance = this;
        }
        else if (instance != this) Destroy(gameObject);
    }

    public void Start(){
    }

    /// <summary>
    /// Copies the folder whose path is the download path minus ".zip", and only when the persistent
    /// folder already exists. It then broadcasts and deletes the zip. copyDirectory swallows its
    /// own errors, so this catch covers the broadcast and the delete; a failure there leaves the
    /// zip in the cache.
    /// </summary>
    void TryUnzipAsset(ThreadedWWW www) {
        if (HasEnoughDiskSpace) {
            try {
                if (DoesAssetsDirectoryExist) copyDirectory(www.downloadFileName.Replace(".zip", string.Empty), DownloadedAssetPath);

                manageDownloading(AssetDownloadHelper.CurrentPackVersion);

                System.IO.File.Delete(www.downloadFileName);
            }catch { }
        }
        else
			GameMethods.loadAdditive("PopUp", "NotEnoughSpace");
    }

    /// <summary>
    /// Nothing is broadcast while the Ingame scene is active. Example: pack 2 finishing in Intro
    /// pauses the queue and then sends "assetPack-2".
    /// </summary>
    public void manageDownloading(int packVersion) {
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name == "Ingame") { return; }

        if (packVersion == 2) {
            Scene scene1 = SceneManager.GetActiveScene();
            if (scene1.name == "Intro")
                PauseQueue(true);
        }
        if (packVersion == 4)
        {
            if(SceneManager.GetActiveScene().name=="MainMenu"){
                PauseQueue(true);
            }
        }
        Messenger.Broadcast<string>("DownloadResponse", "assetPack-" + packVersion);
    }

    public void PauseQueue(bool isPause) {
        if (ThreadedWWWManager.instance != null && threadedWWWQueue != null)
            ThreadedWWWManager.instance.PauseQueue(threadedWWWQueue.queueName, isPause);
    }

    public void DownloadAllAssets() {
        // Packs in states 1 or 3 are forced back to NOT_DOWNLOADED here before queuing, and
        // assetsDownloaded is cleared as soon as any pack is missing.
        for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++) {
            int status = GetPackStatus(i);
            if (status == IS_DOWNLOADED) {
                manageDownloading(i);
            } else {
                assetsDownloaded = false;
                SetPackStatus(i, NOT_DOWNLOADED);
                DownloadAssetsForPack(i);
            }
        }
    }

    public void DownloadAssetsForPack(int packIndex){
        // Picks one of the four messages at random for this download.
        loadingText = loadingTextArr[new System.Random().Next(0, loadingTextArr.Length)];
		int packStatus = GetPackStatus(packIndex);

        // Only states 0 and 3 start a download, so a pack in state 1 or 2 is skipped with a log
        // message.
        if (packStatus == NOT_DOWNLOADED || packStatus == IS_LOADED_IN_MEMORY) {
            packNO = packIndex;

            // Cancelling first keeps one watchdog schedule; the first check runs 10 seconds in and
            // then every 10 seconds.
            CancelInvoke("checkDownload");
            InvokeRepeating("checkDownload", 10f, 10f);
            RALVENIXGameConstants.isLoading = true;
            // Pack 3 is fetched from DownloadableContentURL + "allAssets_v3.zip" and saved as
            // allAssets_v3.zip in the temporary cache.
            string fileUrl = string.Format("{0}allAssets_v{1}.zip", RALVENIXGameConstants.DownloadableContentURL, packIndex);
            string downloadFileName = string.Format("{0}/allAssets_v{1}.zip", Application.temporaryCachePath, packIndex);
            ThreadedWWW www = ThreadedWWW.GetFile(fileUrl, downloadFileName);
            // Status and current version are saved before unzipping, so the pack counts as
            // downloaded even if the unzip step fails; with too little free space it stays not
            // downloaded and the last pack does not end loading.
            www.mainThreadDownloadHandler.OnDownloadComplete += () => {
                if (!HasEnoughDiskSpace) {
                    SetPackStatus(packIndex, NOT_DOWNLOADED);
                    GameMethods.loadAdditive("PopUp", "NotEnoughSpace");
                    return;
                }
                SetPackStatus(packIndex, IS_DOWNLOADED);
                CurrentPackVersion = packIndex;

                TryUnzipAsset(www);

                // Only the final pack number finishes the whole sequence.
                if (packIndex >= RALVENIXGameConstants.AssetUploadedVersion) changeScene();
            };

            ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER, www);
        }
        else
            Debug.Log("Pack " + packIndex + " has already been downloaded!");
    }

    /// <summary>
    /// Copies recursively and overwrites existing files. Any exception stops the copy where it is
    /// without reporting, so the destination can be left partly filled.
    /// </summary>
    public static void copyDirectory(string Src, string Dst){
        String[] Files;
        try{
            // Guarantees the separator so names can be appended directly.
            if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar) Dst += Path.DirectorySeparatorChar;

            if (!Directory.Exists(Dst)) Directory.CreateDirectory(Dst);

            Files = Directory.GetFileSystemEntries(Src);
            foreach (string Element in Files) {
                // Sub directories
                if (Directory.Exists(Element)) copyDirectory(Element, Dst + Path.GetFileName(Element));
                // Files in directory
                else System.IO.File.Copy(Element, Dst + Path.GetFileName(Element), true);
            }
        }
        catch {
        }
    }

    /// <summary>
    /// Removes each pack's zip and its same-named folder from the temporary cache. One failure
    /// skips every remaining pack.
    /// </summary>
    void deleteTempFiles() {
        try {
            for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++) {
                if (System.IO.File.Exists(Application.temporaryCachePath + "/allAssets_v" + i + ".zip")) {
                    System.IO.File.Delete(Application.temporaryCachePath + "/allAssets_v" + i + ".zip");
                }

                if (Directory.Exists(Application.temporaryCachePath + "/allAssets_v" + i)) {
                    Directory.Delete(Application.temporaryCachePath + "/allAssets_v" + i, true);
                }
            }
        }
        catch {

        }
    }

    /// <summary>
    /// Runs after the last pack. It stops the watchdog and marks assets as downloaded, then logs
    /// "Gameplay Screen" or "Auto" depending on whether an in-game script exists. The scene is
    /// reloaded only in the gameplay case, picking the menu by the online contest flag.
    /// </summary>
    public void changeScene(){
        deleteTempFiles();

        CancelInvoke("checkDownload");
        StopAllCoroutines();

        assetsDownloaded = true;
        RALVENIXGameConstants.isLoading = false;
        if (InGameScript.instance != null)
            GAHelper.LogEvent("Asset Bundle", "Complete", "Gameplay Screen", 1);
        else
            GAHelper.LogEvent("Asset Bundle", "Complete", "Auto", 1);
        if (InGameScript.instance != null)
        {
            if (GameDatas.instance.onlineContest)
            {
                GameMethods.changeScene("Ingame", MyGame.MenuStates.OnlineContestMenu.ToString(),"Scene");
            }
            else
                GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(),"Scene");

        }
    }

    /// <summary>
    /// Treats an unchanged progress value across one 10-second interval as a stall: 0.4 at both
    /// ticks counts as stalled, while 0.4 then 0.5 just records 0.5.
    /// </summary>
    public void checkDownload(){
        if (Mathf.Approximately(currentProgress, previousProgress)) {
            if (PopUp.instance != null){
                PopUp.instance.progressBar.gameObject.SetActive(false);
                PopUp.instance.progressBar.value = 0f;
                PopUp.instance.downloadButton.interactable = true;
                PopUp.instance.loadingText.text = string.Empty;
                PopUp.instance.fillingArea.SetActive(false);
            }// To remove jump in Loading text. 

            // The UI is reset first and downloads are aborted next; pack version and flags are
            // then reset so a later attempt starts from pack 1.
            RALVENIXGameConstants.isLoading = false;

            CancelInvoke("checkDownload");
			stopallcalls ();

            // With enough space the failure is treated as a connection problem; otherwise only the
            // space popup is shown.
            if (HasEnoughDiskSpace){
                assetsDownloaded = false;
                CurrentPackVersion = 1;
                if (GameObject.Find("newContentAlert") != null || GameObject.Find("LoadingAssetPopup") != null)
                {
                    GameMethods.loadAdditive("PopUp", "NoInternetPanel");
                    if (GameObject.Find("LoadingAssetPopup") != null)
                    {
                        if (OfflineEventsListsManager.instance != null)
                        {
                            OfflineEventsListsManager.instance.loadingPopup.SetActive(false);
                        }
                        else if (ScoreHandlerScript.instance != null)
                        {
                            ScoreHandlerScript.instance.loadingPopup.SetActive(false);
                        }
                    }
                }

                // An open content alert closes the popup scene; otherwise an opponent popup sends
                // the player back to the main menu.
                if (GameObject.Find("newContentAlert") != null)
                    GameMethods.unloadAdditive("PopUp");
                else if (GameObject.Find("opponentPopup") != null) {
                    MainMenuScript.MainMenuScreenNum = 1;
                    GameMethods.changeScene("MainMenu", MyGame.MenuStates.Intro.ToString(),"Scene");
                }

                if (GameObject.Find("LoadingAssetPopup") != null)
                {
                    if (OfflineEventsListsManager.instance != null)
                    {
                        OfflineEventsListsManager.instance.loadingPopup.SetActive(false);
                    }
                    else if (ScoreHandlerScript.instance != null)
                    {
                        ScoreHandlerScript.instance.loadingPopup.SetActive(false);
                    }
                }
            }
            else {
                GameMethods.loadAdditive("PopUp", "NotEnoughSpace");
            }
        }
        else{
            previousProgress = currentProgress;
        }
    }

    /// <summary>
    /// Aborts every pending download in the shared queue, not just the current pack.
    /// </summary>
    public void stopallcalls(){
        if (threadedWWWQueue != null) threadedWWWQueue.Abort();

        CancelInvoke("checkDownload");
        StopAllCoroutines();
        assetPack = null;
    }

    void Update(){
    }

    public WWW assetPack;
    public bool STARTNEWCOROUTINE;
}
