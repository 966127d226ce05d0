/*
 * Implements the JSON serializer interfaces on top of MiniJSON, turning objects into UTF-8 JSON
 * text and back. Every byte and stream overload decodes the bytes to a string and ends at
 * Json.Deserialize. The generic overloads cast its untyped result to T.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class MiniJsonSerializer : IJsonSerializer, ISerializer
    {
        public string MimeType
        {
            get { return "application/json"; }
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

        /// <summary>
        /// length limits decoding to the first bytes of the buffer. For example, a 100-byte buffer
        /// with length 40 decodes only bytes 0 to 39.
        /// </summary>
        public object Deserialize(byte[] data, int length, Type type)
        {
            var json = System.Text.Encoding.UTF8.GetString(data, 0, length);
            return Deserialize(json, type);
        }

        public T Deserialize<T>(byte[] data)
        {
            return Deserialize<T>(data, data.Length);
        }

        public T Deserialize<T>(byte[] data, int length)
        {
            var json = System.Text.Encoding.UTF8.GetString(data, 0, length);
            return Deserialize<T>(json);
        }

        public byte[] Serialize(object obj)
        {
            var json = SerializeToString(obj);
            return System.Text.Encoding.UTF8.GetBytes(json);
        }

        public void Serialize(Stream stream, object obj)
        {
            var data = Serialize(obj);
            stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// The buffer is sized from stream.Length, so the stream must report a length.
        /// </summary>
        public T Deserialize<T>(Stream stream)
        {
            var data = new byte[stream.Length];
            stream.Read(data, 0, data.Length);
            return Deserialize<T>(data, data.Length);
        }

        public T Deserialize<T>(string json)
        {
            // MiniJSON yields dictionaries, lists, strings, long or double numbers, booleans or
            // null, so T must match one of those. For example, Dictionary<string, object> works
            // for a JSON object, but int for a number or a custom class makes the cast throw.
            return (T)Json.Deserialize(json);
        }

        public string SerializeToString(object obj)
        {
            return Json.Serialize(obj);
        }

        public object Deserialize(string json, Type type)
        {
            return Json.Deserialize(json);
        }

        /// <summary>
        /// Falls back to an empty dictionary when Json.Deserialize returns null, so callers get a
        /// map they can use.
        /// </summary>
        public Dictionary<string, object> DeserializeMetadata(string metadata)
        {
            var entries = Deserialize<Dictionary<string, object>>(metadata);
            return entries ?? new Dictionary<string, object>();
        }
    }
}
