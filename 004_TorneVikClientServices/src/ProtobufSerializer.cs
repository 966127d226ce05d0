/*
 * Implements ISerializer with protobuf-net, passing every call to one TypeModel given at
 * construction. The byte overloads wrap the data in a MemoryStream and pass the target type so the
 * model knows which schema to read. Serializing writes into a MemoryStream and returns its bytes.
 * A null object is rejected.
 */
using System;
using System.IO;
using ProtoBuf;
using ProtoBuf.Meta;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class ProtobufSerializer : ISerializer
    {
        /// <summary>
        /// The constructor is internal, so only this assembly chooses the model, and with it which
        /// types can be handled.
        /// </summary>
        private readonly TypeModel _protoBufSerializer;

        internal ProtobufSerializer(TypeModel protoBufSerializer)
        {
            _protoBufSerializer = protoBufSerializer;
        }

        /// <summary>
        /// Shows up in LocalStorage's write error log, which formats the serializer into its
        /// message.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[ProtobufSerializer: TypeModel={0}]", _protoBufSerializer);
        }

        public string MimeType
        {
            get { return "application/x-protobuf"; }
        }

        /// <summary>
        /// Reads array of bytes into an object. Array of bytes is expected to have required format.
        /// Method originate from HttpBinResponse deserialization, hence so strict type based deserialization.
        /// </summary>
        /// <param name="data">Array of bytes to deserialize</param>
        /// <param name="type">Expected deserialization type.</param>
        public object Deserialize(byte[] data, Type type)
        {
            return Deserialize(data, data.Length, type);
        }

        public T Deserialize<T>(byte[] data)
        {
            return Deserialize<T>(data, data.Length);
        }

        /// <summary>
        /// Passing null as the existing value makes protobuf-net create a new T from the stream's
        /// contents.
        /// </summary>
        public T Deserialize<T>(Stream stream)
        {
            return (T)_protoBufSerializer.Deserialize(stream, null, typeof(T));
        }

        /// <summary>
        /// The MemoryStream reads data from index 0 up to length without copying it. For example,
        /// length 10 over a 64-byte buffer reads only the first 10 bytes.
        /// </summary>
        public object Deserialize(byte[] data, int length, Type type)
        {
            using (var stream = new MemoryStream(data, 0, length))
            {
                return _protoBufSerializer.Deserialize(stream, null, type);
            }
        }

        public T Deserialize<T>(byte[] data, int length)
        {
            return (T)Deserialize(data, length, typeof(T));
        }

        /// <summary>
        /// ToArray copies the written bytes out before the using block disposes the stream.
        /// </summary>
        public byte[] Serialize(object obj)
        {
            if (null == obj)
                throw new ArgumentNullException("obj");

            using (var stream = new MemoryStream())
            {
                Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        public void Serialize(Stream stream, object obj)
        {
            if (null == obj)
                throw new ArgumentNullException("obj");
            _protoBufSerializer.Serialize(stream, obj);
        }
    }
}
