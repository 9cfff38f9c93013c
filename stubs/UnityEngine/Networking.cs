// Stands in for Unity's engine: WWW, WWWForm and UnityWebRequest doing real HTTP with HttpClient, the reply handed over on the main thread (Host.Post).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Http
    {
        static readonly HttpClient client = new HttpClient();

        internal sealed class Reply { public long code; public string reason; public byte[] body = new byte[0]; public bool failed; }

        internal static void Send(HttpRequestMessage request, Action<Reply> done)
        {
            Host.BeginPending();
            Task.Run(async () =>
            {
                Reply r = new Reply();
                try
                {
                    using (HttpResponseMessage response = await client.SendAsync(request))
                    {
                        r.code = (long)response.StatusCode;
                        r.reason = response.ReasonPhrase;
                        r.body = await response.Content.ReadAsByteArrayAsync();
                    }
                }
                catch (Exception) { r.failed = true; }
                finally
                {
                    Host.Post(() => done(r));
                    Host.EndPending();
                }
            });
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) : this(url, new HttpRequestMessage(HttpMethod.Get, url)) { }
        public WWW(string url, WWWForm form) : this(url, new HttpRequestMessage(HttpMethod.Post, url) { Content = form.Content() }) { }

        WWW(string url, HttpRequestMessage request)
        {
            this.url = url;
            Http.Send(request, r =>
            {
                bytes = r.body;
                error = r.failed ? "Cannot connect to destination host" : r.code >= 400 ? r.code + " " + r.reason : null;
                isDone = true;
            });
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        // No image decoding here: a blank texture named after the address.
        public Texture2D texture { get { return new Texture2D(0, 0) { name = url, data = bytes }; } }
        // The downloaded bytes replace what the given texture held.
        public void LoadImageIntoTexture(Texture2D texture) { texture.data = bytes; }
        /// <summary>
        /// The version number is ignored and nothing is cached here, so each call downloads anew,
        /// whereas Unity keeps downloaded AssetBundles in a versioned cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public override bool keepWaiting { get { return !isDone; } }
        /// <summary>
        /// Disposing does nothing in this stub, so an unfinished download keeps running and its
        /// reply still fills this object; Unity's Dispose aborts the download and frees it.
        /// </summary>
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)))); } }
        internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() }; }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST")
            {
                downloadHandler = new DownloadHandlerBuffer(),
                uploadHandler = new UploadHandlerRaw(formData.data) { contentType = "application/x-www-form-urlencoded" }
            };
        }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        /// <summary>
        /// A second call on the same request sends a second HTTP request here, whereas Unity throws
        /// an InvalidOperationException once a request has already been sent.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            HttpRequestMessage m = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null)
            {
                m.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                m.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(uploadHandler.contentType ?? "application/octet-stream");
            }
            foreach (KeyValuePair<string, string> h in headers)
                if (!m.Headers.TryAddWithoutValidation(h.Key, h.Value) && m.Content != null)
                {
                    m.Content.Headers.Remove(h.Key);
                    m.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            Http.Send(m, r =>
            {
                responseCode = r.code;
                if (downloadHandler != null) downloadHandler.data = r.body;
                op.isDone = true;
            });
            return op;
        }

        /// <summary>
        /// Disposing does nothing in this stub, so a pending request still completes and sets
        /// responseCode; Unity's Dispose aborts a request in progress and releases it.
        /// </summary>
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public abstract class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public abstract class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}
