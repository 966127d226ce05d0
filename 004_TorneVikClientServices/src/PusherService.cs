/*
 * Keeps a Pusher realtime connection open for the logged-in user and turns incoming channel
 * messages into ServerEvents calls on Unity's coroutine loop. The constructor registers for domain
 * events, creates the Pusher client and starts two coroutines: one pings or reconnects every five
 * seconds, and the other drains a locked queue of actions once per frame. AppOpenEvent supplies
 * the app key and triggers Connect, and UserLoggedOutEvent disconnects. Incoming messages and
 * connection state changes are queued rather than handled where they arrive. As the IAuthorizer,
 * the service sends channel authorization requests through the network request factory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public sealed class PusherService : IAuthorizer, IDomainEventHandler<AppOpenEvent>, IDomainEventHandler<UserLoggedOutEvent>
    {
        private static readonly ILogger Logger = LogManager.Instance.GetLogger();

        private readonly NetworkRequestFactory _networkRequestFactory;
        private volatile bool _hasEvents;
        private readonly Queue<Action> _events;

        internal PusherService(MonoBehaviour coroutineRunner = null)
        {
            _networkRequestFactory = CommonServiceFactory.GetService<NetworkRequestFactory>();

            DomainEvents.RegisterDomainEventHandler(this);

            Pusher = new Pusher(this);
            PrivateChannels = new Dictionary<string, Channel>();
            _events = new Queue<Action>();
            _hasEvents = false;

            // With no runner supplied, a GameObject kept across scene loads is created to host
            // both coroutines.
            if (coroutineRunner == null)
            {
                var runnerObject = new GameObject("PusherService");
                UnityEngine.Object.DontDestroyOnLoad(runnerObject);
                coroutineRunner = runnerObject.AddComponent<CoroutineRunner>();
            }

            coroutineRunner.StartCoroutine(EnsureConnection());
            coroutineRunner.StartCoroutine(PumpEvents());
            Pusher.ConnectionStateChanged += Pusher_ConnectionStateChanged;
        }

        private sealed class CoroutineRunner : MonoBehaviour
        {
        }

        internal Pusher Pusher { get; }

        internal Dictionary<string, Channel> PrivateChannels { get; set; }

        internal Channel UserChannel { get; set; }

        internal string PusherKey { get; set; }

        public static PusherService Instance { get { return CommonServiceFactory.GetService<PusherService>(); } }

        public bool IsConnected { get { return Pusher.State == ConnectionState.Connected; } }

        public void Connect()
        {
            // Connect does nothing unless a user is logged in, an app key has arrived and the
            // client is not already connected. This lets EnsureConnection call it over and over.
            if (!Singleton<UserService>.Instance.IsLoggedIn ||
                PusherKey == null ||
                IsConnected)
            {
                return;
            }

            Logger.Info("Connecting to Pusher with app key {0}", PusherKey);
            Pusher.Connect(PusherKey);
            // The user's own channel is a private channel named after the user's numeric Id.
            UserChannel = Pusher.CreateAndSubscribePrivateChannel(Singleton<UserService>.Instance.User.Id.ToString());
            UserChannel.BindAll(OnEventReceived);
        }

        public void SubscribeToChannel(string channelName, Action<Error> callback = null)
        {
            // Duplicate names are logged and ignored. The entry is added before the subscription
            // finishes, so a second call made in the meantime is also rejected.
            if (PrivateChannels.ContainsKey(channelName))
            {
                Logger.Warn("Already subscribed to channel {0}", channelName);
                return;
            }
            var privateChannel = Pusher.CreatePrivateChannel(channelName);
            PrivateChannels[channelName] = privateChannel;
            Pusher.SubscribeToChannel(privateChannel, (err, _channel) =>
            {
                // On failure the entry is removed so the channel can be tried again. The callback
                // gets err in both cases, and it is null on success.
                if (err != null)
                    PrivateChannels.Remove(channelName);
                else
                    _channel.BindAll(OnEventReceived);
                if (callback != null) callback(err);
            });
        }

        public void UnsubscribeFromChannel(string channelId)
        {
            Channel privateChannel;
            // Unknown ids are ignored.
            if (!PrivateChannels.TryGetValue(channelId, out privateChannel))
            {
                return;
            }

            privateChannel.Unsubscribe();
            PrivateChannels.Remove(channelId);
        }

        private void OnEventReceived(string eventName, object obj)
        {
            Pusher.Logger.Trace("OnEventReceived {0} obj {1}", eventName, obj);
            var serializer = CommonServiceFactory.GetService<IJsonSerializer>();
            // Expects the message to be a JSON string with "Type" and "Base64Data" fields. A
            // missing field or bad base64 throws here, before anything is queued.
            var result = serializer.Deserialize<Dictionary<string, object>>((string)obj);
            var base64Data = (string)result["Base64Data"];
            var binaryData = Convert.FromBase64String(base64Data);
            var eventType = (string)result["Type"];

            // The queue and flag are shared with PumpEvents, and both sides take this lock.
            lock (_events)
            {
                // The closure captures the decoded type and bytes, so ServerEvents.Handle runs
                // later inside PumpEvents.
                _events.Enqueue(() => ServerEvents.Handle(eventType, binaryData));
                _hasEvents = true;
            }
        }

        public void Disconnect()
        {
            foreach (var channel in PrivateChannels.Values)
                channel.Unsubscribe();
            PrivateChannels.Clear();

            UserChannel.Unsubscribe();
            Pusher.Disconnect();
        }

        public void Authorize(string channelName, string socketId, Action<PusherAuthResponse, Error> completionHandler)
        {
            // When the queued request completes, completionHandler receives the response's Data
            // and Error.
            var authPusher = _networkRequestFactory.AuthorizePusher(new PusherAuthRequest
            {
                ChannelName = channelName,
                SocketId = socketId
            }, response => { completionHandler(response.Data, response.Error); });

            NetworkService.QueueNetworkRequest(authPusher);
        }

        public void Handle(AppOpenEvent evt)
        {
            try
            {
                // The key is stored before Connect. If Connect returns early, for example because
                // no one is logged in, EnsureConnection can connect later with this key.
                PusherKey = evt.Response.PusherKey;
                Connect();
            }
            catch (Exception e)
            {
                Logger.Warn($"Failed to connect from async notifications {e.Message}");
            }
        }

        public void Handle(UserLoggedOutEvent evt)
        {
            try
            {
                Disconnect();
            }
            catch (Exception e)
            {
                Logger.Warn($"Failed to disconnect from async notifications {e.Message}");
            }
        }

        private void Pusher_ConnectionStateChanged(object sender, ConnectionState state)
        {
            lock (_events)
            {
                // The state is captured now, and the domain event is raised later from PumpEvents.
                _events.Enqueue(() => { DomainEvents.Raise(new PusherConnectionStateDomainEvent(state)); });
                _hasEvents = true;
            }
        }

        private IEnumerator EnsureConnection()
        {
            while (true)
            {
                // WaitForSeconds uses scaled time, so nothing is checked during the first five
                // seconds, or while Time.timeScale is 0.
                yield return new WaitForSeconds(5.0f);
                try
                {
                    // A connected client is pinged. Only Disconnected with a known key triggers a
                    // reconnect, and any other state is left to run its course.
                    if (Pusher.State == ConnectionState.Connected)
                        Pusher.SendPing();
                    else if (Pusher.State == ConnectionState.Disconnected && PusherKey != null)
                    {
                        Logger.Info("Attempting to reconnect to Pusher using key {0}", PusherKey);
                        Connect();
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn($"Failed to reconnect to pusher {e.Message}");
                }
            }
        }

        private IEnumerator PumpEvents()
        {
            while (true)
            {
                // The volatile flag is read without the lock, so frames with nothing queued do not
                // lock at all.
                if (_hasEvents)
                {
                    lock (_events)
                    {
                        // The whole queue is drained in one frame while the lock is held, so
                        // enqueuers on other threads wait until this pass ends.
                        while (_events.Count > 0)
                        {
                            try
                            {
                                var evt = _events.Dequeue();
                                evt();
                            }
                            catch (Exception ex)
                            {
                                var exception = ex;
                                // Logs the innermost exception so a wrapped error shows its cause.
                                // A failing action does not stop the rest of the queue.
                                var baseException = ex.GetBaseException();
                                if (baseException != null)
                                {
                                    exception = baseException;
                                }
                                Logger.Error($"Exception running server event: {exception}");
                            }
                        }
                        // Enqueuers set the flag under the same lock, so a flag set after draining
                        // cannot be lost when it is cleared here.
                        _hasEvents = false;
                    }
                }

                // Waits one frame before checking again.
                yield return null;
            }
        }
    }
}
