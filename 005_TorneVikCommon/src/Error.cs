using System;
using System.Net;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// An error raised by the service or the client: a standardized error code, the http status
    /// and a message for the user.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Error
    {
        [ProtoMember(1)]
        public int ErrorCode { get; set; }

        [ProtoMember(2)]
        public HttpStatusCode StatusCode { get; set; }

        [ProtoMember(3)]
        public string Message { get; set; }

        [ProtoMember(4)]
        public string StackTrace { get; set; }

        public Error()
        {
        }

        public Error(int errorCode, string message, HttpStatusCode statusCode = HttpStatusCode.BadRequest, string stackTrace = null)
        {
            ErrorCode = errorCode;
            Message = message;
            StatusCode = statusCode;
            StackTrace = stackTrace;
        }

        public override string ToString()
        {
            return string.Format("Error {0} ({1}): {2}", ErrorCode, (int)StatusCode, Message);
        }
    }
}
