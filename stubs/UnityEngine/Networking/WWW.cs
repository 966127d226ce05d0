// Stands in for the Unity engine: WWW, the older download API, here a GET through UnityWebRequest.
using System;
using System.Net;
using UnityEngine.Experimental.Networking;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly UnityWebRequest _request;

        public WWW(string url)
        {
            _request = UnityWebRequest.Get(url);
            _request.Send();
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            // The version is ignored and nothing is cached here; Unity keeps the download in its
            // cache under that version.
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public bool isDone
        {
            get { return _request.isDone; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get
            {
                if (!isDone || _request.error != null)
                {
                    return _request.error;
                }
                return _request.responseCode >= 400 ? _request.responseCode + " " + (HttpStatusCode)_request.responseCode : null;
            }
        }

        public byte[] bytes
        {
            get { return _request.downloadHandler.data; }
        }

        public string text
        {
            get { return _request.downloadHandler.text; }
        }

        public void Dispose()
        {
            _request.Dispose();
        }
    }
}
