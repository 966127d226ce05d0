/*
 * Builds a PushMessage from a positional iOS payload list; the constants give each field's index.
 * A payload with at least five entries sets Type, RecipientId and GameId, and stores the tracking
 * guid as "NotificationGuid" so Uuid returns it. A shorter payload leaves every field at its
 * default.
 */
using System.Collections.Generic;
using System;

public class PushMessageiOSGameRemoteNotification : Dice.Client.PushMessage
{
    const int MessageTypeIndex = 0;
    const int TrackingGuidIndex = 1;
    const int RecipientIdIndex = 2;
    const int GameIdIndex = 3;
    const int SenderUserIdIndex = 4;
    const int SenderNameIndex = 5;

    public PushMessageiOSGameRemoteNotification(List<object> payload)
    {

        if(payload.Count >= 5){
            // The type arrives boxed as Int64, so it is unboxed to long before the enum cast; the
            // recipient id arrives as a string.
            Type = (Dice.Client.PushMessageType)((Int64)payload[MessageTypeIndex]);
            Params = new Dictionary<string, object> { {"NotificationGuid", payload[TrackingGuidIndex]} };
            RecipientId = System.Convert.ToInt32((string)payload[RecipientIdIndex]);
            GameId = (string)payload[GameIdIndex];
        }
    }
}
