/*
 * Reads the id of a member removed from a presence channel.
 */
using System.Collections.Generic;
using MiniJSON;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    class PresenceMemberRemovedEvent
    {
        public const string EventName = "pusher_internal:member_removed";

        public PresenceMemberRemovedEvent(PusherEvent evt)
        {
            var data = (Dictionary<string, object>)Json.Deserialize((string)evt.Data);
            // user_id arrives as a string and is parsed to int, so "42" gives 42 and non-numeric
            // text throws FormatException.
            UserId = int.Parse((string)data["user_id"]);
        }

        public int UserId { get; }
    }
}
