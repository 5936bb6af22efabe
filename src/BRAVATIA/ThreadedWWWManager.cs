using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the named ThreadedWWW queues. Each queue sends its requests one at a time, the queues run
/// side by side, and the main-thread completion handlers are fired from Update. It lives in the
/// Preloader scene and survives scene loads.
/// </summary>
public class ThreadedWWWManager : MonoBehaviour
{
    public const string NAME_GENERAL = "General";
    public const string NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER = "AssetDownload_AssetDownloadHelper";
    public const string NAME_CONTEST_DATA_DOWNLOADING_CONTENT = "ContestData_DownloadingContent";
    public const string NAME_IMG_DOWNLOADER_ONLINE_API_HELPER = "ImgDownloader_OnlineAPIHelper";

    public static ThreadedWWWManager instance;

    readonly Dictionary<string, ThreadedWWWQueue> queues = new Dictionary<string, ThreadedWWWQueue>();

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

    void Update()
    {
        foreach (ThreadedWWWQueue queue in new List<ThreadedWWWQueue>(queues.Values))
        {
            queue.Update();
        }
    }

    public void AddToQueue(string queueName, ThreadedWWW www)
    {
        GetQueueWithName(queueName).Add(www);
    }

    /// <summary>
    /// A queue is made the first time its name is used.
    /// </summary>
    public ThreadedWWWQueue GetQueueWithName(string queueName)
    {
        ThreadedWWWQueue queue;
        if (!queues.TryGetValue(queueName, out queue))
        {
            queue = new ThreadedWWWQueue(queueName);
            queues.Add(queueName, queue);
        }
        return queue;
    }

    public void PauseQueue(string queueName, bool isPause)
    {
        GetQueueWithName(queueName).isPaused = isPause;
    }
}
