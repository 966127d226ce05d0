/*
 * Keeps one socket connection to the push service and a set of channels that should be joined over
 * it. Connect builds the connection and wires its events: state changes are passed on, and
 * incoming messages go through OnMessage, which routes each one to the channel of that name.
 * SubscribeToChannel records a channel and joins it at once when connected. Whenever a Connected
 * state reaches the domain-event handler, SubscribeAll joins every recorded channel again. Private
 * channels are joined only after the authorizer returns a signature, and a caller's callback runs
 * once the server confirms or the authorization fails.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Client of the push service: one socket, the channels joined over it, and the messages in
    /// both directions. Channels are joined again each time the socket (re)connects.
    /// </summary>
    class Pusher
    {
        private const string Host = "ws.pusherapp.com";
        private const string PrivateChannelPrefix = "private-";
        private const string SubscriptionSucceededEvent = "pusher_internal:subscription_succeeded";

        internal static readonly ILogger Logger = LogManager.Instance.GetLogger("Pusher");

        private readonly IAuthorizer _authorizer;
        /// <summary>
        /// Keyed by channel name and kept across reconnects; subscribing again with the same name
        /// replaces the entry.
        /// </summary>
        private readonly Dictionary<string, Channel> _channels = new Dictionary<string, Channel>();
        /// <summary>
        /// Holds at most one pending callback per channel name, removed when it is called.
        /// </summary>
        private readonly Dictionary<string, Action<Error, Channel>> _subscribeCallbacks = new Dictionary<string, Action<Error, Channel>>();
        private Connection _connection;

        public Pusher(IAuthorizer authorizer)
        {
            _authorizer = authorizer;
            // Channels are joined on the main thread, where the service raises the state change, since joining asks
            // the server for signatures.
            DomainEvents.RegisterDomainEventHandler<PusherConnectionStateDomainEvent>(evt =>
            {
                if (evt.State == ConnectionState.Connected)
                    SubscribeAll();
            });
        }

        public event ConnectionStateChangedEventHandler ConnectionStateChanged;

        public ConnectionState State
        {
            // Disconnected until Connect has created a connection.
            get { return _connection == null ? ConnectionState.Disconnected : _connection.State; }
        }

        public void Connect(string appKey)
        {
            // Any earlier connection is told to disconnect before it is replaced.
            Disconnect();
            _connection = new Connection(string.Format("wss://{0}:443/app/{1}?protocol=7&client=unity&version=1.0", Host, appKey));
            // Re-raises the connection's state changes with this Pusher as the sender.
            _connection.ConnectionStateChanged += (sender, state) =>
            {
                if (ConnectionStateChanged != null)
                    ConnectionStateChanged(this, state);
            };
            _connection.MessageRecieved += (sender, evt) => OnMessage(evt);
            _connection.Error += (sender, error) => Logger.Warn("Pusher error {0}: {1}", error.ErrorCode, error.Message);
            _connection.ConnectAsync();
        }

        public void Disconnect()
        {
            if (_connection != null)
                _connection.Disconnect();
        }

        public Channel CreatePrivateChannel(string channelName)
        {
            // Adds the prefix, so "game42" becomes "private-game42". The channel is only created
            // here, not joined.
            return new PrivateChannel(PrivateChannelPrefix + channelName, this);
        }

        public Channel CreateAndSubscribePrivateChannel(string channelName)
        {
            var channel = CreatePrivateChannel(channelName);
            SubscribeToChannel(channel, null);
            return channel;
        }

        /// <summary>
        /// The callback gets the error, or null once the server confirmed the subscription.
        /// </summary>
        public void SubscribeToChannel(Channel channel, Action<Error, Channel> callback)
        {
            lock (_channels)
            {
                // Recorded even while offline, so the next Connected state joins it through
                // SubscribeAll.
                _channels[channel.Name] = channel;
                if (callback != null)
                    _subscribeCallbacks[channel.Name] = callback;
            }
            if (State == ConnectionState.Connected)
                Subscribe(channel);
        }

        public void Unsubscribe(Channel channel)
        {
            lock (_channels)
            {
                // Removing the entry stops later reconnects from rejoining the channel; a pending
                // callback is dropped without being called.
                _channels.Remove(channel.Name);
                _subscribeCallbacks.Remove(channel.Name);
            }
            if (State == ConnectionState.Connected)
                SendEvent("pusher:unsubscribe", new Dictionary<string, object> { { "channel", channel.Name } }, null);
        }

        /// <summary>
        /// channelName is sent as given, so for a private channel it must be the full name with its
        /// prefix.
        /// </summary>
        public void Send(string channelName, string eventName, object data)
        {
            SendEvent(eventName, data, channelName);
        }

        public void SendPing()
        {
            SendEvent("pusher:ping", new Dictionary<string, object>(), null);
        }

        private void SubscribeAll()
        {
            List<Channel> channels;
            lock (_channels)
            {
                channels = new List<Channel>(_channels.Values);
            }
            foreach (var channel in channels)
            {
                Subscribe(channel);
            }
        }

        private void Subscribe(Channel channel)
        {
            // Public channels need no signature and are joined straight away.
            if (channel.ChannelType == ChannelType.Public)
            {
                SendEvent("pusher:subscribe", new Dictionary<string, object> { { "channel", channel.Name } }, null);
                return;
            }

            // Subscribe is reached only from a Connected state, so _connection and its socket id
            // are available here. A failed authorization ends the subscription with that error
            // instead of sending anything.
            _authorizer.Authorize(channel.Name, _connection.SocketId, (auth, error) =>
            {
                if (error != null)
                {
                    CompleteSubscription(channel.Name, error);
                    return;
                }
                SendEvent("pusher:subscribe", new Dictionary<string, object> { { "channel", channel.Name }, { "auth", auth.Auth } }, null);
            });
        }

        /// <summary>
        /// The callback is taken out under the lock and called outside it, so each subscription's
        /// callback runs at most once.
        /// </summary>
        private void CompleteSubscription(string channelName, Error error)
        {
            Channel channel;
            Action<Error, Channel> callback;
            lock (_channels)
            {
                _channels.TryGetValue(channelName, out channel);
                if (_subscribeCallbacks.TryGetValue(channelName, out callback))
                    _subscribeCallbacks.Remove(channelName);
            }
            if (callback != null)
                callback(error, channel);
        }

        private void OnMessage(PusherEvent evt)
        {
            // Server error events are only logged and never passed to a channel.
            if (evt.Event == ErrorEvent.EventName)
            {
                var error = new ErrorEvent(evt);
                Logger.Warn("Pusher error {0}: {1}", error.ErrorCode, error.Message);
                return;
            }
            // Pong replies and messages without a channel go no further.
            if (evt.Event == PongEvent.EventName || evt.Channel == null)
                return;

            Channel channel;
            lock (_channels)
            {
                _channels.TryGetValue(evt.Channel, out channel);
            }
            // Events for a channel that is no longer recorded, such as one just unsubscribed, are
            // dropped.
            if (channel == null)
                return;

            // The server's confirmation goes to the channel first, then completes the caller's
            // callback with a null error.
            if (evt.Event == SubscriptionSucceededEvent)
            {
                channel.SubscriptionSucceeded(evt);
                CompleteSubscription(channel.Name, null);
            }
            else
            {
                channel.EmitEvent(evt.Event, evt.Data);
            }
        }

        private void SendEvent(string eventName, object data, string channelName)
        {
            // For example, Send("private-game42", "client-move", d) serializes
            // {"event":"client-move","data":d,"channel":"private-game42"}. Control events leave
            // out "channel".
            var message = new Dictionary<string, object> { { "event", eventName }, { "data", data } };
            if (channelName != null)
                message["channel"] = channelName;
            _connection.SendAsync(Json.Serialize(message));
        }
    }
}
