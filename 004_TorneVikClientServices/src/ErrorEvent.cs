/*
 * Unpacks a pusher:error event into its message and an optional error code.
 */
using System.Collections.Generic;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    class ErrorEvent
    {
        public const string EventName = "pusher:error";

        public ErrorEvent(PusherEvent evt)
        {
            // Unlike the other event readers, Data is cast straight to a dictionary. A null code
            // leaves ErrorCode at its default value.
            var data = (Dictionary<string, object>)evt.Data;
            Message = (string) data["message"];
            if (data["code"] != null)
                ErrorCode = (ErrorCode)data["code"];
        }

        public string Message { get; }
        public ErrorCode ErrorCode { get; }
    }
}
