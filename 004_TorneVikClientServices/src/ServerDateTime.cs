using System;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// A UTC time as last reported by the server's Date header.
    /// </summary>
    public struct ServerDateTime
    {
        private readonly DateTime _utc;

        private ServerDateTime(DateTime utc)
        {
            _utc = utc;
        }

        public static implicit operator ServerDateTime(DateTime utc)
        {
            return new ServerDateTime(utc);
        }

        public static implicit operator DateTime(ServerDateTime serverTime)
        {
            return serverTime._utc;
        }
    }
}
