using System.Collections.Generic;
using MiniJSON;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// One message from the socket: {"event": ..., "channel": ..., "data": ...}. Data is kept as
    /// parsed, which is a JSON string for most events and an object for pusher:error.
    /// </summary>
    class PusherEvent
    {
        public PusherEvent(string json)
        {
            var message = (Dictionary<string, object>)Json.Deserialize(json);
            Event = (string)message["event"];
            object value;
            if (message.TryGetValue("channel", out value))
                Channel = (string)value;
            if (message.TryGetValue("data", out value))
                Data = value;
        }

        public string Event { get; }

        public string Channel { get; }

        public object Data { get; }
    }
}
