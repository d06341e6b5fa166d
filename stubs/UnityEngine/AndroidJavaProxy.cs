// Stand-in for Unity's UnityEngine.AndroidJavaProxy: a C# implementation of a Java interface; the Java side calls Invoke(methodName, args).
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        /// <summary>Calls this proxy's method of that name and argument count; a class result comes back wrapped.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            object r = AndroidJavaObject.CallMethod(GetType(), this, BindingFlags.Instance, methodName, args ?? new object[0]);
            return AndroidJavaObject.ToResult<AndroidJavaObject>(r);
        }
    }
}
