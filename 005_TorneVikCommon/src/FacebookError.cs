using System;
using System.Net;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// FacebookError is a type of Error that should be raised within the service for Facebook specific failure states
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class FacebookError : Error
    {
        #region Property Declarations

        /// <summary>
        /// The id of the facebook error
        /// </summary>
        [ProtoMember(1)]
        public int FacebookErrorCode { get; set; }

        #endregion

        #region Construction

        /// <summary>
        /// For serializer use only
        /// </summary>
        [Obsolete("For serializer use only")]
        public FacebookError()
        {
        }

        /// <summary>
        /// Create a new instance which defaults to an error
        /// </summary>
        /// <param name="errorCode">the standardized internal error code</param>
        /// <param name="errorMessage">The message to the user telling them what went wrong</param>
        /// <param name="facebookErrorCode">the code of the error</param>
        /// <param name="httpCode">The http status code.  @default 400 Bad Request</param>
        public FacebookError(int errorCode, string errorMessage, int facebookErrorCode, HttpStatusCode httpCode = HttpStatusCode.BadRequest) : base(errorCode, errorMessage, httpCode, null)
        {
            // Stored apart from the base error code, so a caller can carry both the internal code
            // and the code Facebook returned; with proto member 1 it is part of the wire contract,
            // and renumbering it breaks existing payloads.
            FacebookErrorCode = facebookErrorCode;
        }
        #endregion
    }
}
