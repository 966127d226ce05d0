/*
 * Exception that carries, besides its message, an ErrorCode fixed at construction.
 */
using System;

namespace TorneVik.Client.Services
{
    class PusherException : Exception
    {
        public PusherException(string message, ErrorCode errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        public ErrorCode ErrorCode { get; }
    }
}
