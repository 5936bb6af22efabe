using System.Collections.Concurrent;
using System.Collections.Generic;

/// <summary>
/// A named queue of ThreadedWWW requests, sent one after another in the order they were added.
/// A request counts as finished when its worker-thread completion handler has run; the next
/// Update then fires its main-thread handler and sends the next request.
/// </summary>
public class ThreadedWWWQueue
{
    public string queueName;
    public bool isPaused;

    readonly Queue<ThreadedWWW> waiting = new Queue<ThreadedWWW>();
    // Filled on the WebClient thread, read on the main thread.
    readonly ConcurrentQueue<ThreadedWWW> finished = new ConcurrentQueue<ThreadedWWW>();
    ThreadedWWW current;
    volatile bool sending;

    /// <summary>True from sending a request until its worker-thread handlers have run.</summary>
    public bool isSending { get { return sending; } }

    public ThreadedWWWQueue(string queueName)
    {
        this.queueName = queueName;
    }

    public void Add(ThreadedWWW www)
    {
        waiting.Enqueue(www);
    }

    /// <summary>
    /// Runs on the main thread, once a frame. A paused queue lets its current request finish but
    /// sends no new one.
    /// </summary>
    public void Update()
    {
        ThreadedWWW done;
        while (finished.TryDequeue(out done))
        {
            // A request left over from Abort is dropped without its main-thread handler.
            if (done != current)
            {
                continue;
            }
            current = null;
            if (done.isUpload)
            {
                done.FireMainThreadUploadHandler();
            }
            else
            {
                done.FireMainThreadDownloadHandler();
            }
        }
        if (current == null && !isPaused && waiting.Count > 0)
        {
            Send(waiting.Dequeue());
        }
    }

    void Send(ThreadedWWW www)
    {
        current = www;
        if (www.downloadHandler == null)
        {
            www.downloadHandler = new BRAVATIA.DownloadHandler();
        }
        if (www.uploadHandler == null)
        {
            www.uploadHandler = new BRAVATIA.UploadHandler();
        }
        // Added after the caller's own handlers, so they have run when the request counts as
        // finished.
        sending = true;
        www.downloadHandler.OnDownloadComplete += () => Finish(www);
        www.uploadHandler.OnUploadComplete += () => Finish(www);
        www.Send();
    }

    void Finish(ThreadedWWW www)
    {
        finished.Enqueue(www);
        sending = false;
    }

    /// <summary>
    /// Drops the waiting requests and cancels the one in progress. Their main-thread handlers do
    /// not run.
    /// </summary>
    public void Abort()
    {
        waiting.Clear();
        if (current != null)
        {
            current.Abort();
            current = null;
        }
    }
}
