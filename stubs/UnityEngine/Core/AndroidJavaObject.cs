// Stands in for the Unity engine: the bridge to Java objects, which exists only in an Android player.
// There is no Android here, so calls do nothing and give default values, but for the activity's Google sign-in (a
// sign-in service), which never signs in: it answers as cancelled, as the plugin calls back a script.
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            if (_className == "currentActivity" && methodName == "signInWithLegacyGoogleAuth")
            {
                Engine.SendToAll("HandleGoogleAuthCancelled", "");
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
        }

        public void Dispose()
        {
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }
    }

    public static partial class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            return 0;
        }
    }
}
