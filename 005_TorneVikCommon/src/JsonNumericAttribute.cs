using System;

namespace TorneVik.Common
{
    /// <summary>
    /// Marks an enum to be written as its number rather than its name in JSON.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class JsonNumericAttribute : Attribute
    {
    }
}
