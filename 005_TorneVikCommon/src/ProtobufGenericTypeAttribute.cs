using System;

namespace TorneVik.Common
{
    /// <summary>
    /// Names the generic type (such as Response&lt;&gt;) that wraps the marked type on the wire, so
    /// the closed generic type can be added to the protobuf model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class ProtobufGenericTypeAttribute : Attribute
    {
        public Type GenericType { get; private set; }

        public ProtobufGenericTypeAttribute(Type genericType)
        {
            GenericType = genericType;
        }
    }
}
