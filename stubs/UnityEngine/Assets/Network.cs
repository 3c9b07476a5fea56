// Stand-in for Unity's UnityWebRequest, its download handlers and WWWForm: only the members this project calls.
// Real HTTP through HttpClient (file:// reads the file); the request runs in the background and the operation
// completes on the main thread when a coroutine (or anyone) polls isDone after the response has arrived.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Unity.Collections;

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient s_client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly string m_method;
        HttpContent m_content;
        Task m_task;
        byte[] m_body;
        UnityWebRequestAsyncOperation m_op;

        public UnityWebRequest(string url, string method) { this.url = url; m_method = method; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        public static UnityWebRequest Post(string uri, WWWForm formData) =>
            new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), m_content = formData.ToContent() };
        public static UnityWebRequest Post(string uri, string postData, string contentType) =>
            new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), m_content = new StringContent(postData, Encoding.UTF8, contentType) };

        public string url { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        long responseCode;
        public ulong downloadedBytes { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_op != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again");
            m_op = new UnityWebRequestAsyncOperation(this);
            m_task = Task.Run(Run);
            return m_op;
        }

        async Task Run()
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    var path = new Uri(url).LocalPath;
                    if (!File.Exists(path)) { Fail(Result.ConnectionError, "Cannot connect to destination host"); return; }
                    m_body = File.ReadAllBytes(path);
                    return;
                }
                using var cts = new CancellationTokenSource();
                if (timeout > 0) cts.CancelAfter(TimeSpan.FromSeconds(timeout));
                using var msg = new HttpRequestMessage(new HttpMethod(m_method), url) { Content = m_content };
                using var resp = await s_client.SendAsync(msg, cts.Token);
                responseCode = (long)resp.StatusCode;
                m_body = await resp.Content.ReadAsByteArrayAsync(cts.Token);
                if (responseCode >= 400) Fail(Result.ProtocolError, $"HTTP/1.1 {responseCode} {resp.ReasonPhrase}");
            }
            catch (OperationCanceledException) { Fail(Result.ConnectionError, "Request timeout"); }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is UriFormatException || e is InvalidOperationException)
            {
                Fail(Result.ConnectionError, "Cannot connect to destination host");
            }
        }

        void Fail(Result r, string e) { result = r; error = e; }

        // Main thread: hands the body to the download handler once the background request has ended.
        internal bool Finished()
        {
            if (m_task == null || !m_task.IsCompleted) return false;
            downloadedBytes = (ulong)(m_body?.Length ?? 0);
            if (result == Result.InProgress)
            {
                result = Result.Success;
                var err = downloadHandler?.Receive(m_body ?? Array.Empty<byte>());
                if (err != null) Fail(Result.DataProcessingError, err);
            }
            else downloadHandler?.Receive(m_body ?? Array.Empty<byte>());
            return true;
        }

        public void Dispose() { downloadHandler?.Dispose(); m_content?.Dispose(); }
    }

    public partial class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest webRequest;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public override bool isDone
        {
            get
            {
                if (!base.isDone && webRequest.Finished()) Complete();
                return base.isDone;
            }
        }
    }

    public abstract partial class DownloadHandler : IDisposable
    {
        byte[] m_data;
        public byte[] data => m_data;
        public string text => m_data == null ? null : Encoding.UTF8.GetString(m_data);
        /// <summary>
        /// Each read builds a new temporary array from the managed body, whereas Unity returns a
        /// view of the handler's own native buffer.
        /// </summary>
        public NativeArray<byte>.ReadOnly nativeData => new NativeArray<byte>(m_data ?? Array.Empty<byte>(), Allocator.Temp).AsReadOnly();
        // Keeps the body; returns an error text when the handler cannot make its object from it.
        internal virtual string Receive(byte[] body) { m_data = body; return null; }
        public void Dispose() { }
    }

    public partial class DownloadHandlerBuffer : DownloadHandler { }

    public partial class DownloadHandlerAssetBundle : DownloadHandler
    {
        /// <summary>
        /// The url and crc are ignored, so no CRC check is made, whereas Unity fails the download
        /// when a nonzero crc does not match.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { }
        public AssetBundle assetBundle { get; private set; }
        internal override string Receive(byte[] body)
        {
            base.Receive(body);
            assetBundle = body.Length > 0 ? AssetBundle.LoadFromMemory(body) : null;
            return assetBundle == null ? "Failed to decompress data for the AssetBundle" : null;
        }
    }

    public partial class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>
        /// The readable flag is ignored here.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get; private set; }
        // Takes the image size from a PNG or JPEG header (ImageConversion.LoadImage); other data gives no texture.
        internal override string Receive(byte[] b)
        {
            base.Receive(b);
            var t = new Texture2D(2, 2);
            if (!t.LoadImage(b) || t.width <= 0 || t.height <= 0) return "Failed to decode texture";
            texture = t;
            return null;
        }
    }

    public partial class DownloadHandlerAudioClip : DownloadHandler
    {
        readonly string m_url;
        readonly AudioType m_type;
        public DownloadHandlerAudioClip(string url, AudioType audioType) { m_url = url; m_type = audioType; }
        public AudioClip audioClip { get; private set; }
        internal override string Receive(byte[] body)
        {
            base.Receive(body);
            audioClip = AudioClip.FromBytes(Path.GetFileNameWithoutExtension(m_url), body, m_type);
            return audioClip == null ? "Failed to decode audio clip" : null;
        }
    }
}

namespace UnityEngine
{
    public partial class WWW { }

    public partial class WWWForm
    {
        readonly List<(string name, byte[] data, string file, string mime)> m_fields = new List<(string, byte[], string, string)>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) =>
            m_fields.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));

        internal HttpContent ToContent()
        {
            var multi = new MultipartFormDataContent();
            foreach (var f in m_fields)
            {
                var part = new ByteArrayContent(f.data);
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
                multi.Add(part, f.name, f.file);
            }
            return multi;
        }
    }
}
