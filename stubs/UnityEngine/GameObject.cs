// Stand-in for UnityEngine.GameObject: a named node of the scene tree holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool dontDestroy;
        internal bool isAsset;
        Transform tr;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            this.components.Add(tr);
            Engine.Register(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer in this stub, while Unity accepts only layers 0 to 31 and
        /// reports an error for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parentTr)
                    if (!t.go.activeFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool before = activeInHierarchy;
            activeFlag = value;
            bool after = activeInHierarchy;
            if (before != after) Engine.HierarchyActiveChanged(this, after);
        }

        /// <summary>
        /// A plain string comparison in this stub, whereas Unity also reports an error when the tag
        /// given is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return tagName == tag; }

        public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (Object.IsAlive(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (Object.IsAlive(c) && c.GetType().Name == type) return c;
            return null;
        }
        public Component[] GetComponents(Type type)
        {
            List<Component> r = new List<Component>();
            foreach (Component c in components) if (Object.IsAlive(c) && type.IsInstanceOfType(c)) r.Add(c);
            return r.ToArray();
        }
        public T[] GetComponents<T>() { List<T> r = new List<T>(); GetComponents<T>(r); return r.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in components) if (Object.IsAlive(c) && c is T) results.Add((T)(object)c);
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        // The object called on is searched whatever its state; below it, only children whose own flag is on.
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            // When includeInactive is false, Unity returns null if the object called on is itself
            // inactive; this stub searches it anyway.
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform ch in tr.children)
            {
                if (!includeInactive && !ch.go.activeFlag) continue;
                c = ch.go.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = tr; t != null; t = t.parentTr)
            {
                if (!t.go.activeInHierarchy) continue;
                Component c = t.go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(type, includeInactive, r, true);
            return r.ToArray();
        }
        void CollectInChildren(Type type, bool includeInactive, List<Component> r, bool root)
        {
            if (!includeInactive && !(root ? activeInHierarchy : activeFlag)) return;
            foreach (Component c in components) if (Object.IsAlive(c) && type.IsInstanceOfType(c)) r.Add(c);
            foreach (Transform ch in tr.children) ch.go.CollectInChildren(type, includeInactive, r, false);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> r = new List<T>(); GetComponentsInChildren<T>(includeInactive, r); return r.ToArray(); }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (Component c in GetComponentsInChildren(typeof(T), includeInactive)) results.Add((T)(object)c);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) { return Engine.FindGameObject(name); }
    }
}
