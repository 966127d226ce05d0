using System.IO;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class ObfuscatedStream : MemoryStream
    {
        public ObfuscatedStream()
        {
        }

        /// <summary>
        /// This MemoryStream constructor wraps the given region as a stream that can be written but
        /// cannot grow. Writing past count throws NotSupportedException.
        /// </summary>
        public ObfuscatedStream(byte[] bytes, int index, int count)
            : base(bytes, index, count)
        {
        }

        // Synchronous read/write operations are overridden to perform obfuscation

        public override int Read(byte[] buffer, int offset, int count)
        {
            var readBytes = base.Read(buffer, offset, count);

            // Transforms only the readBytes that were actually copied into the buffer.
            ObfuscatorUtility.Obfuscate(buffer, offset, readBytes);

            return readBytes;
        }

        public override int ReadByte()
        {
            var value = base.ReadByte();
            // End of stream (-1) is returned unchanged.
            if (value < 0)
            {
                return value;
            }
            return ObfuscatorUtility.Obfuscate((byte)value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            ObfuscatorUtility.Obfuscate(buffer, offset, count);

            base.Write(buffer, offset, count);
        }

        public override void WriteByte(byte value)
        {
            base.WriteByte(ObfuscatorUtility.Obfuscate(value));
        }
    }
}
