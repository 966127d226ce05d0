/*
 * Reads the socket id from the connection_established event that Connection handles.
 */
using System.Collections.Generic;
using MiniJSON;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    class ConnectionEstablishedEvent
    {
        public const string EventName = "pusher:connection_established";

        public ConnectionEstablishedEvent(PusherEvent evt)
        {
            // Data arrives as JSON text. A missing socket_id key throws KeyNotFoundException.
            var data = (Dictionary<string, object>)Json.Deserialize((string)evt.Data);
            SocketId = (string)data["socket_id"];
        }
        public string SocketId { get; }
    }
}
