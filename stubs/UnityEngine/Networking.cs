// Stand-in for Unity's UnityWebRequest/DownloadHandler*/WWW: real HTTP to loopback only (and file://), done synchronously at send.
// The game's remote hosts are sent, with the same path, to the content server stand-in: env CONTENT_SERVER (host:port, default 127.0.0.1:8765).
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

        // Every URL asked for, loopback or not (stand-in record for tests).
        public static readonly List<string> requestedUrls = new List<string>();
        static readonly HttpClient _http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

        readonly string _url, _method;
        public DownloadHandler downloadHandler { get; }
        public string error { get; private set; }

        // No upload handler is ever made: a request only sends its method.
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            _url = url;
            _method = method;
            this.downloadHandler = downloadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Fetch(_url, _method, out byte[] body, out string err);
            error = err;
            if (body != null) downloadHandler?.Receive(body);
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose() { }

        // body null = connection error. Other http(s) hosts go to CONTENT_SERVER; any other scheme gets "network unreachable".
        internal static void Fetch(string url, string method, out byte[] body, out string error)
        {
            requestedUrls.Add(url);
            body = null; error = null;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) { error = "Cannot resolve destination host"; return; }
            if (uri.IsFile)
            {
                if (File.Exists(uri.LocalPath)) body = File.ReadAllBytes(uri.LocalPath);
                else error = "Cannot connect to destination host";
                return;
            }
            if (uri.Scheme != "http" && uri.Scheme != "https") { error = "network unreachable"; return; }
            if (!uri.IsLoopback) uri = new Uri("http://" + (Environment.GetEnvironmentVariable("CONTENT_SERVER") ?? "127.0.0.1:8765") + uri.PathAndQuery);
            try
            {
                using HttpResponseMessage resp = _http.Send(new HttpRequestMessage(new HttpMethod(method), uri));
                var ms = new MemoryStream();
                resp.Content.ReadAsStream().CopyTo(ms);
                body = ms.ToArray();
                int code = (int)resp.StatusCode;
                if (code >= 400) error = "HTTP/1.1 " + code + " " + resp.ReasonPhrase;
            }
            catch (System.Threading.Tasks.TaskCanceledException) { error = "Request timeout"; }
            catch (Exception) { error = "Cannot connect to destination host"; }
        }
    }

    public class UnityWebRequestAsyncOperation { }

    public abstract class DownloadHandler
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : new StreamReader(new MemoryStream(data), Encoding.UTF8).ReadToEnd();
        internal virtual void Receive(byte[] bytes) => data = bytes;
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle _bundle;
        public DownloadHandlerAssetBundle(string url, uint crc) { }
        internal override void Receive(byte[] bytes) { base.Receive(bytes); _bundle = AssetBundle.LoadFromMemory(bytes); }
        public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?._bundle;
    }

    public abstract class UploadHandler { }
}

namespace UnityEngine
{
    // GET done at construction (same rules as UnityWebRequest).
    public class WWW
    {
        readonly byte[] _bytes;
        public string error { get; }
        public string text => _bytes == null ? "" : new StreamReader(new MemoryStream(_bytes), Encoding.UTF8).ReadToEnd();

        public WWW(string url) { Networking.UnityWebRequest.Fetch(url, Networking.UnityWebRequest.kHttpVerbGET, out _bytes, out string err); error = err; }

        // Form-style escaping: space as '+', other reserved bytes as %xx.
        public static string EscapeURL(string s) => HttpUtility.UrlEncode(s, Encoding.UTF8);
    }
}
