/*
 * Adds JSON text operations to the byte and stream serializer: deserializing text by runtime or
 * generic type, serializing to a string, and parsing metadata text into a dictionary.
 */
using System.Collections.Generic;
using System;
using System.Dynamic;

namespace TorneVik.Common
{
  public interface IJsonSerializer : ISerializer
  {
    object Deserialize(string json, Type type);
    T Deserialize<T>(string json);
    string SerializeToString(object obj);
    Dictionary<string, object> DeserializeMetadata(string metadata);
  }
}
