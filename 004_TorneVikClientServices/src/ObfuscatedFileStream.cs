using System;
using System.IO;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class ObfuscatedFileStream : FileStream
    {
        private ObfuscatedFileStream(string path, FileMode mode, FileAccess access, FileShare share) 
            : base(path, mode, access, share)
        {
        }

        public static ObfuscatedFileStream Write(string path)
        {
            // FileMode.Create overwrites any existing file at the path.
            return new ObfuscatedFileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
        }

        public static ObfuscatedFileStream Read(string path)
        {
            // FileMode.Open throws FileNotFoundException when the file does not exist.
            return new ObfuscatedFileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        // Begin async operations are not supported

        public override IAsyncResult BeginRead(byte[] array, int offset, int numBytes, AsyncCallback userCallback, object stateObject) { throw new NotSupportedException(); }

        /// <summary>
        /// Because the Begin methods throw, all data has to go through the overridden synchronous
        /// methods, where the transform is applied.
        /// </summary>
        public override IAsyncResult BeginWrite(byte[] array, int offset, int numBytes, AsyncCallback userCallback, object stateObject) { throw new NotSupportedException(); }

        // Synchronous read/write operations are overridden to perform obfuscation

        public override int Read(byte[] array, int offset, int count)
        {
            var readBytes = base.Read(array, offset, count);

            // Only the bytes actually read are transformed. At end of stream readBytes is 0 and
            // the buffer is left alone.
            ObfuscatorUtility.Obfuscate(array, offset, readBytes);

            return readBytes;
        }

        public override int ReadByte()
        {
            var value = base.ReadByte();
            // The -1 that marks end of stream is passed through unchanged, so it is never turned
            // into a data byte.
            if (value < 0)
            {
                return value;
            }
            return ObfuscatorUtility.Obfuscate((byte)value);
        }

        public override void Write(byte[] array, int offset, int count)
        {
            // The transform runs before the base write, so only transformed bytes reach the file.
            ObfuscatorUtility.Obfuscate(array, offset, count);

            base.Write(array, offset, count);
        }

        public override void WriteByte(byte value)
        {
            base.WriteByte(ObfuscatorUtility.Obfuscate(value));
        }
    }
}
