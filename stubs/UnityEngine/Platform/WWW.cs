// Stand-in for UnityEngine.WWW (engine stand-in, not Unity): real HTTP, redirected to GAME_SERVER; file:// reads local files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable, IYieldDone
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false, AutomaticDecompression = DecompressionMethods.All })
        {
            Timeout = TimeSpan.FromSeconds(20)
        };

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] body;
        string failure;
        Dictionary<string, string> headersIn = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            EngineLoop.AddPending(this);
            Task.Run(() => Fetch(url, postData, headers));
        }

        async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (address.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(address).LocalPath;
                    if (File.Exists(path)) body = File.ReadAllBytes(path);
                    else failure = "Couldn't open file " + path;
                    return;
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Redirect(address, out string originalHost));
                if (originalHost != null) request.Headers.TryAddWithoutValidation("X-Original-Host", originalHost);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            request.Content.Headers.Remove(h.Key);
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
                {
                    body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    var got = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (var h in response.Headers) got[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in response.Content.Headers) got[h.Key] = string.Join(", ", h.Value);
                    got["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    headersIn = got;
                    if ((int)response.StatusCode >= 400) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = cancel.IsCancellationRequested ? "Aborted" : (e.InnerException ?? e).Message;
            }
            finally
            {
                done = true;
            }
        }

        // With GAME_SERVER set, an http(s) URL goes to that server, keeping its path and query.
        static string Redirect(string address, out string originalHost)
        {
            originalHost = null;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            bool web = address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(server) || !web) return address;
            int start = address.IndexOf("://", StringComparison.Ordinal) + 3;
            int end = address.IndexOfAny(new[] { '/', '?', '#' }, start);
            if (end < 0) end = address.Length;
            originalHost = address.Substring(start, end - start);
            return server.TrimEnd('/') + (end < address.Length && address[end] == '/' ? "" : "/") + address.Substring(end);
        }

        public string url { get; }

        public bool isDone { get { return done; } }

        bool IYieldDone.IsDone { get { return done; } }

        public override bool keepWaiting { get { return !done; } }

        public string error { get { return done ? failure : null; } }

        public byte[] bytes { get { return done && body != null ? body : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public int bytesDownloaded { get { return bytes.Length; } }

        /// <summary>
        /// Unity reports a fraction that grows during the download. Here progress stays 0 until the
        /// whole response is in and then jumps to 1, and bytesDownloaded likewise stays 0 until
        /// then.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }

        public float uploadProgress { get { return done ? 1f : 0f; } }

        public Dictionary<string, string> responseHeaders { get { return done ? headersIn : new Dictionary<string, string>(); } }

        // A new texture on each access, as in Unity.
        public Texture2D texture
        {
            get
            {
                if (!done) return null;
                var tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                return tex;
            }
        }

        /// <summary>
        /// In Unity this texture cannot be read back by scripts. Here it is the same readable
        /// texture that texture gives, a new one on each access.
        /// </summary>
        public Texture2D textureNonReadable { get { return texture; } }

        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

        public void Dispose() { if (!done) cancel.Cancel(); }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }

        public static string EscapeURL(string s, Encoding e) { return HttpUtility.UrlEncode(s, e); }

        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }

        public static string UnEscapeURL(string s, Encoding e) { return HttpUtility.UrlDecode(s, e); }
    }
}
