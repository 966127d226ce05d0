using System;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Describes, for QA, the log entry a member writes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class QAAttribute : Attribute
    {
        public string enumeratesTo;
    }
}
