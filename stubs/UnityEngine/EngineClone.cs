// Stand-in for the Unity engine's native Instantiate: copies an object tree with its components' fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        static readonly Dictionary<Type, FieldInfo[]> copyFields = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<string> standInAssemblies = new HashSet<string> { "UnityEngine", "NGUI", "Plugins", "SLua" };

        // The fields Instantiate copies: the serialized ones (public or [SerializeField], not [NonSerialized], of a type Unity
        // serializes) of script types; every field of the stand-ins' own component types, whose state is not marked for
        // serialization. A field not copied keeps the value its initializer gave the new instance.
        internal static FieldInfo[] CopyFields(Type type)
        {
            FieldInfo[] r;
            lock (copyFields) { if (copyFields.TryGetValue(type, out r)) return r; }
            List<FieldInfo> l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(Transform); t = t.BaseType)
            {
                bool standIn = standInAssemblies.Contains(t.Assembly.GetName().Name);
                foreach (FieldInfo f in t.GetFields(InstanceAll))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (standIn || IsSerialized(f) && SerializedType(f.FieldType)) l.Add(f);
                }
            }
            r = l.ToArray();
            lock (copyFields) copyFields[type] = r;
            return r;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        // Unity serializes primitives, enums, strings, Objects, its own structs, [Serializable] classes and structs, and
        // one-dimensional arrays and List<T> of these; not dictionaries, other collections, interfaces or abstract types.
        static bool SerializedType(Type t)
        {
            if (t.IsArray && t.GetArrayRank() == 1) t = t.GetElementType();
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsInterface || t.IsAbstract || typeof(IEnumerable).IsAssignableFrom(t)) return false;
            return standInAssemblies.Contains(t.Assembly.GetName().Name) || t.IsSerializable && t.Assembly != typeof(object).Assembly;
        }

        internal static Object Clone(Object original)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).go;
            if (srcGo == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) { CallMessage(copy, "Awake"); CallMessage(copy, "OnEnable"); }
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            bool wasBuilding = buildingAsset;
            buildingAsset = false;
            GameObject root;
            try { root = CloneNode(srcGo, map, pairs); }
            finally { buildingAsset = wasBuilding; }
            root.name = srcGo.name + "(Clone)";

            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                foreach (FieldInfo f in CopyFields(p.Key.GetType()))
                    f.SetValue(p.Value, Remap(f.GetValue(p.Key), map));
                Behaviour b = p.Key as Behaviour;
                if (b != null) ((Behaviour)p.Value).enabledFlag = b.enabledFlag;
            }

            if (!buildingAsset && root.activeInHierarchy)
            {
                List<GameObject> nodes = new List<GameObject>();
                CollectActiveSubtree(root, nodes);
                foreach (GameObject n in nodes)
                    foreach (Component c in n.components.ToArray())
                        if (c is MonoBehaviour && !c.destroyed) Activate((MonoBehaviour)c);
            }

            Object result;
            return map.TryGetValue(original, out result) ? result : root;
        }

        static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(src.name);
            g.activeFlag = src.activeFlag;
            g.layer = src.layer;
            g.tag = src.tag;
            map[src] = g;
            Transform st = src.transform, gt = g.transform;
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            map[st] = gt;
            foreach (Component c in src.components)
            {
                if (c.destroyed || c is Transform) continue;
                Component copy;
                GameObject before = constructing;
                constructing = g;
                try { copy = (Component)Activator.CreateInstance(c.GetType(), true); }
                finally { constructing = before; }
                copy.go = g;
                g.components.Add(copy);
                if (copy is MonoBehaviour) behaviours.Add((MonoBehaviour)copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform ch in st.children)
            {
                GameObject cc = CloneNode(ch.go, map, pairs);
                cc.transform.parentTr = gt;
                gt.children.Add(cc.transform);
            }
            return g;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // Objects inside the copied tree are remapped to their copies; arrays and lists are copied (with remapped elements),
        // and plain [Serializable] class values are copied one level deep (with remapped Object fields), as Unity's
        // serialization copies them.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Object o = value as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : value; }
            Array arr = value as Array;
            if (arr != null)
            {
                if (arr.Rank != 1) return arr.Clone();
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            Type t = value.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)value) copy.Add(Remap(e, map));
                return copy;
            }
            if (t.IsClass && t.IsSerializable && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && !(value is IEnumerable))
            {
                // A list, array or nested [Serializable] class held in this value stays shared
                // with the original here, and Object references inside them are not remapped,
                // whereas Unity's serialization copies those values and remaps their references
                // too.
                object copy = memberwiseClone.Invoke(value, null);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(copy, Remap(f.GetValue(copy), map));
                return copy;
            }
            // A [Serializable] struct value is returned as it stands, so an Object reference
            // inside it still points into the original tree; Unity remaps such references inside
            // serialized structs as well.
            return value;
        }
    }
}
