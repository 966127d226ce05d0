// Stands in for the Unity engine: the download handlers that receive a UnityWebRequest's response body.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Experimental.Networking
{
    public partial class DownloadHandler : IDisposable
    {
        public bool isDone { get; private set; }

        public byte[] data
        {
            get { return GetData(); }
        }

        public string text
        {
            get { return GetText(); }
        }

        protected virtual byte[] GetData()
        {
            return null;
        }

        protected virtual string GetText()
        {
            var bytes = GetData();
            // This stub always decodes as UTF-8 and ignores any charset in the response's
            // Content-Type; Unity honours that charset.
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        protected virtual bool ReceiveData(byte[] data, int dataLength)
        {
            return true;
        }

        protected virtual void ReceiveContentLength(int contentLength)
        {
        }

        protected virtual void CompleteContent()
        {
        }

        internal virtual bool OnData(byte[] chunk)
        {
            return ReceiveData(chunk, chunk.Length);
        }

        internal void OnContentLength(long contentLength)
        {
            ReceiveContentLength((int)contentLength);
        }

        internal void OnComplete()
        {
            CompleteContent();
            isDone = true;
        }

        /// <summary>
        /// Dispose does nothing in this stub, whereas Unity frees the native memory that holds the
        /// handler's data.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    public sealed partial class DownloadHandlerBuffer : DownloadHandler
    {
        private readonly MemoryStream _buffer = new MemoryStream();

        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            _buffer.Write(data, 0, dataLength);
            return true;
        }

        protected override byte[] GetData()
        {
            return _buffer.ToArray();
        }
    }

    public abstract partial class DownloadHandlerScript : DownloadHandler
    {
        private readonly byte[] _preallocatedBuffer;

        protected DownloadHandlerScript()
        {
        }

        protected DownloadHandlerScript(byte[] preallocatedBuffer)
        {
            _preallocatedBuffer = preallocatedBuffer;
        }

        // With a preallocated buffer the data arrives in that buffer, at most its length at a time.
        internal override bool OnData(byte[] chunk)
        {
            if (_preallocatedBuffer == null || _preallocatedBuffer.Length == 0)
            {
                return base.OnData(chunk);
            }
            for (var offset = 0; offset < chunk.Length; offset += _preallocatedBuffer.Length)
            {
                var length = Math.Min(_preallocatedBuffer.Length, chunk.Length - offset);
                Buffer.BlockCopy(chunk, offset, _preallocatedBuffer, 0, length);
                if (!ReceiveData(_preallocatedBuffer, length))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public partial class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }

        public string contentType { get; set; }

        public virtual void Dispose()
        {
        }
    }

    public sealed partial class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }
}
