/*
 * Combines several network requests into a single POST to the batching route, then splits the
 * server's reply back out to them. The constructor serializes each request and records its route,
 * method and content as a BatchedRequest, and SerializeRequest serializes that list as the body.
 * When the reply arrives, NetworkRequestFinished deserializes it as a BatchedResponse in a
 * background delegate and hands the i-th payload to the i-th request, so the reply order must
 * match the order the requests were given in. If the body cannot be read as a batch, every request
 * receives the same error.
 */
namespace TorneVik.Client.Services
{
	using global::TorneVik.Common;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	
	public class BatchedNetworkRequest : NetworkRequest
	{
		/// <summary>
		/// One entry per request, in the same order as Requests; this order is what pairs each
		/// request with its slot in the batched reply.
		/// </summary>
		private readonly List<BatchedRequest> _batchedRequests;
		
		private IList<NetworkRequest> Requests { get; }

		/// <summary>
		/// Serializes each request and packs it, in queue order, into one call to the batch route;
		/// a request's own query parameters go after its route, as they would on its own.
		/// </summary>
		public BatchedNetworkRequest(IEnumerable<NetworkRequest> requests)
			: base(NetworkService.Routes[NetworkingRoutes.Batching], null, HttpMethod.Post)
		{
			Requests = new List<NetworkRequest>(requests);
			_batchedRequests = new List<BatchedRequest>();
			foreach (var req in Requests)
			{
				// This must run before Content is read below, because only SerializeRequest fills
				// Content; a base request with no request object leaves it null, so its entry
				// carries null content.
				req.SerializeRequest();
				// Each query key and value is escaped; for example, method "items" with {"q": "a
				// b"} becomes "items?q=a%20b", and a null value gives "q=". Content is copied into
				// a new list, so the entry does not share the request's array.
				_batchedRequests.Add(new BatchedRequest
				{
					MethodName = req.QueryParams == null ? req.MethodName : req.MethodName + "?" + string.Join("&", req.QueryParams.Select(kvp => Uri.EscapeDataString(kvp.Key) + "=" + Uri.EscapeDataString(kvp.Value ?? string.Empty)).ToArray()),
					Method = req.Method,
					Content = req.Content == null ? null : new List<byte>(req.Content)
				});
			}
		}

		[QA(enumeratesTo="Batch Serialized Request - " +
				"Logged when serializing a request for batch sending " +
				"along with the requests")]
		public override void SerializeRequest ()
		{
			// Replaces Content with the serialized list of entries built in the constructor; the
			// inner requests are not serialized again here.
			Content = Serializer.Serialize (_batchedRequests);
			
			// The summary string is only assembled when DEBUG messages are kept; an entry with
			// null content is reported as length 0.
			if (LogManager.Instance.LogLevel <= LogLevel.DEBUG)
			{
				string logString = "Serialized batch request into " + Content.Length + " bytes with requests:\n";
				foreach (BatchedRequest req in _batchedRequests)
				{
					logString += string.Format("\t{0} Content Length {1}\n", req.MethodName, req.Content?.Count ?? 0);
				}
				Logger.Debug(logString);
			}
		}
		
		[QA(enumeratesTo="Batch Response Deserialization Failure - " +
				"Logged when failing to deserialize a response from the server for a batch request. " +
				"If the failure is for the outer batch request, everything will fail. " +
				"If the failure is for a specific individual request, only that request will fail.")]
		public override void NetworkRequestFinished(int httpResponseCode, bool timedOut, int sentLength, byte[] data, int length, Error error, System.Action onFinished = null)
		{
			if (data == null)
			{
				// With no body at all, each request is finished with null data and the same error,
				// and no deserialization runs. The inner calls get no onFinished; only the batch's
				// own callback is invoked.
				foreach (var req in Requests) req.NetworkRequestFinished(httpResponseCode, timedOut, sentLength, null, 0, error);
				onFinished?.Invoke();
				return;
			}
			
			// These locals and the error parameter are shared by the two delegates below: the
			// first writes them, and the second reads them, so it relies on running after the
			// first.
			BatchedResponse batchedResponse = null;
			Response vanillaResponse = null;
			CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(() => 
			{
				try
				{
					batchedResponse = Serializer.Deserialize<BatchedResponse>(data, length);
				}
				catch (System.Exception e)
				{
					// Maybe we failed because the response is not a batched response, but rather a vanilla error response
					try
					{
						// Retrying as a plain Response lets a server error body that is not a
						// batch still pass its Error to every request.
						vanillaResponse = Serializer.Deserialize<Response>(data, length);
						if (vanillaResponse?.Error != null)
						{
							error = vanillaResponse.Error;
						}
					}
					catch (System.Exception)
					{
						Logger.Debug("Failed to deserialize batch response and also failed to deserialize it as a vanilla Response");
					}
					
					// If we didn't get a vanilla response at all, something's wrong and we should log it
					if (vanillaResponse == null)
					{
						// Protobuf bodies are binary, so their text is only written at DEBUG; for
						// other formats the text goes into the warning itself.
						if (Serializer.MimeType == "application/x-protobuf")
						{
							Logger.Warn("BatchedNetworkRequest failed to deserialize buffer of length " + length);
							if (LogManager.Instance.LogLevel <= LogLevel.DEBUG) Logger.Debug("UTF8 version of response was: " + Encoding.UTF8.GetString(data, 0, length));
						}
						else
						{
							Logger.Warn("BatchedNetworkRequest failed to deserialize [" + Encoding.UTF8.GetString(data, 0, length) + "]");
						}
					}
					// Unless a vanilla error response supplied an error, all requests fail with a
					// serialization error.
					if (vanillaResponse?.Error == null) error = new Error(Errors.General.SerializationError.ErrorCode, e.Message, System.Net.HttpStatusCode.BadRequest, e.StackTrace);
				}
			},
			() =>
			{
				// Response i goes to request i. If deserialization failed, batchedResponse is
				// null, so each request gets null data plus the error set above and reports a
				// failure. A null slot with no error is reported as a success.
				for (int i = 0; i < Requests.Count; ++i)
				{
					var req = Requests[i];
					var reqData = batchedResponse?.Data?[i];
					req.NetworkRequestFinished(httpResponseCode, timedOut, sentLength, reqData, reqData?.Length ?? 0, error);
				}
				
				// The batch's own callback fires only after every inner request has been finished.
				onFinished?.Invoke();
			});
		}
	}
}
