/*
 * Event data carrying the network request that has just started.
 */
using System;

namespace TorneVik.Client.Services
{
    public class NetworkRequestStartedEventArgs : EventArgs
    {
        public NetworkRequest Request { get; set; }
    }
}
