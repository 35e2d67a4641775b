// Stand-in for Unity's UnityWebRequest/DownloadHandler*/WWW: real HTTP to loopback only (and file://), done synchronously at send.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        // Every URL asked for, loopback or not (stand-in record for tests).
        public static readonly List<string> requestedUrls = new List<string>();
        static readonly HttpClient _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public UnityWebRequest(string url) : this(url, kHttpVerbGET, null, null) { }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Fetch(url, method, uploadHandler?.data, out long code, out byte[] body, out string err);
            responseCode = code;
            error = err;
            result = body == null ? Result.ConnectionError : err != null ? Result.ProtocolError : Result.Success;
            if (body != null) downloadHandler?.Receive(body);
            isDone = true;
            return new UnityWebRequestAsyncOperation(this);
        }

        public void Dispose() { }

        // body null = connection error. Hosts other than loopback get "network unreachable" without being contacted.
        internal static void Fetch(string url, string method, byte[] upload, out long code, out byte[] body, out string error)
        {
            requestedUrls.Add(url);
            code = 0; body = null; error = null;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) { error = "Cannot resolve destination host"; return; }
            if (uri.IsFile)
            {
                if (File.Exists(uri.LocalPath)) { body = File.ReadAllBytes(uri.LocalPath); code = 200; }
                else error = "Cannot connect to destination host";
                return;
            }
            if ((uri.Scheme != "http" && uri.Scheme != "https") || !uri.IsLoopback) { error = "network unreachable"; return; }
            try
            {
                var req = new HttpRequestMessage(new HttpMethod(method), uri);
                if (upload != null) req.Content = new ByteArrayContent(upload);
                using HttpResponseMessage resp = _http.Send(req);
                var ms = new MemoryStream();
                resp.Content.ReadAsStream().CopyTo(ms);
                body = ms.ToArray();
                code = (long)resp.StatusCode;
                if (code >= 400) error = "HTTP/1.1 " + code + " " + resp.ReasonPhrase;
            }
            catch (System.Threading.Tasks.TaskCanceledException) { error = "Request timeout"; }
            catch (Exception) { error = "Cannot connect to destination host"; }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
    }

    public abstract class DownloadHandler : IDisposable
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : new StreamReader(new MemoryStream(data), Encoding.UTF8).ReadToEnd();
        public bool isDone { get; private set; }
        internal virtual void Receive(byte[] bytes) { data = bytes; isDone = true; }
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        public AssetBundle assetBundle { get; private set; }
        public DownloadHandlerAssetBundle(string url, uint crc) { }
        internal override void Receive(byte[] bytes) { base.Receive(bytes); assetBundle = AssetBundle.LoadFromMemory(bytes); }
        public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
    }

    public abstract class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    // GET done at construction (same rules as UnityWebRequest); a yield target that is already done.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string url { get; }
        public byte[] bytes { get; }
        public string error { get; }
        public bool isDone => true;
        public override bool keepWaiting => false;
        public string text => bytes == null ? "" : new System.IO.StreamReader(new System.IO.MemoryStream(bytes), System.Text.Encoding.UTF8).ReadToEnd();

        public WWW(string url)
        {
            this.url = url;
            Networking.UnityWebRequest.Fetch(url, "GET", null, out _, out byte[] body, out string err);
            bytes = body;
            error = err;
        }

        // Form-style escaping: space as '+', other reserved bytes as %xx.
        public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s, System.Text.Encoding.UTF8);
        public void Dispose() { }
    }
}
