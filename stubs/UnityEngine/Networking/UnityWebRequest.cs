// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest and its handlers (engine not
// available here). Real HTTP with System.Net.Http in the background, polled by the game frame by
// frame; results show from the frame after the send on, as in Unity. With UNITY_SERVER set (e.g.
// http://127.0.0.1:8091) every request goes there with the URL's path and query, the URL's host
// in the Host and X-Original-Host headers; unset, every request fails with "Cannot resolve
// destination host": nothing leaves this machine.
// With UNITY_UNPACED=1 (frames not paced to the clock) a poll waits up to 10 s for the answer once,
// so that a request takes about a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        /// <summary>
        /// Redirects are not followed here, so a 3xx answer comes back as the result, whereas Unity
        /// follows redirects by default.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { AllowAutoRedirect = false, UseProxy = false, UseCookies = false }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        Task task;
        int sentFrame;
        bool waited, netError;
        string m_error;
        long code, received, total = -1;

        /// <summary>
        /// The url and method can still be changed after SendWebRequest in this stub, with no
        /// effect on the running request; Unity throws once a request has been sent.
        /// </summary>
        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }
        public static UnityWebRequest Get(string url) => new UnityWebRequest(url, kHttpVerbGET, new DownloadHandlerBuffer(), null);

        /// <summary>
        /// This stub accepts header changes after sending, where they no longer reach the request
        /// because SendWebRequest copied the headers; Unity throws instead.
        /// </summary>
        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (task != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its state cannot be changed");
            sentFrame = Time.frameCount;
            var hdrs = new Dictionary<string, string>(headers, StringComparer.OrdinalIgnoreCase);
            var body = uploadHandler?.data;
            if (body != null && !hdrs.ContainsKey("Content-Type")) hdrs["Content-Type"] = uploadHandler.contentType ?? "application/octet-stream";
            var dh = downloadHandler;
            string u = url, m = method;
            task = Task.Run(() => Run(u, m, body, hdrs, dh));
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task Run(string u, string m, byte[] body, Dictionary<string, string> hdrs, DownloadHandler dh)
        {
            var data = new MemoryStream();
            try
            {
                if (!Uri.TryCreate(u, UriKind.Absolute, out var uri)) { Fail("Malformed URL"); return; }
                var server = Environment.GetEnvironmentVariable("UNITY_SERVER");
                if (string.IsNullOrEmpty(server)) { Fail("Cannot resolve destination host"); return; }
                string host = uri.IsDefaultPort ? uri.Host : uri.Authority;
                using var req = new HttpRequestMessage(new HttpMethod(m), server.TrimEnd('/') + uri.PathAndQuery);
                req.Headers.Host = host;
                req.Headers.TryAddWithoutValidation("X-Original-Host", host);
                if (body != null) req.Content = new ByteArrayContent(body);
                foreach (var h in hdrs)
                    if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    { if (req.Content != null) { req.Content.Headers.Remove(h.Key); req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value); } }
                    else if (!h.Key.Equals("Host", StringComparison.OrdinalIgnoreCase)) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var resp = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, abort.Token);
                code = (int)resp.StatusCode;
                total = resp.Content.Headers.ContentLength ?? -1;
                using (var s = await resp.Content.ReadAsStreamAsync(abort.Token))
                {
                    var buf = new byte[81920];
                    int n;
                    while ((n = await s.ReadAsync(buf, 0, buf.Length, abort.Token)) > 0) { data.Write(buf, 0, n); Interlocked.Add(ref received, n); }
                }
                if (code >= 400) m_error = "HTTP/1.1 " + code + " " + resp.ReasonPhrase;
            }
            catch (OperationCanceledException) { Fail("Request aborted"); }
            catch (HttpRequestException) { Fail("Cannot connect to destination host"); }
            catch (Exception e) { Fail(e.Message); }
            finally
            {
                if (dh != null) dh.m_data = data.ToArray();
            }
        }
        void Fail(string message) { netError = true; m_error = message; }

        public bool isDone
        {
            get
            {
                if (task == null || Time.frameCount <= sentFrame) return false;
                if (!task.IsCompleted && !waited && Environment.GetEnvironmentVariable("UNITY_UNPACED") == "1")
                {
                    waited = true;
                    try { task.Wait(10000); } catch (Exception) { }
                }
                return task.IsCompleted;
            }
        }
        public string error => isDone ? m_error : null;
        public bool isNetworkError => isDone && netError;
        public ulong downloadedBytes => (ulong)Interlocked.Read(ref received);
        public float downloadProgress
        {
            get
            {
                if (task == null) return -1;
                if (isDone) return 1;
                long t = Interlocked.Read(ref total);
                return t > 0 ? Mathf.Clamp01((float)Interlocked.Read(ref received) / t) : 0;
            }
        }
        public void Dispose() { if (task != null && !task.IsCompleted) abort.Cancel(); }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        public override bool isDone => webRequest.isDone;
        public override float progress => isDone ? 1 : Mathf.Max(0, webRequest.downloadProgress);
    }

    public abstract class UploadHandler : IDisposable
    {
        internal byte[] m_data;
        public byte[] data => m_data;
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_data = data == null ? null : (byte[])data.Clone(); }
    }

    public abstract class DownloadHandler : IDisposable
    {
        internal volatile byte[] m_data;
        public byte[] data => m_data ?? new byte[0];
        public string text
        {
            get
            {
                var d = data;
                int skip = d.Length >= 3 && d[0] == 0xEF && d[1] == 0xBB && d[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(d, skip, d.Length - skip);
            }
        }
        public bool isDone => m_data != null;
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }
}
