/*
 * Event data for a finished network request: its id, the payload received and its length, the
 * bytes sent, a timeout flag and the HTTP status code.
 */
using System;

namespace TorneVik.Client.Services
{
    public class NetworkRequestFinishedEventArgs : EventArgs
    {
        public string RequestId { get; set; }
        public int PayloadLength { get; set; }
        public byte[] Payload { get; set; }
        public int SentLength { get; set; }
        public bool TimedOut { get; set; }
        public Int32 HttpStatusCode { get; set; }
    }
}
