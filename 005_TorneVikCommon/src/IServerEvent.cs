/*
 * Domain event carrying a settable type string and Base64 payload, plus read-only channel and
 * event names.
 */
using System;

namespace TorneVik.Common
{
  public interface IServerEvent : IDomainEvent
  {
    string Type { get; set; }
    string Base64Data { get; set; }
    string ChannelName { get; }
    string EventName { get; }
  }
}
