// Stands in for the Unity engine: the bridge to Java objects, which exists only in an Android player.
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new PlatformNotSupportedException("Java objects exist only on Android.");
        }

        public void Call(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException("Java objects exist only on Android.");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException("Java objects exist only on Android.");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new PlatformNotSupportedException("Java objects exist only on Android.");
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
            throw new PlatformNotSupportedException("Java objects exist only on Android.");
        }
    }

    public static partial class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            throw new PlatformNotSupportedException("Java objects exist only on Android.");
        }
    }
}
