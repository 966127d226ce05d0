/*
 * Collects HTTP response bodies into a reusable, growing buffer, with handlers drawn from a shared
 * stack. Init fills the pool up to two handlers. CheckoutHandler pops one, or makes a new one, and
 * clears its length. ReturnHandler pushes it back. While a handler is checked out, the engine's
 * callbacks size the buffer and append each chunk to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Experimental.Networking;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Pooled download handler that collects a response body in a buffer it keeps between
    /// requests. ReceivedContent is that buffer (null when nothing arrived); only its first
    /// ReceivedLength bytes belong to the response, and it stays valid until the handler is
    /// returned to the pool.
    /// </summary>
    internal class NetworkDownloadHandler : DownloadHandlerScript
    {
        private const int InitialBufferSize = 16 * 1024;
        private const int PooledHandlers = 2;

        /// <summary>
        /// Every read and write of the stack locks on the stack itself.
        /// </summary>
        private static readonly Stack<NetworkDownloadHandler> Pool = new Stack<NetworkDownloadHandler>();

        private byte[] _buffer = new byte[InitialBufferSize];

        public byte[] ReceivedContent
        {
            get { return ReceivedLength == 0 ? null : _buffer; }
        }

        public int ReceivedLength { get; private set; }

        internal static void Init()
        {
            lock (Pool)
            {
                while (Pool.Count < PooledHandlers)
                {
                    Pool.Push(new NetworkDownloadHandler());
                }
            }
        }

        internal static NetworkDownloadHandler CheckoutHandler()
        {
            lock (Pool)
            {
                // An empty pool does not block; a new handler is made instead. ReturnHandler does
                // not cap the count, so returning that handler grows the pool past PooledHandlers.
                var handler = Pool.Count > 0 ? Pool.Pop() : new NetworkDownloadHandler();
                // Resetting only the length is enough, because bytes past ReceivedLength are never
                // read; the buffer keeps its grown size.
                handler.ReceivedLength = 0;
                return handler;
            }
        }

        internal static void ReturnHandler(NetworkDownloadHandler handler)
        {
            lock (Pool)
            {
                Pool.Push(handler);
            }
        }

        protected override void ReceiveContentLength(int contentLength)
        {
            // Sizing from the announced length up front avoids repeated growth while chunks
            // arrive.
            EnsureCapacity(contentLength);
        }

        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            EnsureCapacity(ReceivedLength + dataLength);
            Buffer.BlockCopy(data, 0, _buffer, ReceivedLength, dataLength);
            ReceivedLength += dataLength;
            return true;
        }

        protected override byte[] GetData()
        {
            // Copies out exactly ReceivedLength bytes, so the result stays valid after the pooled
            // buffer is reused.
            var data = new byte[ReceivedLength];
            Buffer.BlockCopy(_buffer, 0, data, 0, ReceivedLength);
            return data;
        }

        private void EnsureCapacity(int length)
        {
            if (length > _buffer.Length)
            {
                // Growth at least doubles the buffer. From 16384 bytes, a 20000-byte need grows to
                // 32768, while a 70000-byte need grows straight to 70000.
                Array.Resize(ref _buffer, Math.Max(length, _buffer.Length * 2));
            }
        }
    }
}
