// Stands in for the Unity engine: UnityWebRequest, doing real HTTP with System.Net.Http. The transfer runs on a
// background task; Engine.RunFrame() hands the received bytes to the download handler and then sets isDone.
// Requests go through the proxy named by the http_proxy environment variable, if any; a file:// URL reads the file.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Experimental.Networking
{
    public partial class UnityWebRequest : IDisposable
    {
        private static readonly List<UnityWebRequest> InFlight = new List<UnityWebRequest>();
        private static HttpClient _client;
        private static string _clientProxy;

        private readonly Dictionary<string, string> _requestHeaders = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentQueue<byte[]> _received = new ConcurrentQueue<byte[]>();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private AsyncOperation _operation;
        private volatile bool _transferFinished;
        private string _transferError;
        private long _contentLength = -1;
        private bool _contentLengthReported;
        private string _method;
        private long _uploadedBytes;
        private long _downloadedBytes;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
            disposeDownloadHandlerOnDispose = true;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public string url { get; set; }

        public string method
        {
            get { return _method; }
            set { _method = value.ToUpperInvariant(); }
        }

        public UploadHandler uploadHandler { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public bool disposeDownloadHandlerOnDispose { get; set; }

        public bool isDone { get; private set; }

        public string error { get; private set; }

        public bool isError
        {
            get { return error != null; }
        }

        public long responseCode { get; private set; }

        public ulong uploadedBytes
        {
            get { return (ulong)Interlocked.Read(ref _uploadedBytes); }
        }

        public ulong downloadedBytes
        {
            get { return (ulong)Interlocked.Read(ref _downloadedBytes); }
        }

        public void SetRequestHeader(string name, string value)
        {
            _requestHeaders[name] = value;
        }

        public string GetResponseHeader(string name)
        {
            return _responseHeaders.TryGetValue(name, out var value) ? value : null;
        }

        public AsyncOperation Send()
        {
            // A second Send returns the first operation in this stub, whereas Unity throws
            // InvalidOperationException when a request is sent again.
            if (_operation != null)
            {
                return _operation;
            }
            _operation = new AsyncOperation();
            var message = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null && uploadHandler.data != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.data);
                message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType ?? "application/octet-stream");
            }
            foreach (var header in _requestHeaders)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.Remove(header.Key);
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            lock (InFlight)
            {
                InFlight.Add(this);
            }
            Task.Run(() => Transfer(message));
            return _operation;
        }

        public AsyncOperation SendWebRequest()
        {
            return Send();
        }

        private static HttpClient Client()
        {
            var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            lock (InFlight)
            {
                if (_client == null || proxy != _clientProxy)
                {
                    var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.All };
                    handler.UseProxy = !string.IsNullOrEmpty(proxy);
                    if (handler.UseProxy)
                    {
                        handler.Proxy = new WebProxy(proxy);
                    }
                    _client = new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
                    _clientProxy = proxy;
                }
                return _client;
            }
        }

        private async Task Transfer(HttpRequestMessage message)
        {
            try
            {
                if (message.RequestUri.IsFile)
                {
                    // A file:// URL reads the local file, as the engine does.
                    var bytes = await System.IO.File.ReadAllBytesAsync(message.RequestUri.LocalPath, _cancel.Token);
                    responseCode = 200;
                    _contentLength = bytes.Length;
                    _received.Enqueue(bytes);
                    Interlocked.Add(ref _downloadedBytes, bytes.Length);
                }
                else
                {
                    using (var response = await Client().SendAsync(message, HttpCompletionOption.ResponseHeadersRead, _cancel.Token))
                    {
                        // Here uploadedBytes jumps from 0 to the whole body length once the
                        // response headers arrive; in Unity it counts up while the body is being
                        // sent.
                        Interlocked.Exchange(ref _uploadedBytes, message.Content?.Headers.ContentLength ?? 0);
                        foreach (var header in response.Headers.Concat(response.Content.Headers))
                        {
                            _responseHeaders[header.Key] = string.Join(", ", header.Value);
                        }
                        _contentLength = response.Content.Headers.ContentLength ?? -1;
                        responseCode = (long)response.StatusCode;
                        using (var body = await response.Content.ReadAsStreamAsync(_cancel.Token))
                        {
                            var buffer = new byte[16384];
                            int read;
                            while ((read = await body.ReadAsync(buffer, 0, buffer.Length, _cancel.Token)) > 0)
                            {
                                _received.Enqueue(buffer.Take(read).ToArray());
                                Interlocked.Add(ref _downloadedBytes, read);
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                _transferError = "Request aborted";
            }
            catch (HttpRequestException e)
            {
                _transferError = e.HttpRequestError == HttpRequestError.NameResolutionError ? "Cannot resolve destination host" : "Cannot connect to destination host";
            }
            catch (Exception e)
            {
                _transferError = e.Message;
            }
            _transferFinished = true;
        }

        // Called once per frame by Engine.RunFrame().
        internal static void DeliverFinished()
        {
            UnityWebRequest[] requests;
            lock (InFlight)
            {
                requests = InFlight.ToArray();
            }
            foreach (var request in requests)
            {
                request.Deliver();
            }
        }

        private void Deliver()
        {
            var finished = _transferFinished;
            while (_received.TryDequeue(out var chunk))
            {
                if (downloadHandler != null && !_contentLengthReported && _contentLength >= 0)
                {
                    _contentLengthReported = true;
                    downloadHandler.OnContentLength(_contentLength);
                }
                if (downloadHandler != null && !downloadHandler.OnData(chunk))
                {
                    _cancel.Cancel();
                    finished = true;
                    _transferError = "Request aborted";
                    break;
                }
            }
            if (!finished)
            {
                return;
            }
            lock (InFlight)
            {
                InFlight.Remove(this);
            }
            error = _transferError;
            if (downloadHandler != null)
            {
                downloadHandler.OnComplete();
            }
            isDone = true;
            _operation.isDone = true;
        }

        public void Abort()
        {
            _cancel.Cancel();
        }

        public void Dispose()
        {
            Abort();
            lock (InFlight)
            {
                InFlight.Remove(this);
            }
            if (disposeDownloadHandlerOnDispose && downloadHandler != null)
            {
                downloadHandler.Dispose();
            }
            if (uploadHandler != null)
            {
                uploadHandler.Dispose();
            }
        }
    }
}
