// Stands in for the Facebook SDK for Unity (FB, HttpMethod, FacebookDelegate): initializing works, but nobody is ever
// signed in; a login or app request calls back as cancelled, and a Graph API or app link call calls back with an error.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public static class FB
    {
        private const string NotSignedIn = "Facebook is not available";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            UnityEngine.Debug.Log("Facebook login cancelled: nobody signs in to Facebook here");
            callback?.Invoke(new Result { Cancelled = true });
        }

        public static void LogOut()
        {
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            callback?.Invoke(new Result { Error = NotSignedIn });
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            callback?.Invoke(new Result { Error = NotSignedIn });
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            callback?.Invoke(new Result { Cancelled = true });
        }
    }
}
