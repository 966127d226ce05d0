// Stands in for the Unity player's scenes: the screens of alerts, popups, push approval and app update,
// and the device's part in them: the OS delivering a notification ("push", "openpush") and a new push token
// ("pushtoken").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Cymetec;
using Dice.Client;
using Opencoding.CommandHandlerSystem;
using RentaFen;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        // The alert and popup views that AlertManager and the domain events show, over every screen; the push approval
        // prompt and the update prompt, which register for their events in Start and then hide until one comes.
        private static void SystemScreens()
        {
            Screen<AlertViewModel>(true);
            Screen<MessagePopupViewModel>(true);
            Screen<IndeterminateOperationsViewModel>(true);
            Screen<PushApprovalViewModel>(true);
            Screen<UpdateAppViewModel>(true);
        }

        // A notification as the OS hands it to the app: its payload's keys, each value as the OS gives it (text; an
        // object, such as the "Message", as its JSON text).
        [CommandHandler(Name = "push", Description = "The OS delivers a notification while the app runs: push <json payload>, e.g. push {\"Message\":{\"Type\":\"Turn\",\"GameId\":\"1\",\"RecipientId\":1,\"Params\":{\"NotificationGuid\":\"n1\"}}}")]
        private static void Push(string payload)
        {
            Deliver(payload, false);
        }

        [CommandHandler(Name = "openpush", Description = "The user opens the app from a notification: openpush <json payload>")]
        private static void OpenPush(string payload)
        {
            Deliver(payload, true);
        }

        private static void Deliver(string payload, bool opened)
        {
            Dictionary<string, object> values;
            try
            {
                values = JsonDocument.Parse(payload).RootElement.EnumerateObject()
                    .ToDictionary(p => p.Name, p => (object)(p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText()));
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException)
            {
                Debug.Log("Not a notification payload (a JSON object): " + payload);
                return;
            }
            Debug.Log((opened ? "Notification opened: " : "Notification received: ") + payload);
            CymetecPlatform.Instance.Deliver(values, opened);
        }

        [CommandHandler(Name = "pushtoken", Description = "The OS hands the app a new push token: pushtoken <token>")]
        private static void PushToken(string token)
        {
            Debug.Log("Push token: " + token);
            CymetecPlatform.Instance.ReceivePushToken(token);
        }
    }
}
