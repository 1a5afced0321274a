// Stand-in for Unity's AndroidJavaObject, AndroidJavaClass and AndroidJNI (engine not available
// here). This is never Android, so, as off the device, every use throws.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal static Exception Off(string what) => new Exception(what + " is not available: not running on Android");
        protected AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args) => throw Off("AndroidJavaObject");
        public void Call(string methodName, params object[] args) => throw Off("AndroidJavaObject");
        public T Call<T>(string methodName, params object[] args) => throw Off("AndroidJavaObject");
        public T GetStatic<T>(string fieldName) => throw Off("AndroidJavaObject");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => throw Off("AndroidJavaClass");
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() => throw AndroidJavaObject.Off("AndroidJNI");
    }
}
