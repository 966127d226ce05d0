/*
 * Reads the user id and user info of a presence member_added event, parsing Data as JSON text.
 */
using System.Collections.Generic;
using MiniJSON;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    class PresenceMemberAddedEvent
    {
        public const string EventName = "pusher_internal:member_added";

        public PresenceMemberAddedEvent(PusherEvent evt)
        {
            // Both keys must exist, user_id must be a string and user_info a JSON object, or the
            // lookups and casts throw.
            var data = (Dictionary<string, object>)Json.Deserialize((string)evt.Data);
            UserId = (string) data["user_id"];
            UserInfo = (Dictionary<string, object>) data["user_info"];
        }

        public string UserId { get; }

        public Dictionary<string, object> UserInfo { get; }
    }
}
