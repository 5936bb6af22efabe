// Stand-in for the Unity engine: WWW, WWWForm and UnityWebRequest over one shared HttpClient.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // The one HttpClient. With env GAME_SERVER set, every request goes through that server as an HTTP proxy,
    // and an https:// URL is sent as http:// (same host and path) so that the plain-HTTP stand-in can answer it.
    internal static class WebTransport
    {
        internal sealed class Result
        {
            public long status;
            public string reason;
            public byte[] body = new byte[0];
            public string failure;
        }

        static string gameServer;
        static HttpClient client;

        // The client is made again when the setting changes (a test starts its own server).
        static HttpClient Client()
        {
            string setting = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (client != null && setting == gameServer) return client;
            gameServer = setting;
            return client = CreateClient();
        }

        static HttpClient CreateClient()
        {
            var handler = new HttpClientHandler();
            if (!string.IsNullOrEmpty(gameServer))
            {
                handler.Proxy = new WebProxy(gameServer);
                handler.UseProxy = true;
            }
            return new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
        }

        internal static Uri Target(string url)
        {
            var uri = new Uri(url, UriKind.Absolute);
            Client();
            if (string.IsNullOrEmpty(gameServer) || uri.Scheme != Uri.UriSchemeHttps) return uri;
            return new UriBuilder(uri) { Scheme = Uri.UriSchemeHttp, Port = uri.IsDefaultPort ? -1 : uri.Port }.Uri;
        }

        // Sends on a worker thread and calls done there; requests in flight are counted in Runtime.pendingRequests.
        internal static void Send(HttpRequestMessage request, CancellationToken token, Action<Result> done)
        {
            Interlocked.Increment(ref Runtime.pendingRequests);
            Task.Run(async () =>
            {
                var result = new Result();
                try
                {
                    using (HttpResponseMessage response = await Client().SendAsync(request, token))
                    {
                        result.status = (long)response.StatusCode;
                        result.reason = response.ReasonPhrase;
                        result.body = await response.Content.ReadAsByteArrayAsync(token);
                    }
                }
                catch (OperationCanceledException) when (token.IsCancellationRequested) { result.failure = "Request aborted"; }
                catch (Exception e) { result.failure = (e.InnerException ?? e).Message; }
                finally { request.Dispose(); }
                try { done(result); }
                finally { Interlocked.Decrement(ref Runtime.pendingRequests); }
            });
        }
    }

    // A GET, or a POST when there is post data; it is a yield instruction that waits until the answer is in.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        byte[] data = new byte[0];
        string errorText;
        volatile bool done;

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request;
            try { request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, WebTransport.Target(url)); }
            catch (Exception e)
            {
                errorText = e.Message;
                done = true;
                return;
            }
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var h in headers)
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && request.Content != null) request.Content.Headers.Remove(h.Key);
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            // The callback runs on a worker thread, so done, data and errorText can change partway
            // through a frame. In the engine, a WWW's state is updated on the main thread between
            // frames.
            WebTransport.Send(request, cancel.Token, r =>
            {
                data = r.body;
                if (r.failure != null) errorText = r.failure;
                else if (r.status >= 400) errorText = r.status + " " + r.reason;
                done = true;
            });
        }

        public bool isDone { get { return done; } }

        public override bool keepWaiting { get { return !done; } }

        // Null on success.
        public string error { get { return done ? errorText : null; } }

        public byte[] bytes { get { return done ? data : new byte[0]; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        /// <summary>
        /// This is only ever 0 or 1, unlike the engine, which reports the fraction transferred so
        /// far. uploadProgress below behaves the same way.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }

        public float uploadProgress { get { return done ? 1f : 0f; } }

        public void Dispose() { if (!done) cancel.Cancel(); }
    }

    // Fields sent URL-encoded, as the engine does for a form without files.
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)))); }
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] received;

        public byte[] data { get { return received; } }

        public string text { get { return received == null ? null : Encoding.UTF8.GetString(received); } }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler
    {
        internal byte[] payload;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        readonly string method;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        UnityWebRequestAsyncOperation operation;
        volatile bool done;
        volatile bool aborted;
        string failure;
        string reason;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        // Seconds; 0 waits without limit.
        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public UploadHandler uploadHandler { get; set; }

        public long responseCode { get; private set; }

        // True until the request is sent.
        public bool isModifiable { get { return operation == null; } }

        public bool isNetworkError { get { return done && failure != null; } }

        public bool isHttpError { get { return done && failure == null && responseCode >= 400; } }

        // Null on success.
        public string error
        {
            get
            {
                if (!done) return null;
                if (failure != null) return failure;
                return responseCode >= 400 ? "HTTP/1.1 " + responseCode + " " + reason : null;
            }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, "PUT") { downloadHandler = new DownloadHandlerBuffer(), uploadHandler = new UploadHandlerRaw(bodyData) };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call returns the first operation again, whereas the engine throws
            // InvalidOperationException when a request is sent twice.
            if (operation != null) return operation;
            operation = new UnityWebRequestAsyncOperation();
            HttpRequestMessage request;
            try { request = new HttpRequestMessage(new HttpMethod(method), WebTransport.Target(url)); }
            catch (Exception e)
            {
                Finish(null, e.Message);
                return operation;
            }
            if (uploadHandler?.payload != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.payload);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/octet-stream");
            }
            if (timeout > 0) cancel.CancelAfter(timeout * 1000);
            // responseCode, the received bytes and the done state are set on a worker thread when
            // the answer arrives, not on the main thread between frames as in the engine.
            WebTransport.Send(request, cancel.Token, r =>
            {
                responseCode = r.status;
                reason = r.reason;
                Finish(r.body, r.failure != null && timeout > 0 && !aborted && cancel.IsCancellationRequested ? "Request timeout" : r.failure);
            });
            return operation;
        }

        [Obsolete("Use SendWebRequest")]
        public AsyncOperation Send() { return SendWebRequest(); }

        void Finish(byte[] body, string failureText)
        {
            failure = failureText;
            if (downloadHandler != null) downloadHandler.received = body ?? new byte[0];
            done = true;
            operation.isDone = true;
        }

        public void Abort()
        {
            if (done) return;
            aborted = true;
            cancel.Cancel();
        }

        public void Dispose() { Abort(); }
    }
}
