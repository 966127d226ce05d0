/*
 * Sends API calls to the server from Unity coroutines. QueueNetworkRequest either sends a request
 * alone or queues it. Flush drains the queue into one request, or into a BatchedNetworkRequest for
 * several, serializes it as background work and then starts DoNetworkRequest. DoNetworkRequest
 * waits for a free concurrency slot and builds the URL and signed headers in the background. It
 * then sends, retries through the heartbeat Reconnect loop when offline, checks the response
 * signature and the server date, and hands the result to the request's NetworkRequestFinished.
 * Initialize must run first, because every send uses BaseUrl and CoroutineRunner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Experimental.Networking;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Provides a queue-based manager for dispatching and responding to async service APIs.
    /// 
    /// This class is expected to be run as a singleton and should be initialized
    /// before use via "NetworkService.Initialize()" in the core start lifecycle.
    /// </summary>
    public static class NetworkService
    {
        /// <summary>
        /// Its value is masked in debug logs. When it is present, GenerateSignatureHeader uses it
        /// instead of the default session token.
        /// </summary>
        internal const string SessionTokenHeaderKey = "X-TorneVik-SessionToken";
        private const string SignatureHeaderKey = "X-TorneVik-Signature";

        /// <summary>
        /// Resolved once, when the class is first used. Its MimeType fills both the Accept and
        /// Content-Type headers of every request.
        /// </summary>
        private static readonly ISerializer Serializer = CommonServiceFactory.GetService<ISerializer>();
        private static readonly ILogger Logger = LogManager.Instance.GetLogger();

        /// <summary>
        /// Filled by QueueNetworkRequest and emptied by Flush, which copies it before clearing so
        /// background work never reads this queue.
        /// </summary>
        private static readonly Queue<NetworkRequest> PendingRequestsForBatch = new Queue<NetworkRequest>();
        /// <summary>
        /// Starts at the local UTC clock and is replaced by each parsable response Date header.
        /// </summary>
        private static ServerDateTime _lastKnownServerTime = DateTime.UtcNow;
        /// <summary>
        /// Used for every TimeOutYieldInstruction: API requests, raw downloads and heartbeats.
        /// </summary>
        internal static float NetworkTimeoutSeconds;

        /// <summary>
        /// Raised either when a request is queued or after its URL and headers are built, depending
        /// on IncludeQueueTimeForRequestHandlers. It is never raised at both points.
        /// </summary>
        public static NetworkRequestStartedHandler NetworkRequestStarted;
        public static NetworkRequestFinishedHandler NetworkRequestFinished;

        /// <summary>
        /// Starts true, so a first successful request raises no ConnectivityChangedEvent.
        /// </summary>
        private static bool _isOnline = true;
        /// <summary>
        /// Set only when AutoFlush is off and a Normal-or-higher request was queued. Update clears
        /// it after flushing.
        /// </summary>
        private static bool _isReadyToFlush;

        /// <summary>
        /// Gets the network status.
        /// </summary>
        /// <value>The network status.</value>
        public static NetworkReachability NetworkStatus
        {
            get
            {
                return Application.internetReachability;
            }
        }

        /// <summary>
        /// Gets or sets the coroutine runner.
        /// </summary>
        /// <value>The coroutine runner.</value>
        private static MonoBehaviour CoroutineRunner { get; set; }

        /// <summary>
        /// Gets the query string.
        /// </summary>
        /// <value>The query string.</value>
        public static string DefaultQueryString { get; private set; }

        /// <summary>
        /// Gets or sets the offline is error flag.
        /// If this flag is set to true then a network service will return an error
        /// immediately instead of reconnecting once it has determined that the device is offline
        /// </summary>
        /// <value><c>true</c> if offline is error; otherwise, <c>false</c>.</value>
        public static bool OfflineIsError { get; set; }

        public static bool IncludeQueueTimeForRequestHandlers { get; set; }

        /// <summary>
        /// Gets or sets the base URL.
        /// </summary>
        /// <value>The base URL.</value>
        private static string BaseUrl { get; set; }

        /// <summary>
        /// Null until BuildDefaultQueryParameters runs. Its entries are copied into every request's
        /// headers and can be overridden by the request's own headers.
        /// </summary>
        internal static Dictionary<string, string> DefaultHeaders { get; set; }

        internal static NetworkingRoutes Routes { get; private set; }

        /// <summary>
        /// Gets or set the maximum size in bytes of an HTTP response to process for a response signature
        /// </summary>
        public static int MaxSizeToCheckSignature { get; set; }

        /// <summary>
        /// Gets or sets whether or not server response signatures should be ignored.
        /// If true, any server response signatures will be ignored.  Note that this should
        /// only be set for TESTING AND DEBUGGING PURPOSES.
        /// </summary>
        public static bool DisableResponseSignatures { get; set; }

        /// <summary>
        /// Gets the aproximate server date and time (UTC)
        /// </summary>
        public static DateTime ApproximateServerTime { get { return _lastKnownServerTime; } }

        /// <summary>
        /// Defaults to 2 and is replaced by Initialize.
        /// </summary>
        private static int _maxNumberOfConcurrentApiRequests = 2;

        public static int MaxNumberOfConcurrentApiRequests
        {
            get { return _maxNumberOfConcurrentApiRequests; }
        }

        /// <summary>
        /// Incremented by DoNetworkRequest once it gets a slot and decremented in its finally
        /// block.
        /// </summary>
        private static int _numberOfConcurrentApiRequests;

        /// <summary>
        /// Defaults set here include OfflineIsError true, which turns off all reconnect loops until
        /// changed. MaxSizeToCheckSignature is set to 5000 bytes. AutoFlush is turned on, so a
        /// NetworkServiceFlusher must start after this call for manual flushing to stick.
        /// </summary>
        internal static void Initialize(string baseUrl, Platform platform, MonoBehaviour coroutineRunner, NetworkingRoutes routes, float timeout, int maxNumberOfConcurrentApiRequests = 2)
        {
            NetworkTimeoutSeconds = timeout;
            MaxSizeToCheckSignature = 5000;
            OfflineIsError = true;
            Routes = routes;
            BaseUrl = baseUrl;
            CoroutineRunner = coroutineRunner;
            UpdateDefaultQueryString();
            AutoFlush = true;
            _maxNumberOfConcurrentApiRequests = maxNumberOfConcurrentApiRequests;
            NetworkDownloadHandler.Init();
        }

        internal static void UpdateDefaultQueryString()
        {
            DefaultQueryString = DeviceInfo.Instance.ToQueryString();
        }

        internal static void BuildDefaultQueryParameters(DeviceUserDto user)
        {
            // Each call replaces the whole dictionary, so a null user leaves it empty. Signing
            // then falls back to the default session token.
            DefaultHeaders = new Dictionary<string, string>();

            if (user != null)
            {
                DefaultHeaders[SessionTokenHeaderKey] = user.SecretKey;
            }
            else
            {
                DefaultHeaders.Remove(SessionTokenHeaderKey);
            }
        }

        /// <summary>
        /// Gets or sets whether requests will be automatically dispatched.  If this flag is set to true
        /// then requests will be immediately processed.  Otherwise they will be queued up and you will need
        /// to call 'Update' to trigger batch dispatching.
        /// </summary>
        public static bool AutoFlush { get; set; }

        /// <summary>
        /// Asynchronously passes the passed delegate into this queue for batch processing and immediately returns.
        /// </summary>
        public static void QueueNetworkRequest(NetworkRequest networkRequest)
        {
            // A null request is logged and dropped, and no started event fires.
            if (networkRequest == null)
            {
                Logger.Warn("null network request....");
                return;
            }

            if (IncludeQueueTimeForRequestHandlers && NetworkRequestStarted != null)
            {
                NetworkRequestStarted(new NetworkRequestStartedEventArgs { Request = networkRequest });
            }

            // Alone requests always go straight out by themselves. A High request skips the queue
            // only when AutoFlush is on and nothing is pending, so it never overtakes queued work.
            // For example, a High request with one lower-priority request already queued is
            // enqueued, and the flush below sends both in one batch.
            if (networkRequest.Priority == NetworkRequestPriority.Alone ||
                (AutoFlush && networkRequest.Priority == NetworkRequestPriority.High &&
                 PendingRequestsForBatch.Count == 0))
            {
                //If we're auto flushing make single requests go immediately
                SendNetworkRequest(networkRequest);
            }
            else
            {
                PendingRequestsForBatch.Enqueue(networkRequest);
                // Requests below Normal stay queued and ride along with the next flush triggered
                // by a higher-priority request.
                if (networkRequest.Priority >= NetworkRequestPriority.Normal)
                {
                    if (AutoFlush)
                    {
                        Flush();
                    }
                    else
                    {
                        _isReadyToFlush = true;
                    }
                }
            }
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public static void Update()
        {
            if (_isReadyToFlush)
            {
                Flush();
                // Flush does not read the flag, so clearing it afterwards loses nothing. Requests
                // queued by later calls set it again.
                _isReadyToFlush = false;
            }
        }

        private static void Flush()
        {
            //Flush the queues and build a batch network request to be dispatched
            NetworkRequest batchNetworkRequest = null;
            // Copying before clearing means requests queued while the background build runs go
            // into the next batch, not this one.
            var requestsForBatch = new Queue<NetworkRequest>(PendingRequestsForBatch);
            PendingRequestsForBatch.Clear();
            CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(() =>
            {
                // The request is serialized off the main thread, and the coroutine is started only
                // in the completion callback.
                batchNetworkRequest = BuildBatchNetworkRequest(requestsForBatch);
                batchNetworkRequest.SerializeRequest();
            }, () =>
            {
                EnqueueNetworkRequest(batchNetworkRequest);
            });
        }

        /// <summary>
        /// Gets a value indicating whether this instance has network connectivity.
        /// </summary>
        /// <value><c>true</c> if this instance has network connectivity; otherwise, <c>false</c>.</value>
        public static bool HasNetworkConnectivity { get { return NetworkStatus != NetworkReachability.NotReachable; } }

        /// <summary>
        /// Gets the session token header.
        /// </summary>
        /// <value>The session token header.</value>
        internal static string SessionTokenHeader
        {
            // Null when no default headers exist or no session token was stored.
            get
            {
                string value = null;
                if (DefaultHeaders != null)
                {
                    DefaultHeaders.TryGetValue(SessionTokenHeaderKey, out value);
                }

                return value;
            }
        }

        internal static string GetQueryString(NetworkRequest networkRequest)
        {
            // A fresh GUID nonce makes every request URL unique. With DefaultQueryString "a=1" and
            // params {x: "b c"}, the result is "a=1&c_nonce=<guid>&x=b%20c". Null values become
            // empty strings.
            string queryString = string.Format("{0}&c_nonce={1}", DefaultQueryString, Guid.NewGuid());
            if (networkRequest.QueryParams != null)
            {
                queryString += "&" +
                               string.Join("&",
                                   networkRequest.QueryParams.Select(
                                       kvp =>
                                           string.Format("{0}={1}", Uri.EscapeDataString(kvp.Key),
                                               Uri.EscapeDataString(kvp.Value ?? string.Empty))).ToArray());
            }
            return queryString;
        }

        /// <summary>
        /// Downloads the raw content.
        /// </summary>
        /// <returns>The raw content.</returns>
        /// <param name="url">URL.</param>
        /// <param name="handler">Handler.</param>
        public static IEnumerator DownloadRawContent(string url, Action<byte[]> handler)
        {
            // Retries without limit while ShouldReconnect holds. Otherwise the handler gets the
            // downloaded bytes, or null on any error.
            while (true)
            {
                using (var webRequest = UnityWebRequest.Get(url))
                {
                    var timeout = new TimeOutYieldInstruction(webRequest, NetworkTimeoutSeconds);
                    webRequest.Send();
                    yield return timeout;

                    Error error;
                    if (ShouldReconnect(webRequest, out error))
                    {
                        Logger.Warn("We appear to be offline; reconnecting...");
                        yield return CoroutineRunner.StartCoroutine(Reconnect());
                        Logger.Warn("Reconnected, will try request again...");
                        continue;
                    }

                    handler(error == null ? webRequest.downloadHandler.data : null);
                    break;
                }
            }
        }

        /// <summary>
        /// Checks if we are connected to the internet
        /// </summary>
        private static bool IsOnline
        {
            get { return _isOnline; }
            set
            {
                // The event is raised only on a real change, so repeated offline or online marks
                // from many requests raise it once.
                if (_isOnline != value)
                {
                    _isOnline = value;
                    DomainEvents.Raise(new ConnectivityChangedEvent { IsOnline = _isOnline });
                }
            }
        }

        private static IEnumerator Reconnect()
        {
            // Polls the heartbeat endpoint until it answers with success. It waits for device
            // reachability before each try and pauses one second after each failure, and it never
            // gives up. It does not set IsOnline; the retried request does that.
            var urlString = string.Format("{0}/heartbeat", BaseUrl);
            while (true)
            {
                // Wait for the user to have some sort of network connectivity
                yield return new WaitWhile(() => !HasNetworkConnectivity);

                using (var webRequest = UnityWebRequest.Get(urlString))
                {
                    var timeout = new TimeOutYieldInstruction(webRequest, NetworkTimeoutSeconds);
                    webRequest.Send();
                    yield return timeout;

                    var error = GetNetworkError(webRequest);
                    if (error == null)
                    {
                        var depingResult = webRequest.downloadHandler.text; //heartbeat (deping) api don't use serializer
                        // Plain text matching: a body such as {"IsSuccess":true,"Error":null}
                        // passes, but the same body with a space after either colon fails.
                        if (depingResult != null && depingResult.Contains("\"Error\":null") &&
                            depingResult.Contains("\"IsSuccess\":true"))
                        {
                            // Leaving here skips the one-second pause that follows failed tries.
                            break;
                        }
                    }
                }

                // Just in case we failed, wait a second before trying heartbeat again
                yield return new WaitForSeconds(1.0f);
            }
        }

        private static IEnumerator DoNetworkRequest(NetworkRequest networkRequest)
        {
            // Yields one frame per check. Coroutines resume on the main thread one at a time, so
            // no other request can take the slot between this check and the increment.
            while (_numberOfConcurrentApiRequests >= MaxNumberOfConcurrentApiRequests)
            {
                yield return null;
            }
            _numberOfConcurrentApiRequests++;
            if (LogManager.Instance.LogLevel <= LogLevel.Debug)
            {
                Logger.Debug(string.Format("{0} API requests running...", _numberOfConcurrentApiRequests));
            }
            // The finally block gives the slot back whether the request completes or throws.
            try
            {
                string urlString = null;
                string queryString = null;
                Dictionary<string, string> headers = null;

                var backgroundWork = CommonServiceFactory.GetService<BackgroundWork>();
                var isBuildingRequest = true;

                // Headers are merged in order: serializer MIME types, then default headers, then
                // the request's own headers, each able to override the last. The signature is
                // added after all of them. The query string and its nonce are built once, so
                // retries reuse the same URL and signature.
                backgroundWork.ScheduleBackgroundWork(() =>
                {
                    queryString = GetQueryString(networkRequest);

                    urlString = string.Format("{0}/{1}?{2}", BaseUrl, networkRequest.MethodName,
                        queryString);

                    headers = new Dictionary<string, string>
                    {
                        { "Accept", Serializer.MimeType },
                        { "Content-Type", Serializer.MimeType }
                    };

                    // Add the default headers
                    if (DefaultHeaders != null)
                    {
                        foreach (var kvp in DefaultHeaders)
                        {
                            headers[kvp.Key] = kvp.Value;
                        }
                    }

                    // Finally, add any of the custom headers passed in
                    if (networkRequest.Headers != null)
                    {
                        foreach (var kvp in networkRequest.Headers)
                        {
                            headers[kvp.Key] = kvp.Value;
                        }
                    }

                    //add the signature for the request
                    headers[SignatureHeaderKey] = GenerateSignatureHeader(networkRequest, queryString,
                        networkRequest.Content, networkRequest.Content?.Length ?? 0);

                    if (LogManager.Instance.LogLevel <= LogLevel.Debug)
                    {
                        Logger.Debug(
                            $"Sending Request {networkRequest.Method} {urlString}\n" +
                            $"size:{networkRequest.Content?.Length ?? 0}\n" +
                            $"headers{string.Join("\n", headers.Select(kvp => $"{kvp.Key}:{(kvp.Key == SessionTokenHeaderKey ? "****" : kvp.Value)}").ToArray())}");
                    }
                }, () =>
                {
                    isBuildingRequest = false;
                });

                // Polls each frame until the completion callback reports that the URL and headers
                // are ready.
                yield return new WaitWhile(() => isBuildingRequest);

                //Fire event for start network request here when we are not considering the queue time 
                //in total time taken by the request
                if (!IncludeQueueTimeForRequestHandlers && NetworkRequestStarted != null)
                {
                    NetworkRequestStarted(new NetworkRequestStartedEventArgs { Request = networkRequest });
                }

                // Counts timeouts across all attempts of this request. Three retries are allowed,
                // so with numTimeouts reaching 1, 2 and 3 the request goes again, and a fourth
                // timeout gives up.
                var numTimeouts = 0;
                //This network request while loop is to reconnect network request after
                //network request reconnect, no need to repeat all above steps, start from below steps.
                while (true)
                {
                    //Check the state of network
                    while (!OfflineIsError && !HasNetworkConnectivity)
                    {
                        // Reached only when OfflineIsError is false and the device reports no
                        // reachability. The heartbeat loop must succeed before any send.
                        IsOnline = false;
                        yield return CoroutineRunner.StartCoroutine(Reconnect());
                    }

                    //This handler downloads the web request bytes
                    var downloadHandler = NetworkDownloadHandler.CheckoutHandler();

                    //Create the network request
                    using (var webRequest = new UnityWebRequest(urlString, networkRequest.Method.ToString()))
                    {
                        Error error;
                        //This handler uploads the content in the network request (if there is any)
                        if (networkRequest.Content != null)
                        {
                            // An empty payload is sent without an upload handler and only logged.
                            if (networkRequest.Content.Length == 0)
                            {
                                Logger.Warn("Attempting to send 0 byte payload in request to " + networkRequest.MethodName);
                            }
                            else
                            {
                                webRequest.uploadHandler = new UploadHandlerRaw(networkRequest.Content);
                            }
                        }

                        //The downloadHandler is checked out from the pool
                        webRequest.disposeDownloadHandlerOnDispose = false;
                        // Because the handler is not disposed with the request, the using block
                        // leaves the pooled handler alive. Its content can then be read and the
                        // handler returned afterwards.
                        webRequest.downloadHandler = downloadHandler;

                        //Add all of our headers to the request
                        foreach (var kvp in headers)
                        {
                            // A header with an empty key or value is skipped, for example a null
                            // session token taken from a user's SecretKey.
                            if (string.IsNullOrEmpty(kvp.Key) || string.IsNullOrEmpty(kvp.Value))
                            {
                                Logger.Warn($"Empty header pair {kvp.Key}={kvp.Value}");
                                continue;
                            }
                            webRequest.SetRequestHeader(kvp.Key, kvp.Value);
                        }

                        //Start the request and worry about the result later
                        var timeout = new TimeOutYieldInstruction(webRequest, NetworkTimeoutSeconds);
                        webRequest.Send();
                        yield return timeout;

                        if (ShouldReconnect(webRequest, out error))
                        {
                            Logger.Warn("We appear to be offline; reconnecting...");
                            IsOnline = false;
                            yield return CoroutineRunner.StartCoroutine(Reconnect());
                            Logger.Warn("Reconnected, will try request again...");
                            // Every path that leaves this attempt, retry or finish, returns the
                            // handler before the next attempt checks out a new one.
                            NetworkDownloadHandler.ReturnHandler(downloadHandler);
                            continue;
                        }

                        // This second check allows us to handle what to do in non-offline timeout scenarios
                        if (timeout.TimedOut && !OfflineIsError)
                        {
                            // This branch applies only when OfflineIsError is false.
                            IsOnline = false;
                            // retry before giving up
                            if (++numTimeouts <= 3)
                            {
                                Logger.Warn($"Request for {networkRequest.MethodName} timed out; retrying...");
                                NetworkDownloadHandler.ReturnHandler(downloadHandler);
                                continue;
                            }
                            Logger.Warn($"Request for {networkRequest.MethodName} timed out; giving up permanently");
                        }
                        else
                        {
                            // Any completed exchange counts as online here, including server error
                            // responses.
                            IsOnline = true;
                        }

                        if (LogManager.Instance.LogLevel <= LogLevel.Debug)
                        {
                            Logger.Debug(
                                $"Finish sending {urlString}\nTotal time {timeout.TotalTime}\nsize:{downloadHandler.ReceivedLength}");
                        }

                        // These values are read before the signature check, which may replace
                        // content with null.
                        var content = downloadHandler.ReceivedContent;
                        var length = downloadHandler.ReceivedLength;

                        // Check the server time and adjust our time if need be (web request headers are always UTC).
                        DateTime serverDate;
                        // A missing or unparsable Date header leaves the last known server time
                        // unchanged.
                        if (DateTime.TryParse(webRequest.GetResponseHeader("Date"), out serverDate))
                        {
                            _lastKnownServerTime = serverDate.ToUniversalTime();
                        }

                        // Responses longer than MaxSizeToCheckSignature are not checked. With the
                        // default 5000, a 6000-byte response is accepted unsigned.
                        if (!DisableResponseSignatures && length <= MaxSizeToCheckSignature)
                        {
                            //Ensure the response signature is valid if we have a content length less than the configured max length
                            var isCheckingSignature = true;
                            var responseSignature = webRequest.GetResponseHeader(SignatureHeaderKey);

                            backgroundWork.ScheduleBackgroundWork(() =>
                            {
                                // The response is signed over the same method, name and query
                                // string as the request, but with the response body. A mismatch on
                                // an otherwise good response turns it into an error with null
                                // content.
                                if (error == null && responseSignature !=
                                    GenerateSignatureHeader(networkRequest, queryString, content, length))
                                {
                                    error = Errors.General.ResponseSignatureValidationFailed;
                                    content = null;
                                }
                            }, () =>
                            {
                                isCheckingSignature = false;
                            });
                            yield return new WaitWhile(() => isCheckingSignature);
                        }

                        //Wait for the callback to finish and then we can return our download handler to the pool
                        var isFinishing = true;

                        // The second argument is false only when the request timed out.
                        networkRequest.NetworkRequestFinished((int)webRequest.responseCode, error != Errors.General.NetworkRequestTimedOut,
                            networkRequest.Content?.Length ?? 0, content, length,
                            error, () => { isFinishing = false; });

                        // Content comes from the pooled handler, so the handler goes back to the
                        // pool only after the callback signals it is done.
                        yield return new WaitWhile(() => isFinishing);
                        NetworkDownloadHandler.ReturnHandler(downloadHandler);
                        break;
                    }
                }
            }
            finally
            {
                _numberOfConcurrentApiRequests--;
                if (LogManager.Instance.LogLevel <= LogLevel.Debug)
                {
                    Logger.Debug(string.Format("{0} API requests running", _numberOfConcurrentApiRequests));
                }
            }
        }

        private static void SendNetworkRequest(NetworkRequest networkRequest)
        {
            // Serialization runs as background work, and the coroutine is started in the
            // completion callback.
            CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(networkRequest.SerializeRequest, () =>
            {
                EnqueueNetworkRequest(networkRequest);
            });
        }

        private static void EnqueueNetworkRequest(NetworkRequest networkRequest)
        {
            CoroutineRunner.StartCoroutine(DoNetworkRequest(networkRequest));
        }

        /// <summary>
        /// Builds the signature that is sent with requests and compared against responses. The
        /// encrypted flag comes from the request's encrypted header. bool.TryParse accepts values
        /// such as "true" or "True", and anything else leaves it false. The signing key is derived
        /// from the stored session token, or from the default one when there is none.
        /// </summary>
        private static string GenerateSignatureHeader(NetworkRequest networkRequest, string queryparams, byte[] content, int length)
        {
            var encrypted = false;
            if (networkRequest.Headers?.ContainsKey(CommonConstants.Api.EncryptedHeaderKey) == true)
            {
                bool.TryParse(networkRequest.Headers[CommonConstants.Api.EncryptedHeaderKey], out encrypted);
            }

            var message = RequestSigningUtility.BuildMessageString(networkRequest.Method.ToString(),
                networkRequest.MethodName, queryparams, encrypted, content, 0, length);

            string sessionToken;
            if (DefaultHeaders == null || !DefaultHeaders.TryGetValue(SessionTokenHeaderKey, out sessionToken))
            {
                sessionToken = RequestSigningUtility.GetDefaultSessionToken();
            }

            var secretKey = RequestSigningUtility.DeriveSigningKey(sessionToken);
            var signature = RequestSigningUtility.ComputeSignature(secretKey, message);

            return signature;
        }

        private static NetworkRequest BuildBatchNetworkRequest(Queue<NetworkRequest> requests)
        {
            // A single request is sent as itself instead of being wrapped in a batch.
            if (requests.Count == 1)
            {
                return requests.Dequeue();
            }
            NetworkRequest batchNetworkRequest = new BatchedNetworkRequest(requests);
             return batchNetworkRequest;
        }

        /// <summary>
        /// Converts a byte array to a hex formatted hash
        /// </summary>
        /// <param name="ba"></param>
        public static string ByteArrayToString(byte[] ba)
        {
            // Each byte becomes two lowercase hex digits, so {0x0A, 0xFF} gives "0aff". A null
            // array throws NullReferenceException at ba.Length.
            StringBuilder hex = new StringBuilder(ba.Length * 2);

            foreach (var b in ba)
            {
                hex.Append(string.Format("{0:x2}", b));
            }

            return hex.ToString();
        }

        /// <summary>
        /// Returns true if the request should be re-tried due to a loss
        /// of connectivity
        /// </summary>
        private static bool ShouldReconnect(UnityWebRequest webRequest, out Error error)
        {
            // Any error is logged. A retry is asked for only when OfflineIsError is false and the
            // error is neither maintenance nor a server error, so with OfflineIsError true nothing
            // is retried.
            error = GetNetworkError(webRequest);
            if (error != null)
            {
                Logger.Warn(error == Errors.General.NetworkRequestTimedOut
                    ? $"Request to {webRequest.url} timed out"
                    : $"Network Error {webRequest.responseCode}: {webRequest.error}");
                return !OfflineIsError && error != Errors.General.Maintenance &&
                       error != Errors.General.InternalServerError;
            }
            return false;
        }

        /// <summary>
        /// Processes error state of network request and returns an Error object
        /// </summary>
        private static Error GetNetworkError(UnityWebRequest webRequest)
        {
            //we timed out on the request
            if (!webRequest.isDone)
            {
                // An unfinished request counts as a timeout, and this check runs before the status
                // code is read.
                return Errors.General.NetworkRequestTimedOut;
            }

            //Special case for maintenance mode
            if (webRequest.responseCode == 569)
            {
                // Code 569 is checked before the 500-and-above case because it would otherwise
                // count as a server error.
                return Errors.General.Maintenance;
            }

            if (webRequest.responseCode >= 500)
            {
                return Errors.General.InternalServerError;
            }

            //Otherwise check for a general network error
            var isNetworkError = webRequest.isError;
            // A request error with response code 0, or a device with no reachability, is a
            // networking error. An HTTP error such as 404 from a reachable device returns null and
            // reaches the callback.
            var noNetworkInfo =
                (isNetworkError && webRequest.responseCode == 0) ||
                Application.internetReachability == NetworkReachability.NotReachable;

            if (noNetworkInfo)
            {
                return Errors.General.NetworkingError;
            }

            return null;
        }
    }
}
