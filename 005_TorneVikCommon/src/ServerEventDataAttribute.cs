using System;

namespace TorneVik.Common
{
    /// <summary>
    /// Marks a domain event that the server sends; EventName overrides the type's short name as
    /// the event's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServerEventDataAttribute : Attribute
    {
        public string EventName { get; set; }
    }
}
