using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// General errors, with codes from 1001.
    /// </summary>
    public static class General
    {
        public static readonly Error NetworkingError = new Error(1001, "Could not reach the server.", HttpStatusCode.ServiceUnavailable);
        public static readonly Error NetworkRequestTimedOut = new Error(1002, "The request timed out.", HttpStatusCode.RequestTimeout);
        public static readonly Error Maintenance = new Error(1003, "The server is down for maintenance.", HttpStatusCode.ServiceUnavailable);
        public static readonly Error InternalServerError = new Error(1004, "The server failed to handle the request.", HttpStatusCode.InternalServerError);
        public static readonly Error ResponseSignatureValidationFailed = new Error(1005, "The response signature is not valid.", HttpStatusCode.BadRequest);
        public static readonly Error SerializationError = new Error(1006, "The data could not be read.", HttpStatusCode.BadRequest);
        public static readonly Error UserCancelledOperation = new Error(1007, "The operation was cancelled.", HttpStatusCode.BadRequest);
    }
}
