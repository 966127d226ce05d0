using System;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Obtains the signature that lets a socket join a private channel.
    /// </summary>
    interface IAuthorizer
    {
        void Authorize(string channelName, string socketId, Action<PusherAuthResponse, Error> completionHandler);
    }
}
