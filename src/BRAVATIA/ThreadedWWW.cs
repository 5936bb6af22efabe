/*
 * Wraps System.Net.WebClient in a request object shaped like a Unity web request. The static
 * factories pick a verb and a result kind, and Send starts one asynchronous GET or POST. When the
 * transfer completes, a callback stores the text, bytes or error and then fires the download or
 * upload handler. Headers must be set before Send, because Send hands the stored collection to a
 * fresh client. The main-thread handlers are never fired here, so the caller must run them through
 * the public Fire methods.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using BRAVATIA;

namespace BRAVATIA {
	/// <summary>
	/// Holds a callback run when a download ends; Dispose detaches every delegate in its invocation
	/// list, leaving the field null.
	/// </summary>
	public class DownloadHandler : IDisposable {

		public Action OnDownloadComplete;

		public void Dispose()
		{
			if (OnDownloadComplete == null)
			{
				return;
			}
			foreach( var action in OnDownloadComplete.GetInvocationList() )
			{
				OnDownloadComplete -= action as Action;
			}
		}
	}

	public class UploadHandler : IDisposable {

		public Action OnUploadComplete;

		public void Dispose()
		{
			if (OnUploadComplete == null)
			{
				return;
			}
			foreach (var action in OnUploadComplete.GetInvocationList())
			{
				OnUploadComplete -= action as Action;
			}
		}
	}
}

[Serializable]
public sealed class ThreadedWWW : IDisposable
{
	/// <summary>
	/// Chooses which WebClient call Send makes for a GET: Text uses the string download,
	/// FileDownload writes to downloadFileName, and Bytes, Texture, AudioClip and AssetBundle all
	/// fetch raw data into bytes.
	/// </summary>
	internal enum OptimizeFor
	{
		Bytes,
		Text,
		FileDownload,
		Texture,
		AudioClip,
		AssetBundle
	}

	public const string kHttpVerbGET = "GET";

	public const string kHttpVerbPOST = "POST";

	public const string kHttpVerbPUT = "PUT";

	public const string kHttpVerbDELETE = "DELETE";

	public const string kHttpVerbCREATE = "CREATE";

	public const string kHttpVerbHEAD = "HEAD";

	private static RemoteCertificateValidationCallback ip;

	public string method { get; set; }

	public string error { get; private set; }

	public bool useHttpContinue { get; set; }

	public string url { get; set; }

	public int responseCode { get; private set; }

	public float uploadProgress { get; private set; }

	/// <summary>
	/// True from a Send that started a GET or POST until its completion handler has finished, so it
	/// still reads true inside OnDownloadComplete or OnUploadComplete.
	/// </summary>
	public bool isModifiable
	{
		get
		{
			return lockObject;
		}
	}

	/// <summary>
	/// False before any Send, because no client exists yet; after that it tracks whether the client
	/// still has an operation running.
	/// </summary>
	public bool isDone
	{
		get
		{
			return webClient != null && !webClient.IsBusy;
		}
	}

	public bool isError
	{
		get
		{
			return !string.IsNullOrEmpty(error);
		}
	}

	public float downloadProgress { get; private set; }

	public ulong uploadedBytes { get; private set; }

	public ulong downloadedBytes { get; private set; }

	public ulong totalBytesToReceive { get; private set; }

	public int redirectLimit { get; set; }

	public bool chunkedTransfer { get; set; }

	public int timeout { get; set; }

	public DownloadHandler downloadHandler { get; set; }

	/// <summary>
	/// This class never invokes it itself; see FireMainThreadDownloadHandler.
	/// </summary>
	public DownloadHandler mainThreadDownloadHandler { get; set; }

	public UploadHandler uploadHandler { get; set; }

	public UploadHandler mainThreadUploadHandler { get; set; }

	public bool isHttpError { get; private set; }

	private OptimizeFor optimizeFor { get; set; }

	private bool lockObject { get; set; }

	private WebClient webClient { get; set; }

	/// <summary>
	/// Kept across Sends and given to each new client, so headers set before Send go out with the
	/// request.
	/// </summary>
	private WebHeaderCollection requestHeaders = new WebHeaderCollection();

	public string text { get; private set; }

	public byte[] bytes { get; private set; }

	public string downloadFileName { get; private set; }

	public bool isUpload { get; private set; }

	public Dictionary<string, object> postData { get; private set; }

	/// <summary>
	/// Leaves every handler null, and optimizeFor stays at Bytes; the Fire methods check for null,
	/// so such an instance still completes.
	/// </summary>
	public ThreadedWWW()
	{
	}

	public ThreadedWWW(string url)
	{
		this.url = url;
		optimizeFor = OptimizeFor.Bytes;
		downloadHandler = new DownloadHandler();
		mainThreadDownloadHandler = new DownloadHandler();
		uploadHandler = new UploadHandler();
		mainThreadUploadHandler = new UploadHandler();
	}

	public ThreadedWWW(string url, string method)
		: this(url)
	{
		this.method = method;
	}

	/// <summary>
	/// Replaces the download and upload handlers made by the chained constructor; the two
	/// main-thread handlers stay as created there.
	/// </summary>
	public ThreadedWWW(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
		: this(url, method)
	{
		this.downloadHandler = downloadHandler;
		this.uploadHandler = uploadHandler;
	}

	~ThreadedWWW()
	{
	}

	public void Dispose()
	{
		DisposeHandlers();
	}

	public static ThreadedWWW Get(string uri)
	{
		return new ThreadedWWW(uri, "GET");
	}

	public static ThreadedWWW Delete(string uri)
	{
		return new ThreadedWWW(uri, "DELETE");
	}

	public static ThreadedWWW Head(string uri)
	{
		return new ThreadedWWW(uri, "HEAD");
	}

	public static ThreadedWWW GetText(string uri)
	{
		ThreadedWWW threadedWWW = new ThreadedWWW(uri, "GET");
		threadedWWW.optimizeFor = OptimizeFor.Text;
		return threadedWWW;
	}

	public static ThreadedWWW GetFile(string uri, string fileName)
	{
		ThreadedWWW threadedWWW = new ThreadedWWW(uri, "GET");
		threadedWWW.downloadFileName = fileName;
		threadedWWW.optimizeFor = OptimizeFor.FileDownload;
		return threadedWWW;
	}

	public static ThreadedWWW GetTexture(string uri)
	{
		ThreadedWWW threadedWWW = new ThreadedWWW(uri, "GET");
		threadedWWW.optimizeFor = OptimizeFor.Texture;
		return threadedWWW;
	}

	public static ThreadedWWW GetAudioClip(string uri, AudioType audioType)
	{
		ThreadedWWW threadedWWW = new ThreadedWWW(uri, "GET");
		// Like Texture and AssetBundle, this kind takes the raw data path in Send, so the payload
		// ends up in bytes.
		threadedWWW.optimizeFor = OptimizeFor.AudioClip;
		return threadedWWW;
	}

	public static ThreadedWWW GetAssetBundle(string uri)
	{
		ThreadedWWW threadedWWW = new ThreadedWWW(uri, "GET");
		threadedWWW.optimizeFor = OptimizeFor.AssetBundle;
		return threadedWWW;
	}

	/// <summary>
	/// version is not used, as audioType in GetAudioClip.
	/// </summary>
	public static ThreadedWWW GetAssetBundle(string uri, int version)
	{
		return GetAssetBundle(uri);
	}

	public static ThreadedWWW Post(string uri, Dictionary<string, object> postData)
	{
		ThreadedWWW threadedWWW = new ThreadedWWW(uri, "POST");
		threadedWWW.postData = postData;
		return threadedWWW;
	}

	/// <summary>
	/// Every call makes a new WebClient, which sends the headers set through SetRequestHeader.
	/// </summary>
	public void Send()
	{
		webClient = new WebClient();
		webClient.Headers = requestHeaders;
		if (ip == null)
		{
			ip = MyRemoteCertificateValidationCallback;
		}
		// ServicePointManager is process-wide, so this check applies to every request made through
		// it, not just this client.
		ServicePointManager.ServerCertificateValidationCallback = ip;
		// A null or empty method falls back to GET, which is how the one-argument constructor ends
		// up sending GET.
		if (string.IsNullOrEmpty(method))
		{
			method = "GET";
		}
		Uri address = new Uri("http://www.google.com");
		// A URL that fails to parse is only logged, and the request then goes to the address set
		// on the line above.
		try
		{
			address = new Uri(url);
		}
		catch
		{
			Debug.Log("Caught an exception when trying to create a URI. URL for Threaded WWW was " + url);
		}
		// Only GET and POST are sent. Other verbs fail at once with an error.
		if (method == "GET")
		{
			webClient.DownloadProgressChanged += DownloadProgressChanged;
			if (optimizeFor == OptimizeFor.Text)
			{
				webClient.DownloadStringCompleted += DownloadStringCompleted;
				webClient.DownloadStringAsync(address);
			}
			else if (optimizeFor == OptimizeFor.FileDownload)
			{
				webClient.DownloadFileCompleted += DownloadFileCompleted;
				webClient.DownloadFileAsync(address, downloadFileName);
			}
			else
			{
				webClient.DownloadDataCompleted += DownloadDataCompleted;
				webClient.DownloadDataAsync(address);
			}
		}
		else if (method == "POST")
		{
			// Set only here and never cleared.
			isUpload = true;
			NameValueCollection nameValueCollection = new NameValueCollection();
			if (postData != null)
			{
				foreach (KeyValuePair<string, object> postDatum in postData)
				{
					nameValueCollection.Add(postDatum.Key, postDatum.Value.ToString());
				}
			}
			webClient.UploadValuesCompleted += UploadValuesCompleted;
			webClient.UploadValuesAsync(address, "POST", nameValueCollection);
		}
		else
		{
			Debug.Log("Method isn't handled yet " + method);
			error = "Method isn't handled yet " + method;
			// Fires downloadHandler synchronously inside Send and leaves isModifiable false, since
			// the return comes before lockObject is set.
			FireDownloadHandler();
			return;
		}
		lockObject = true;
	}

	/// <summary>
	/// A cancelled operation still raises its completion event, so the matching handler fires and
	/// CheckError stores an error.
	/// </summary>
	public void Abort ()
	{
		if( webClient != null && webClient.IsBusy )
		{
			webClient.CancelAsync ();
		}
	}

	/// <summary>
	/// Reads the headers of the client made by the last Send, so before any Send it returns an
	/// empty string even after SetRequestHeader. When a header holds several values, only the first
	/// is returned.
	/// </summary>
	public string GetRequestHeader(string name)
	{
		if (webClient == null)
		{
			return string.Empty;
		}
		WebHeaderCollection headers = webClient.Headers;
		if (!headers.AllKeys.Contains(name))
		{
			return string.Empty;
		}
		return headers.GetValues(name)[0];
	}

	/// <summary>
	/// Has no effect while a request is in progress; otherwise the header goes with the next Send.
	/// </summary>
	public void SetRequestHeader(string name, string value)
	{
		if (webClient != null && webClient.IsBusy)
		{
			return;
		}
		WebHeaderCollection headers = requestHeaders;
		if (headers.AllKeys.Contains(name))
		{
			headers.Set(name, value);
		}
		else
		{
			headers.Add(name, value);
		}
	}

	/// <summary>
	/// An empty string covers no Send, no response headers and a missing header alike.
	/// </summary>
	public string GetResponseHeader(string name)
	{
		if (webClient == null || webClient.ResponseHeaders == null)
		{
			return string.Empty;
		}
		WebHeaderCollection responseHeaders = webClient.ResponseHeaders;
		string[] allKeys = responseHeaders.AllKeys;
		if (!allKeys.Contains(name))
		{
			return string.Empty;
		}
		return responseHeaders.GetValues(name)[0];
	}

	/// <summary>
	/// Returns a new dictionary on each call, keeping only the first value of each header.
	/// </summary>
	public Dictionary<string, string> GetResponseHeaders()
	{
		if (webClient == null || webClient.ResponseHeaders == null)
		{
			return new Dictionary<string, string>();
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		WebHeaderCollection responseHeaders = webClient.ResponseHeaders;
		string[] allKeys = responseHeaders.AllKeys;
		foreach (string key in allKeys)
		{
			dictionary.Add(key, responseHeaders.GetValues(key)[0]);
		}
		return dictionary;
	}

	/// <summary>
	/// The exception's message takes precedence over the cancellation text, and the result is
	/// isError so callers read Result only when no error text exists.
	/// </summary>
	private bool CheckError(AsyncCompletedEventArgs e)
	{
		if (e.Error != null && !string.IsNullOrEmpty(e.Error.Message))
		{
			error = e.Error.Message;
		}
		else if (e.Cancelled)
		{
			error = "Request cancelled";
		}
		return isError;
	}

	public void FireMainThreadDownloadHandler()
	{
		if (mainThreadDownloadHandler != null && mainThreadDownloadHandler.OnDownloadComplete != null)
		{
			mainThreadDownloadHandler.OnDownloadComplete();
		}
	}

	public void FireMainThreadUploadHandler()
	{
		if (mainThreadUploadHandler != null && mainThreadUploadHandler.OnUploadComplete != null)
		{
			mainThreadUploadHandler.OnUploadComplete();
		}
	}

	/// <summary>
	/// Runs the callback first and only then clears lockObject, which keeps isModifiable true
	/// inside the callback; Send's unhandled-verb path also ends here.
	/// </summary>
	private void FireDownloadHandler()
	{
		if (downloadHandler != null && downloadHandler.OnDownloadComplete != null)
		{
			downloadHandler.OnDownloadComplete();
		}
		webClient.DownloadProgressChanged -= DownloadProgressChanged;
		lockObject = false;
	}

	/// <summary>
	/// Nothing to unhook here, because Send hooks no progress event for POST.
	/// </summary>
	private void FireUploadHandler()
	{
		if (uploadHandler != null && uploadHandler.OnUploadComplete != null)
		{
			uploadHandler.OnUploadComplete();
		}
		lockObject = false;
	}

	/// <summary>
	/// Result is read only when no error was found, because reading Result of a failed or cancelled
	/// operation throws.
	/// </summary>
	private void DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
	{
		if (!CheckError(e))
		{
			text = e.Result;
		}
		FireDownloadHandler();
		webClient.DownloadStringCompleted -= DownloadStringCompleted;
	}

	private void DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
	{
		if (!CheckError(e))
		{
			bytes = e.Result;
		}
		FireDownloadHandler();
		webClient.DownloadDataCompleted -= DownloadDataCompleted;
	}

	/// <summary>
	/// Only the error is recorded; on success the data is in the file at downloadFileName, and text
	/// and bytes stay unchanged.
	/// </summary>
	private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
	{
		CheckError(e);
		FireDownloadHandler();
		webClient.DownloadFileCompleted -= DownloadFileCompleted;
	}

	/// <summary>
	/// ProgressPercentage runs from 0 to 100, so 45 becomes 0.45.
	/// </summary>
	private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{
		downloadProgress = (float)e.ProgressPercentage / 100f;
		downloadedBytes = (ulong)e.BytesReceived;
		totalBytesToReceive = (ulong)e.TotalBytesToReceive;
	}

	private void UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
	{
		if (!CheckError(e))
		{
			bytes = e.Result;
		}
		FireUploadHandler();
		webClient.UploadValuesCompleted -= UploadValuesCompleted;
	}

	private void DisposeHandlers()
	{
		if (downloadHandler != null)
		{
			downloadHandler.Dispose();
		}
		if (uploadHandler != null)
		{
			uploadHandler.Dispose();
		}
	}

	/// <summary>
	/// Rejects a name mismatch or a missing certificate outright. For any other policy error it
	/// walks the chain statuses, and for each status other than RevocationStatusUnknown it rebuilds
	/// the chain with online revocation checks on the whole chain and a one-minute fetch timeout. A
	/// failed rebuild rejects; otherwise the certificate is accepted.
	/// </summary>
	private static bool MyRemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
	{
		bool result = true;
		if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != 0)
		{
			return false;
		}
		if (sslPolicyErrors != 0)
		{
			for (int i = 0; i < chain.ChainStatus.Length; i++)
			{
				if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
				{
					chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
					chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
					chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
					chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
					bool flag = chain.Build((X509Certificate2)certificate);
					if (!flag)
					{
						result = false;
						break;
					}
				}
			}
		}
		return result;
	}
}
