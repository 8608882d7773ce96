// Stands in for the Unity engine (UnityEngine.Networking): a plain replacement that lets the project's code run outside Unity.
// GET requests read local files (file:// URIs and plain paths) and reach HTTP servers on this machine only
// (localhost / loopback addresses); any other host fails with a connection error. The work runs in the
// background and the request completes in the frame loop.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) : base(request.IsFinished)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; }

        internal override void OnCompleted() => webRequest.Finish();
    }

    /// <summary>Receives the body once the request has finished.</summary>
    public class DownloadHandler : IDisposable
    {
        protected byte[] received = new byte[0];

        public virtual byte[] data => received;
        public virtual string text => Encoding.UTF8.GetString(received);

        internal virtual void Receive(byte[] body) => received = body ?? new byte[0];

        internal virtual void Abort()
        {
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>Writes the body to a file (creating its folder).</summary>
    public sealed class DownloadHandlerFile : DownloadHandler
    {
        private readonly string _path;

        public DownloadHandlerFile(string path)
        {
            _path = path;
        }

        public bool removeFileOnAbort { get; set; }

        public override byte[] data => throw new NotSupportedException("Raw data access is not supported");
        public override string text => throw new NotSupportedException("String access is not supported");

        internal override void Receive(byte[] body)
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(_path));
            if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
            File.WriteAllBytes(_path, body ?? new byte[0]);
        }

        internal override void Abort()
        {
            if (removeFileOnAbort && File.Exists(_path)) File.Delete(_path);
        }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public static Texture2D GetContent(UnityWebRequest www)
        {
            var texture = new Texture2D(1, 1);
            texture.LoadImage(www.downloadHandler.data);
            return texture;
        }
    }

    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        public static AudioClip GetContent(UnityWebRequest www) =>
            AudioClip.FromBytes(Path.GetFileNameWithoutExtension(www.uri.LocalPath), www.downloadHandler.data);
    }

    /// <summary>A bundle from a folder (see AssetBundle) or from a zip file's bytes.</summary>
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        public static AssetBundle GetContent(UnityWebRequest www)
        {
            var uri = www.uri;
            if (uri.IsFile && Directory.Exists(uri.LocalPath)) return AssetBundle.LoadFromFolder(uri.LocalPath);
            var bytes = www.downloadHandler.data;
            return bytes.Length > 0 ? AssetBundle.FromZip(Path.GetFileName(uri.LocalPath), bytes) : null;
        }
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient http = new HttpClient();
        private Task<(long code, byte[] body, string error)> _task;
        private bool _connectionError;

        private UnityWebRequest(string url, DownloadHandler downloadHandler)
        {
            this.url = url;
            this.downloadHandler = downloadHandler;
        }

        public string url { get; }
        public Uri uri => new Uri(Absolute(url));
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError => _connectionError;
        public bool isHttpError => !_connectionError && responseCode >= 400;

        /// <summary>A plain path becomes a file:// URI.</summary>
        private static string Absolute(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.Scheme.Length > 1) return url;
            return new Uri(Path.GetFullPath(url)).AbsoluteUri;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandler());

        internal static UnityWebRequest Get(string uri, DownloadHandler handler) => new UnityWebRequest(uri, handler);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (_task != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its parameters cannot be modified");
            _task = Task.Run(Execute);
            return new UnityWebRequestAsyncOperation(this);
        }

        internal bool IsFinished() => _task != null && _task.IsCompleted;

        private async Task<(long, byte[], string)> Execute()
        {
            Uri target;
            try
            {
                target = uri;
            }
            catch (UriFormatException)
            {
                return (0, null, "Malformed URL");
            }

            if (target.IsFile)
            {
                var path = target.LocalPath;
                // An asset bundle may be a folder (see AssetBundle).
                if (downloadHandler is DownloadHandlerAssetBundle && Directory.Exists(path)) return (200, new byte[0], null);
                if (!File.Exists(path)) return (0, null, "Cannot connect to destination host");
                return (200, await File.ReadAllBytesAsync(path), null);
            }

            // Only loopback hosts are reached in this stub, and any other host fails here with an
            // error. Unity sends requests to any host.
            if ((target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps) || !IsLoopback(target))
                return (0, null, "Cannot resolve destination host");

            try
            {
                using (var response = await http.GetAsync(target))
                {
                    var body = await response.Content.ReadAsByteArrayAsync();
                    var code = (long)response.StatusCode;
                    return (code, body, code >= 400 ? $"HTTP/1.1 {code} {response.ReasonPhrase}" : null);
                }
            }
            catch (HttpRequestException e)
            {
                return (0, null, "Cannot connect to destination host: " + e.Message);
            }
            catch (TaskCanceledException)
            {
                // HttpClient cancels after its default 100-second timeout, while Unity's request
                // has no timeout unless one is set.
                return (0, null, "Request timeout");
            }
        }

        private static bool IsLoopback(Uri target)
        {
            if (target.IsLoopback) return true;
            try
            {
                foreach (var address in Dns.GetHostAddresses(target.DnsSafeHost))
                {
                    if (!IPAddress.IsLoopback(address)) return false;
                }
                return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        internal void Finish()
        {
            var (code, body, failure) = _task.Result;
            responseCode = code;
            error = failure;
            _connectionError = failure != null && code < 400;
            if (downloadHandler == null) return;
            try
            {
                if (_connectionError) downloadHandler.Abort();
                else downloadHandler.Receive(body);
            }
            catch (IOException e)
            {
                _connectionError = true;
                error = e.Message;
            }
        }

        public void Dispose() => downloadHandler?.Dispose();
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => UnityWebRequest.Get(uri, new DownloadHandlerTexture());
    }

    public static class UnityWebRequestMultimedia
    {
        /// <summary>
        /// audioType is ignored in this stub. Unity uses it to choose how the clip is decoded.
        /// </summary>
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) => UnityWebRequest.Get(uri, new DownloadHandlerAudioClip());
    }

    public static class UnityWebRequestAssetBundle
    {
        /// <summary>
        /// version and crc are ignored in this stub. Unity uses the crc to check the downloaded
        /// bundle and the version for caching.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) =>
            UnityWebRequest.Get(uri, new DownloadHandlerAssetBundle());
    }
}
