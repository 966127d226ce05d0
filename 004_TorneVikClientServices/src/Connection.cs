/*
 * Wraps one WebSocketSharp socket to the service URL and turns its message, error and close
 * callbacks into this class's events. It reopens the socket after every close unless Disconnect
 * was called. ConnectAsync builds the socket and connects on a worker task. The first
 * pusher:connection_established message records SocketId and moves State to Connected. On close,
 * State goes to Disconnected, then WaitingToReconnect and Connecting while AllowReconnect holds.
 * Every state change raises ConnectionStateChanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WebSocketSharp;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    class Connection
    {
        private readonly string _url;
        private WebSocket Websocket { get; set; }
        private bool AllowReconnect { get; set; }
        /// <summary>
        /// Starts at 0 and grows by 1000 after each automatic reconnect, capped at 10000. The first
        /// reconnect waits 0 ms, the second 1000 ms, and the eleventh and later 10000 ms. Nothing
        /// in this class resets it.
        /// </summary>
        private int BackOffMillis { get; set; }
        private const int MaxBackoffMillis = 10000;
        private const int BackOffMillisIncrement = 1000;

        public Connection(string url)
        {
            _url = url;
            AllowReconnect = true;
        }

        public event ErrorEventHandler Error;
        public event ConnectedEventHandler Connected;
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;
        public event MessageRecievedEventHandler MessageRecieved;

        public string SocketId { get; private set; }

        public ConnectionState State { get; private set; }

        internal void ConnectAsync()
        {
            Pusher.Logger.Trace($"Connecting to: {this._url}");

            ChangeState(ConnectionState.Connecting);
            // Set again here so that a connection reopened after Disconnect reconnects on later
            // closes.
            AllowReconnect = true;
            Websocket = new WebSocket(_url);
            // The socket goes through the proxy setting, as the API's requests do.
            var proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (!string.IsNullOrEmpty(proxy))
                Websocket.SetProxy(proxy, null, null);
            Websocket.OnError += WebsocketOnOnError;
            Websocket.OnClose += WebsocketOnOnClose;
            Websocket.OnMessage += WebsocketOnOnMessage;
            // The library's Async calls use delegate BeginInvoke, which this runtime lacks: a task runs them instead.
            // Connect itself hands a message that came in while the socket opened to BeginInvoke, and throws: that
            // message (the service's first, with the socket id) is lost and no later one is handed on, so the socket
            // is closed, and another opens as after any close.
            var websocket = Websocket;
            Task.Run(() =>
            {
                try
                {
                    websocket.Connect();
                }
                catch (PlatformNotSupportedException)
                {
                    websocket.Close();
                }
            });
        }

        internal void Disconnect()
        {
            if (Websocket == null)
                return;

            // Cleared before the close starts, so WebsocketOnOnClose sees it false and does not
            // schedule another connect.
            AllowReconnect = false;

            if (Websocket.ReadyState != WebSocketState.Closed && Websocket.ReadyState != WebSocketState.Closing)
            {
                // The close handler sets Websocket to null, so the task closes this captured
                // instance rather than reading the property later.
                var websocket = Websocket;
                Task.Run(() => websocket.Close());
            }
            ChangeState(ConnectionState.Disconnecting);
        }

        internal void SendAsync(string message)
        {
            // Websocket is null before the first ConnectAsync and after each close, so a call in
            // those windows throws NullReferenceException.
            Websocket.Send(message);
        }

        private void ChangeState(ConnectionState state)
        {
            State = state;
            if (ConnectionStateChanged != null)
                ConnectionStateChanged(this, State);
        }

        private void WebsocketOnOnMessage(object sender, MessageEventArgs e)
        {
            var pusherEvent = new PusherEvent(e.Data);
            // Only connection_established sets SocketId and raises Connected. Every other event,
            // including other pusher-prefixed ones, goes to MessageRecieved.
            if (pusherEvent.Event.StartsWith("pusher") && pusherEvent.Event == "pusher:connection_established")
            {
                var connectionEvent = new ConnectionEstablishedEvent(pusherEvent);
                SocketId = connectionEvent.SocketId;
                ChangeState(ConnectionState.Connected);
                if (Connected != null)
                    Connected(this);
            }
            else
            {
                if (MessageRecieved != null)
                    MessageRecieved(this, pusherEvent);
            }
        }

        private void WebsocketOnOnClose(object sender, CloseEventArgs e)
        {
            ChangeState(ConnectionState.Disconnected);

            // The socket is disposed only when it has not already reached Closing or Closed.
            if (Websocket.ReadyState != WebSocketState.Closed && Websocket.ReadyState != WebSocketState.Closing)
            {
                ((IDisposable)Websocket).Dispose();
            }

            Websocket = null;
            if (AllowReconnect)
            {
                ChangeState(ConnectionState.WaitingToReconnect);
                // The back-off blocks the thread that raised OnClose until it ends; ConnectAsync
                // then builds a fresh socket.
                Thread.Sleep(BackOffMillis);
                BackOffMillis = Math.Min(MaxBackoffMillis, BackOffMillis + BackOffMillisIncrement);

                ChangeState(ConnectionState.Connecting);
                ConnectAsync();
            }
        }

        private void WebsocketOnOnError(object sender, ErrorEventArgs e)
        {
            // Socket errors carry no code, so each is reported with ErrorCode.Unkown.
            if (Error != null)
                Error(this, new PusherException(e.Message, ErrorCode.Unkown));
        }
    }
}
