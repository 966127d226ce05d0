/*
 * Receives push notification payloads from the platform, parses each into a
 * PushMessageReceivedEvent and raises it as a domain event when it is meant for the logged-in
 * user. Both platform callbacks start HandleRemoteNotificationDeferred, which puts the event in a
 * dictionary shared by all running coroutines, waits three frames, then flushes every pending
 * event through HandleRemoteNotification and clears the dictionary. Events that arrive close
 * together collapse to one per Uuid, and _handledMessageUuids then drops any Uuid that was already
 * raised.
 */
using System.Collections;
using System.Collections.Generic;
using RentaFen;
using Newtonsoft.Json;
using Cymetec;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client
{
    [RegisteredSingleton]
    public class RemoteNotificationManager : MonoBehaviour
    {
        /// <summary>
        /// Uuids already processed; the set is emptied once it grows past 1000 entries, after which
        /// an old Uuid would pass again.
        /// </summary>
        private HashSet<string> _handledMessageUuids = new HashSet<string>();
        /// <summary>
        /// One entry per Uuid, or per random Guid when the Uuid is null, so several null-Uuid
        /// events stay separate.
        /// </summary>
        private Dictionary<string, PushMessageReceivedEvent> _pendingMessages = new Dictionary<string, PushMessageReceivedEvent>();

        void Awake()
        {
            TorneVik.Common.CommonServiceFactory.Register(this);
        }

        void Start()
        {
            // This callback flags its events as user interaction, which becomes IsFromAppOpen
            // true; the next subscription flags them false.
            CymetecPlatform.Instance.OnRemoteNotificationDataReceived += payload => StartCoroutine(HandleRemoteNotificationDeferred(payload, true));

            CymetecPlatform.Instance.OnNotificationReceived += payload => StartCoroutine(HandleRemoteNotificationDeferred(payload, false));

            // Called only after both handlers are attached, so no payload the platform delivers
            // from here on is missed.
            CymetecPlatform.Instance.SetReadyForRemoteNotificationData();
        }

        /// <summary>
        /// Returns null when the payload has no "Message" key, when its string form fails to
        /// deserialize, or when it deserializes to null; parse errors are logged, not thrown.
        /// </summary>
        private PushMessageReceivedEvent BuildEvent(Dictionary<string, object> payload, bool isUserInteraction)
        {
            PushMessageReceivedEvent evt = null;
            object messageObject = null;
            if (payload.TryGetValue("Message", out messageObject))
            {
                try
                {
                    PushMessage message = JsonConvert.DeserializeObject<PushMessage>(messageObject.ToString());
                    if (message != null)
                    {
                        evt = new PushMessageReceivedEvent
                        {
                            Message = message,
                            IsFromAppOpen = isUserInteraction
                        };
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogWarning("RemoteNotificationManager failed to parse push notification into a message: " + ex.Message);
                }
            }
            else
            {
                Debug.Log("Ignoring remote notif data received without any Message object in it");
            }
            return evt;
        }

        IEnumerator HandleRemoteNotificationDeferred(Dictionary<string, object> payload, bool isUserInteraction)
        {
            var evt = BuildEvent(payload, isUserInteraction);
            if (evt != null)
            {
                var shouldQueue = true;
                // An event with a null or empty Uuid skips the pending check and is always queued.
                if (!string.IsNullOrEmpty(evt.Message.Uuid))
                {
                    PushMessageReceivedEvent queuedEvt = null;
                    // A user-interaction event with the same Uuid still replaces the pending one,
                    // so IsFromAppOpen true wins over background copies.
                    if (_pendingMessages.TryGetValue(evt.Message.Uuid, out queuedEvt))
                    {
                        // Don't overwritte queued events that came from the app being opened and this event is a background event 
                        if (!isUserInteraction)
                        {
                            shouldQueue = false;
                        }
                    }
                }
                if (shouldQueue)
                {
                    _pendingMessages[evt.Message.Uuid ?? System.Guid.NewGuid().ToString()] = evt;
                }
            }
            else
            {
                Debug.LogWarning("Remote notification wasn't a parsable message");
            }

            // Wait for 3 frames before we actually handle
            // the events. This allows us to filter out duplicate events
            // that were handled in rapid succession from the background
            for (int i = 0; i < 3; i++)
            {
                yield return null;
            }
            // Flushes events queued by other coroutines as well; those coroutines later find the
            // dictionary empty and do nothing.
            foreach (var queuedEvent in _pendingMessages)
            {
                HandleRemoteNotification(queuedEvent.Value);
            }
            _pendingMessages.Clear();
        }

        private void HandleRemoteNotification(PushMessageReceivedEvent evt)
        {
            // Null-Uuid messages are never filtered as duplicates here.
            if (evt.Message.Uuid == null || !_handledMessageUuids.Contains(evt.Message.Uuid))
            {
                // Free memory out here once we are up to 1000 uuids
                if (_handledMessageUuids.Count > 1000)
                {
                    _handledMessageUuids.Clear();
                }

                // The Uuid is recorded before the login and recipient checks, so a push rejected
                // below is not handled if it is delivered again.
                _handledMessageUuids.Add(evt.Message.Uuid);

                var userService = CommonServiceFactory.GetService<UserService>();
                if (!userService.IsLoggedIn)
                {
                    Debug.LogWarning("RemoteNotificationManager ignoring push because the user isn't logged in");
                }
                else if (evt.Message.RecipientId != userService.User.Id)
                {
                    Debug.LogWarning("RemoteNotificationManager ignoring push because the recipient is not the logged in user");
                }
                else
                {
                    TorneVik.Client.Services.DomainEvents.Raise(evt);
                }
            }
        }
    }
}
