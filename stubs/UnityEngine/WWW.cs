// Stand-in for the Unity engine's WWW and WWWForm: real HTTP (and file://). The request runs to its
// end when the object is made, so a run repeats. Host names that the code fixes (*.example) are
// pointed at this machine by the setting file stubs/hosts.txt (GAME_HOSTS_FILE overrides its path);
// the host that was asked for goes along in the header X-Original-Host. Without network (GAME_NETWORK=off)
// a request fails as it does on a device without one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static Dictionary<string, string> hosts;

        public string url { get; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public string error { get; private set; }
        /// <summary>
        /// The request has already finished when the constructor returns, so this is true and
        /// progress is 1 from the start, unlike Unity, where WWW downloads in the background and
        /// isDone stays false until it completes.
        /// </summary>
        public bool isDone => true;
        public float progress => 1f;
        public float uploadProgress => 1f;
        public int bytesDownloaded => bytes.Length;
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
        public Texture2D texture { get { var t = new Texture2D(); t.LoadImage(bytes); t.name = url; return t; } }
        public Texture2D textureNonReadable => texture;
        public AudioClip audioClip => new AudioClip { name = url };

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            try { Fetch(postData, headers); }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }

        void Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            var uri = new Uri(url);
            if (uri.IsFile) { bytes = File.ReadAllBytes(uri.LocalPath); return; }
            if (Application.internetReachability == NetworkReachability.NotReachable) { error = "Cannot resolve destination host"; return; }
            Uri target = Resolve(uri);
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
            if (target != uri) request.Headers.TryAddWithoutValidation("X-Original-Host", uri.Authority);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
            using (HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult())
            {
                bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                foreach (var h in response.Headers.Concat(response.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
        }

        /// <summary>Points a host that the code fixes at the address the hosts setting gives for it.</summary>
        internal static Uri Resolve(Uri uri)
        {
            if (hosts == null)
            {
                hosts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string file = Environment.GetEnvironmentVariable("GAME_HOSTS_FILE");
                if (string.IsNullOrEmpty(file)) file = Path.Combine(AppContext.BaseDirectory, "hosts.txt");
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2 && !parts[0].StartsWith("#")) hosts[parts[0]] = parts[1];
                    }
            }
            string target;
            if (!hosts.TryGetValue(uri.Host + ":" + uri.Port, out target) && !hosts.TryGetValue(uri.Host, out target)) return uri;
            var b = new UriBuilder(uri);
            string[] hp = target.Split(':');
            b.Host = hp[0];
            if (hp.Length > 1) b.Port = int.Parse(hp[1]);
            return b.Uri;
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");
        /// <summary>
        /// The version is ignored and nothing is cached here, whereas Unity keeps a versioned cache
        /// and reuses it for a matching version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        /// <summary>
        /// The file name and MIME type are ignored and the bytes go as a Base64 text field in the
        /// url-encoded body, unlike Unity, which sends raw bytes as a multipart form.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
            => AddField(fieldName, Convert.ToBase64String(contents));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }
}
