/*
 * Format-neutral serializer contract: deserialize from byte arrays, optionally with a length, or
 * from streams, by runtime or generic type; serialize to a byte array or into a stream; and report
 * the format's MIME type.
 */
using System;
using System.IO;

namespace TorneVik.Common
{
  public interface ISerializer
  {
    object Deserialize(byte[] data, Type type);
    object Deserialize(byte[] data, int length, Type type);
    T Deserialize<T>(byte[] data);
    T Deserialize<T>(byte[] data, int length);
    T Deserialize<T>(Stream stream);
    byte[] Serialize(object obj);
    void Serialize(Stream stream, object obj);
    string MimeType { get; }
  }
}
