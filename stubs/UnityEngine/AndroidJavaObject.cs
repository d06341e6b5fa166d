// Stand-in for Unity's UnityEngine.AndroidJavaObject: a "Java" object here is a C# object of the class with the same full name (the Android side lives in the Plugins assembly).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;
        static readonly HashSet<string> s_Logged = new HashSet<string>();

        /// <summary>The C# class standing for the Java class; null when the name resolves nowhere (calls then do nothing).</summary>
        internal readonly Type m_Type;
        /// <summary>The C# instance standing for the Java object; null for a class.</summary>
        internal readonly object m_Instance;

        internal AndroidJavaObject(object instance)
        {
            m_Instance = instance;
            m_Type = instance.GetType();
        }

        /// <summary>
        /// A class name that matches no C# type leaves m_Type null. Calls and GetStatic then do
        /// nothing and give null or default, after logging one warning per name. Unity throws an
        /// AndroidJavaException when the Java class cannot be found.
        /// </summary>
        internal AndroidJavaObject(string className, bool isClass)
        {
            m_Type = ResolveClass(className);
        }

        /// <summary>Finds the C# type named like the Java class (a$B nested class = a+B), loading the Plugins assembly if needed.</summary>
        internal static Type ResolveClass(string className)
        {
            string name = (className ?? "").Replace('/', '.').Replace('$', '+');
            Type t = Search(name);
            if (t == null)
            {
                try { Assembly.Load("Plugins"); } catch (Exception) { }
                t = Search(name);
            }
            if (t == null) LogOnce("AndroidJavaClass: no class " + className + " here; its calls do nothing.");
            return t;
        }

        static Type Search(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null) return t;
            }
            return null;
        }

        static void LogOnce(string message)
        {
            lock (s_Logged) if (!s_Logged.Add(message)) return;
            Debug.LogWarning(message);
        }

        public void Call(string methodName, params object[] args) { Invoke(m_Instance, BindingFlags.Instance, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return ToResult<T>(Invoke(m_Instance, BindingFlags.Instance, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, BindingFlags.Static, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return ToResult<T>(Invoke(null, BindingFlags.Static, methodName, args)); }
        public T GetStatic<T>(string fieldName) { return ToResult<T>(GetMember(null, BindingFlags.Static, fieldName)); }

        object Invoke(object target, BindingFlags kind, string methodName, object[] args)
        {
            if (m_Type == null) return null;
            return CallMethod(m_Type, target, kind, methodName, args ?? new object[0]);
        }

        /// <summary>Calls the method of that name and argument count whose parameters take the (converted) arguments.</summary>
        internal static object CallMethod(Type type, object target, BindingFlags kind, string methodName, object[] args)
        {
            foreach (MethodInfo m in type.GetMethods(Any | kind | BindingFlags.FlattenHierarchy))
            {
                if (m.Name != methodName) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                object[] converted;
                if (!ConvertArgs(ps, args, out converted)) continue;
                try { return m.Invoke(target, converted); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            }
            throw new MissingMethodException(type.FullName, methodName + " (" + args.Length + " arguments)");
        }

        object GetMember(object target, BindingFlags kind, string name)
        {
            if (m_Type == null) return null;
            FieldInfo f = m_Type.GetField(name, Any | kind | BindingFlags.FlattenHierarchy);
            if (f != null) return f.GetValue(target);
            PropertyInfo p = m_Type.GetProperty(name, Any | kind | BindingFlags.FlattenHierarchy);
            if (p != null) return p.GetValue(target, null);
            throw new MissingFieldException(m_Type.FullName, name);
        }

        static bool ConvertArgs(ParameterInfo[] ps, object[] args, out object[] converted)
        {
            converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                object a = args[i];
                AndroidJavaObject wrapped = a as AndroidJavaObject;
                if (wrapped != null && !(ps[i].ParameterType.IsInstanceOfType(a))) a = wrapped.m_Instance;
                Type pt = ps[i].ParameterType;
                if (a == null) { if (pt.IsValueType) return false; converted[i] = null; continue; }
                if (pt.IsInstanceOfType(a)) { converted[i] = a; continue; }
                if (a is IConvertible && (pt.IsPrimitive || pt == typeof(string)))
                {
                    try { converted[i] = Convert.ChangeType(a, pt); continue; }
                    catch (Exception) { return false; }
                }
                return false;
            }
            return true;
        }

        /// <summary>A result of a class (not a primitive or string) reaches AndroidJavaObject callers wrapped.</summary>
        internal static T ToResult<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)(value as AndroidJavaObject ?? new AndroidJavaObject(value));
            if (value is T) return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
