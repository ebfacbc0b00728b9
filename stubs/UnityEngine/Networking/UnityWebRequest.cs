// Stand-in for the Unity engine: UnityWebRequest and its download handlers, over real HTTP (done at once inside Send).
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    /// <summary>
    /// An HTTP request.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        private static HttpClient _client;
        private static string _clientProxy;

        private readonly string _url;

        internal UnityWebRequest(string url, DownloadHandler downloadHandler)
        {
            _url = url;
            this.downloadHandler = downloadHandler;
        }

        /// <summary>
        /// Proxy that every request goes through, such as "http://127.0.0.1:5123"; null sends requests directly.
        /// </summary>
        public static string ProxyAddress { get; set; }

        /// <summary>
        /// Why the request failed (the status line for an HTTP error status); null on success.
        /// </summary>
        public string error { get; private set; }

        /// <summary>
        /// Receives the response body.
        /// </summary>
        public DownloadHandler downloadHandler { get; }

        /// <summary>
        /// Makes a GET request for <paramref name="uri"/>.
        /// </summary>
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandler());

        /// <summary>
        /// Sends the request; it is complete when this returns, and the operation is done.
        /// </summary>
        public AsyncOperation Send()
        {
            try
            {
                using HttpResponseMessage response = Client.Send(new HttpRequestMessage(HttpMethod.Get, _url));
                downloadHandler.Data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    error = $"HTTP/{response.Version} {(int)response.StatusCode} {response.ReasonPhrase}";
                }
            }
            catch (Exception exception)
            {
                error = exception.Message;
            }

            return new AsyncOperation { isDone = true };
        }

        /// <summary>
        /// Releases the request.
        /// </summary>
        public void Dispose()
        {
        }

        private static HttpClient Client
        {
            get
            {
                if (_client == null || _clientProxy != ProxyAddress)
                {
                    _client?.Dispose();
                    _clientProxy = ProxyAddress;
                    var handler = new HttpClientHandler { UseProxy = ProxyAddress != null, Proxy = ProxyAddress == null ? null : new WebProxy(ProxyAddress) };
                    _client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
                }

                return _client;
            }
        }
    }

    /// <summary>
    /// Keeps the body of a response.
    /// </summary>
    public class DownloadHandler
    {
        internal byte[] Data { get; set; } = Array.Empty<byte>();

        /// <summary>
        /// The body as UTF-8 text.
        /// </summary>
        public string text => Encoding.UTF8.GetString(Data);
    }

    /// <summary>
    /// Keeps a response body that is an image.
    /// </summary>
    public class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>
        /// The texture of <paramref name="www"/>'s PNG body, its size read from the image header.
        /// </summary>
        public static Texture2D GetContent(UnityWebRequest www)
        {
            byte[] png = www.downloadHandler.Data;
            return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        }
    }

    /// <summary>
    /// Makes requests for textures.
    /// </summary>
    public static class UnityWebRequestTexture
    {
        /// <summary>
        /// Makes a GET request for the image at <paramref name="uri"/>.
        /// </summary>
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, new DownloadHandlerTexture());
    }
}
