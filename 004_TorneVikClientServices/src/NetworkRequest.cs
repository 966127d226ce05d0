namespace TorneVik.Client.Services
{
	using global::TorneVik.Common;

    using System;
    using System.Collections.Generic;
    using System.Text;
    
    public class NetworkRequest
    {
        /// <summary>
        /// The request object to serialize; when it is null, SerializeRequest leaves Content
        /// untouched.
        /// </summary>
        private readonly Request _request;

        public NetworkRequest(string methodName, System.Action<Response> callback, HttpMethod method = HttpMethod.GET, Request request = null, NetworkRequestPriority priority = NetworkRequestPriority.High, Dictionary<string, string> headers = null, Dictionary<string, string> queryParams = null, bool obfuscated = false)
        {
            this.MethodName = methodName;
            this.Method = method;
            this._request = request;
            this.Headers = headers;
            this.Priority = priority;
            // A new GUID per request, passed as RequestId in the finished event so listeners can
            // tell requests apart.
            Id = Guid.NewGuid().ToString();
            this.QueryParams = queryParams;
            CompletionHandler = callback;
            this.Obfuscated = obfuscated;
           
            if (this.Obfuscated)
            {
                // The caller's headers dictionary is written to directly, so the flag also appears
                // in the dictionary that was passed in.
                if (this.Headers == null)
                {
                    this.Headers = new Dictionary<string, string>();
                }
                this.Headers[CommonConstants.Api.EncryptedHeaderKey] = "true";
            }
        }
		
        public string Id { get; private set; }
        public NetworkRequest DependsOn { get; set; }
        public NetworkRequestPriority Priority { get; set; }
		
        public Dictionary<string, string> Headers { get; protected set; }

        public Dictionary<string, string> QueryParams { get; set; }
        public object ResponseData { get; protected set; }
        public string MethodName { get; protected set; }
        public HttpMethod Method { get; protected set; }

        protected bool Obfuscated { get; }

        protected static readonly ILogger Logger = LogManager.Instance.GetLogger();
        /// <summary>
        /// Resolved once when the type is first used, so the serializer and its MimeType are the
        /// same for every request.
        /// </summary>
        protected static readonly ISerializer Serializer =  CommonServiceFactory.GetService<ISerializer>();

		private Action<Response> CompletionHandler { get; }
        internal void OnComplete(Response response)
        {
            // A null response is treated as a networking failure, so the callback always receives
            // a non-null Response.
            if (response == null)
            {
                Logger.Debug("Null network response - probably offline?");
                response = Response.Failure(Errors.General.NetworkingError);
            }
           
            if (response.Error != null)
            {
                Logger.Warn("Error for request to " + MethodName + ": " + response.Error);
            }

            // Exceptions from the callback are logged and swallowed so they do not escape into the
            // caller that finished the request. In the batch loop, an escaping exception would
            // leave the later requests unfinished.
            try
            {
                CompletionHandler?.Invoke(response);
            }
            catch (Exception e)
            {
                Logger.Error("Exception was thrown by network response handler: " + e);
            }
        }
		


		public byte[] Content { get; protected set; }
		
		/// <summary>
		/// Takes the data of the request and shoves it into (and possibly compresses) the content ByteBuffer
		/// </summary>
		public virtual void SerializeRequest()
		{
			if (_request != null)
			{
                if (Obfuscated)
                {
                    using (var serOut = new ObfuscatedStream())
                    {
                        Serializer.Serialize(serOut, _request);
                        Content = serOut.ToArray();
                    }
                }
				
					
				else
				{
					Content = Serializer.Serialize(_request);
				}
				
				
				// Priority Alone suppresses this error log, as the message suggests for requests
				// that must not be batched.
				if (Content.Length == 0 && this.Priority != NetworkRequestPriority.Alone)
				{
 					var logString = new StringBuilder();
					logString.AppendFormat ("Request to {0} {1} has an empty " +
                            "request object, which will turn into null if it gets " +
                            "batched; consider setting Priority to Alone or " +
                            "changing code to not send this request.",
                            Method,
                            MethodName);
 					Logger.Error (logString.ToString());
				}
			}
		}

		/// <summary>
		/// Handles the response for a network request
		/// </summary>
		/// <param name="httpResponseCode">The HTTP response code returned by the server</param>
		/// <param name="data">Response data.  Will be null if the request couldn't reach the server</param>
		/// <param name="length">Length of the response data</param>
		/// <param name="error">Optional WBError that may have occurred creating a valid network request</param>
		[QA(enumeratesTo="Network Request Finished - " +
				"Logged when a request to the server finishes. " +
				"This message includes what the request is, " +
				"what its response is, and how long it took to complete. " +
				"Can be batched.")]
        public virtual void NetworkRequestFinished(int httpResponseCode, bool timedOut, int sentLength, byte[] data, int length, Error error, System.Action onFinished = null)
        {
            if (data == null)
            {
                // With no reply body, the request finishes at once, as a success when no error was
                // given. Batched requests whose slot came back null reach this path too.
                OnComplete(error == null ? Response.Success() : Response.Failure(error));
                onFinished?.Invoke();
                return;
            }
			else
			{
				// The delegate is copied to a local so that a subscriber removed between the check
				// and the call cannot cause a null invocation. The event is only raised when there
				// is a reply body.
				var networkRequestFinished = NetworkService.NetworkRequestFinished;
                // If there are no event subscribers, don't bother creating the event args.
				if (networkRequestFinished != null)
				{
					var networkResult = new NetworkRequestFinishedEventArgs
                    {
                        RequestId = Id,
                        PayloadLength = length,
                        TimedOut = timedOut,
                        SentLength = sentLength,
                        HttpStatusCode = httpResponseCode,
						Payload = data
					};
					
					networkRequestFinished?.Invoke(networkResult);
				}
            }

            // The two delegates share response and error: the first writes them and the second
            // reads them, so it relies on running after the first.
            Response response = null;
			CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(() => 
            {

                try
                {
                    // The length check comes first, so data[1] is only read when two bytes exist;
                    // this exact payload is mapped to success without running the deserializer.
                    if (length == 2 && data[0] == 10 && data[1] == 0) //X-protobuf vanilla successful response
                    {
                        response = Response.Success();
                    }
                    else if (Obfuscated)
                    {
                        using (var deObStream = new ObfuscatedStream(data, 0, length))
                            response = Serializer.Deserialize<Response>(deObStream);
                    }

                    else
                    {
                        response = Serializer.Deserialize<Response>(data, length);
                    }
                }
                catch (Exception e)
                {
                    // Protobuf payloads are binary, so only their length is logged; text formats
                    // are logged in full.
                    if (Serializer.MimeType == "application/x-protobuf")
                    {
                        Logger.Warn("Failed to deserialize buffer of length " + length);
                    }
                    else
                    {
                        Logger.Warn("Failed to deserialize [" + Encoding.UTF8.GetString(data, 0, length) + "]");
                    }

                    // Reassigning the error parameter lets the completion delegate see the
                    // failure.
                    error = new Error(Errors.General.SerializationError.ErrorCode, e.Message, System.Net.HttpStatusCode.BadRequest, e.StackTrace);
                }
            },
            () =>
            {
                // Response stays null only if the deserializer returned null without throwing, and
                // that case becomes a networking error.
                if (response == null && error == null)
                {
                    error = Errors.General.NetworkingError;
                }

                // Any error, including one passed in along with a body, takes precedence over a
                // deserialized response.
                OnComplete(error == null ? response : Response.Failure(error));
                onFinished?.Invoke();
            });
        }
    }

    /// <summary>
    /// Follows the same flow as the base class, but the body is read as Response&lt;T&gt; so the
    /// callback can receive a typed payload.
    /// </summary>
    public class NetworkRequest<T> : NetworkRequest
    {
        public NetworkRequest(string methodName, System.Action<Response> callback, HttpMethod method, Request request, NetworkRequestPriority priority = NetworkRequestPriority.High, Dictionary<string, string> headers = null, Dictionary<string, string> queryParams = null, bool obfuscated = false)
            : base(methodName, callback, method, request, priority, headers, queryParams, obfuscated)
        {
        }

		public override void NetworkRequestFinished(int httpResponseCode, bool timedOut, int sentLength, byte[] data, int length, Error error, Action onFinished = null)
        {
            if (data == null)
            {
                OnComplete(error == null ? Response.Success() : Response.Failure(error));
                onFinished?.Invoke();
                return;
            }
			else
			{
				var networkRequestFinished = NetworkService.NetworkRequestFinished;
				if (networkRequestFinished != null)
				{
					var networkResult = new NetworkRequestFinishedEventArgs
    				{
				    	 RequestId = Id,
				    	 PayloadLength = length,
				         TimedOut = timedOut,
				    	 SentLength = sentLength,
				    	 HttpStatusCode = httpResponseCode,
                         Payload = data
				    };

					networkRequestFinished?.Invoke(networkResult);
				}
            }

			Response response = null;
			CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(() => 
            {

                try
                {
                    // The fixed two-byte payload yields a plain, untyped success rather than a
                    // Response<T>.
                    if (length == 2 && data[0] == 10 && data[1] == 0) //X-protobuf vanilla successful response
                    {
                        response = Response.Success();
                    }
                    else if (Obfuscated)
                    {
                        using (var deObStream = new ObfuscatedStream(data, 0, length))
                            response = Serializer.Deserialize<Response<T>>(deObStream);
                    }
                    else
                    {
                        response = Serializer.Deserialize<Response<T>>(data, length);
                    }
                }
                catch (Exception e)
                {
                    // Retrying as a plain Response lets an error body without the typed payload
                    // still bring the server's Error to the callback; a serialization error is set
                    // only when both reads fail.
                    try
                    {
                        response = Serializer.Deserialize<Response>(data, length);
                    }
                    catch (Exception)
                    {
                        // Log as a warning because we'll still create a valid
                        // error object that the callback can use.
                        Logger.Warn($"Failed to deserialize for request {Method} to {MethodName} for type {typeof(T)} due to {e.Message}");

                        // The raw text is only decoded and logged at DEBUG or lower.
                        if (LogManager.Instance.LogLevel <= LogLevel.DEBUG)
                        {
                            Logger.Debug($"The raw response that failed to deserialize as UTF8 was: [{Encoding.UTF8.GetString(data, 0, length)}]");
                        }

                        error = new Error(Errors.General.SerializationError.ErrorCode, e.Message, System.Net.HttpStatusCode.BadRequest, e.StackTrace);
                    }
                }
            },
            () =>
            {
                if (response == null && error == null)
                {
                    error = Errors.General.NetworkingError;
                }

                // Errors are wrapped with Failure<T>, which keeps the typed response shape for the
                // callback.
                OnComplete(error == null ? response : Response.Failure<T>(error));
                onFinished?.Invoke();
            });
        }
    }
}
