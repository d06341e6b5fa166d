// Stand-in for UnityEngine.Object: the base of engine objects, with the null rule for destroyed objects.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        int instanceId = Interlocked.Increment(ref nextId);
        string objName = "";
        internal bool destroyed;

        /// <summary>
        /// The name stays readable after Destroy in this stub, while Unity throws a
        /// MissingReferenceException when a destroyed object's name is read.
        /// </summary>
        public virtual string name { get { return objName; } set { objName = value ?? ""; } }
        public HideFlags hideFlags { get; set; }

        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { Object o = other as Object; if (!ReferenceEquals(other, null) && ReferenceEquals(o, null)) return false; return this == o; }
        /// <summary>
        /// This gives the short type name, as in "Cube (GameObject)", whereas Unity prints the
        /// namespaced type, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal Object CloneShallow()
        {
            Object o = (Object)MemberwiseClone();
            o.instanceId = Interlocked.Increment(ref nextId);
            o.destroyed = false;
            return o;
        }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = !IsAlive(a), bn = !IsAlive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (IsAlive(obj)) Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (IsAlive(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { Engine.MarkDontDestroy(target); }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

        public static Object FindObjectOfType(Type type) { foreach (Object o in Engine.FindObjects(type)) return o; return null; }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjects(type).ToArray(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).ConvertAll(o => (T)o).ToArray(); }
    }
}
