/*
 * A protobuf message holding one string Value as field 1. The empty constructor is there for the
 * deserializer.
 */
using ProtoBuf;

namespace TorneVik.Client.Services
{
    [ProtoContract]
    public class ResponseVersion
    {
        public ResponseVersion()
        { }

        public ResponseVersion(string value)
        {
            Value = value;
        }

        [ProtoMember(1)]
        public string Value { get; set; }
    }
}
