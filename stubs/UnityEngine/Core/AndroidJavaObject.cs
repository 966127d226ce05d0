// Stands in for the Unity engine: the bridge to Java objects, which exists only in an Android player.
// There is no Android here, so calls do nothing and give default values.
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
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
