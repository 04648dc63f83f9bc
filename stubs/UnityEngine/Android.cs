// The Unity engine's stand-in: AndroidJavaClass/AndroidJavaObject, handing each call to AndroidJNIHost.Handler.
using System;

namespace UnityEngine
{
    /// <summary>Answers Java calls: (javaName, member, args) -> result. The platform stand-in sets it.</summary>
    public static class AndroidJNIHost
    {
        public static Func<string, string, object[], object> Handler;

        internal static object Send(string javaName, string member, object[] args)
        {
            Func<string, string, object[], object> h = Handler;
            if (h == null) { Debug.LogWarning("No Java side: " + javaName + "." + member + " is not answered"); return null; }
            return h(javaName, member, args ?? new object[0]);
        }

        internal static T As<T>(object result, string javaName, string member)
        {
            if (result is T t) return t;
            if (typeof(T) == typeof(AndroidJavaObject) || typeof(T) == typeof(AndroidJavaClass))
                return (T)(object)(typeof(T) == typeof(AndroidJavaClass) ? new AndroidJavaClass(javaName + "." + member) : new AndroidJavaObject(javaName + "." + member, 0));
            if (result == null) return default(T);
            return (T)Convert.ChangeType(result, typeof(T));
        }
    }

    public class AndroidJavaObject
    {
        internal readonly string m_javaName;
        /// <summary>
        /// The constructor's arguments are ignored and no Java object is created, unlike Unity,
        /// which builds the object on the Java side with them.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { m_javaName = className; }
        internal AndroidJavaObject(string javaName, int marker) { m_javaName = javaName; }

        public void Call(string methodName, params object[] args) { AndroidJNIHost.Send(m_javaName, methodName, args); }
        public T GetStatic<T>(string fieldName) { return AndroidJNIHost.As<T>(AndroidJNIHost.Send(m_javaName, fieldName, null), m_javaName, fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
