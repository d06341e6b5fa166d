// Stand-in for the Unity engine's native core: object registry, message dispatch, the frame loop, coroutines, Invoke and destruction.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    internal static partial class Engine
    {
        const BindingFlags InstanceAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static int mainThreadId = Thread.CurrentThread.ManagedThreadId;
        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static int deadGameObjects, deadBehaviours;
        [ThreadStatic] internal static GameObject constructing;
        internal static bool buildingAsset;

        sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public float repeat; }

        internal static bool IsMainThread { get { return Thread.CurrentThread.ManagedThreadId == mainThreadId; } }
        internal static void SetMainThread() { mainThreadId = Thread.CurrentThread.ManagedThreadId; }
        internal static void Post(Action a) { posted.Enqueue(a); }

        // ---- registry ----
        internal static void Register(GameObject g)
        {
            if (buildingAsset) { g.isAsset = true; return; }
            gameObjects.Add(g);
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            for (int i = 0; i < gameObjects.Count; i++) { GameObject g = gameObjects[i]; if (!g.destroyed) yield return g; }
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject g in LiveGameObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) { r.Add(g); continue; }
                foreach (Component c in g.components)
                    if (!c.destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabledFlag)) r.Add(c);
            }
            return r;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject g in LiveGameObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (slash < 0) { if (g.name == first) return g; continue; }
                if (g.transform.parentTr != null && name.StartsWith("/")) continue;
                if (g.name != first) continue;
                Transform t = g.transform.Find(path.Substring(slash + 1));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }

        static bool referencesLoaded;

        internal static Type FindType(string name)
        {
            Type t;
            lock (typeCache)
            {
                if (typeCache.TryGetValue(name, out t)) return t;
            }
            if (!referencesLoaded)
            {
                // Types named in data may live in assemblies nothing has touched yet (NGUI, Plugins).
                referencesLoaded = true;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (AssemblyName r in a.GetReferencedAssemblies())
                        try { Assembly.Load(r); } catch (Exception) { }
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type x in types)
                {
                    if (x == null) continue;
                    if (x.FullName == name) { t = x; break; }
                    if (t == null && x.Name == name) t = x;
                }
                if (t != null && t.FullName == name) break;
            }
            lock (typeCache) typeCache[name] = t;
            return t;
        }

        // ---- components and the message order ----
        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: cannot add " + (type == null ? "null" : type.Name));
                return null;
            }
            if (type == typeof(Transform)) return g.transform;
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent rc = (RequireComponent)a;
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && g.GetComponent(req) == null) AddComponent(g, req);
            }
            Component c;
            GameObject before = constructing;
            constructing = g;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            finally { constructing = before; }
            c.go = g;
            g.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                behaviours.Add(mb);
                if (!g.isAsset && g.activeInHierarchy) Activate(mb);
            }
            return c;
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; CallMessage(mb, "Awake"); }
            if (mb.enabledFlag && !mb.enabledCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.enabledCalled = true;
                CallMessage(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.enabledCalled) { mb.enabledCalled = false; CallMessage(mb, "OnDisable"); }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.destroyed || mb.go == null || mb.go.isAsset || !mb.go.activeInHierarchy) return;
            if (b.enabledFlag) Activate(mb); else Deactivate(mb);
        }

        internal static void HierarchyActiveChanged(GameObject g, bool nowActive)
        {
            if (g.isAsset) return;
            List<GameObject> nodes = new List<GameObject>();
            CollectActiveSubtree(g, nodes);
            foreach (GameObject n in nodes)
            {
                foreach (Component c in n.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (nowActive) { if (n.activeInHierarchy) Activate(mb); }
                    else { Deactivate(mb); StopCoroutines(mb, x => true); }
                }
            }
        }

        static void CollectActiveSubtree(GameObject g, List<GameObject> nodes)
        {
            nodes.Add(g);
            foreach (Transform c in g.transform.children)
                if (c.go.activeFlag) CollectActiveSubtree(c.go, nodes);
        }

        static void CollectSubtree(GameObject g, List<GameObject> nodes)
        {
            nodes.Add(g);
            foreach (Transform c in g.transform.children) CollectSubtree(c.go, nodes);
        }

        static bool InSubtree(GameObject n, GameObject root)
        {
            for (Transform t = n.transform; t != null; t = t.parentTr) if (t.go == root) return true;
            return false;
        }

        // ---- finding and calling methods by name ----
        static MethodInfo[] Methods(Type type, string name)
        {
            (Type, string) key = (type, name);
            MethodInfo[] ms;
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out ms)) return ms;
            }
            List<MethodInfo> found = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(InstanceAll))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) found.Add(m);
                if (found.Count > 0) break;
            }
            ms = found.ToArray();
            lock (methodCache) methodCache[key] = ms;
            return ms;
        }

        internal static bool HasMessage(object target, string name) { return Methods(target.GetType(), name).Length > 0; }

        static MethodInfo Pick(MethodInfo[] ms, object value, bool hasValue)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; }
                else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
            }
            if (hasValue && one != null) return one;
            if (none != null) return none;
            return one;
        }

        static object Call(object target, MethodInfo m, object value)
        {
            try
            {
                return m.GetParameters().Length == 0 ? m.Invoke(target, null) : m.Invoke(target, new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static object CallMessage(object target, string name)
        {
            MethodInfo[] ms = Methods(target.GetType(), name);
            if (ms.Length == 0) return null;
            MethodInfo m = Pick(ms, null, false);
            if (m == null || m.GetParameters().Length != 0) return null;
            object r = Call(target, m, null);
            MonoBehaviour mb = target as MonoBehaviour;
            if (mb != null && r is IEnumerator && !mb.destroyed) StartCoroutine(mb, (IEnumerator)r);
            return r;
        }

        internal static object CallByName(object target, string name, object value, bool hasValue)
        {
            MethodInfo m = Pick(Methods(target.GetType(), name), value, hasValue && value != null);
            if (m == null) return null;
            return Call(target, m, value);
        }

        internal static bool Send(GameObject g, string name, object value)
        {
            bool any = false;
            foreach (Component c in g.components.ToArray())
            {
                if (c.destroyed) continue;
                MethodInfo m = Pick(Methods(c.GetType(), name), value, value != null);
                if (m == null) continue;
                any = true;
                object r = Call(c, m, value);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && r is IEnumerator && !mb.destroyed) StartCoroutine(mb, (IEnumerator)r);
            }
            return any;
        }

        internal static void SendToTree(GameObject g, string name)
        {
            if (g.isAsset) return;
            List<GameObject> nodes = new List<GameObject>();
            CollectSubtree(g, nodes);
            foreach (GameObject n in nodes)
                foreach (Component c in n.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed && HasMessage(c, name)) CallMessage(c, name);
        }


        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner; c.root = routine;
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && !c.done && which(c)) c.done = true;
        }

        static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            c.waitFor = null;
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { c.stack.Push(nested); continue; }
                c.waitFor = y;
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) c.waitUntil = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            object y = c.waitFor;
            if (y == null) return c.steppedFrame != Time.frameCount;
            if (y is WaitForSeconds) return Time.time >= c.waitUntil;
            if (y is WaitForEndOfFrame) return false;
            Coroutine other = y as Coroutine;
            if (other != null) return other.done;
            AsyncOperation op = y as AsyncOperation;
            if (op != null) return op.isDone;
            return c.steppedFrame != Time.frameCount;
        }

        static void RunCoroutines(Func<Coroutine, bool> ready)
        {
            int n = coroutines.Count;
            for (int i = 0; i < n && i < coroutines.Count; i++)
            {
                Coroutine c = coroutines[i];
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + (time < 0 ? 0 : time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }


        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (Time.time < e.due) continue;
                if (e.repeat < 0) invokes.Remove(e);
                else e.due += e.repeat > 0 ? e.repeat : Time.deltaTime;
                if (!e.owner.go.activeInHierarchy && e.repeat >= 0) continue;
                // When no method of that name matches, this call is skipped silently, whereas
                // Unity logs an error that the Invoke couldn't be called.
                CallByName(e.owner, e.method, null, false);
            }
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject g = obj as GameObject;
            Component comp = obj as Component;
            if (g != null)
            {
                List<GameObject> nodes = new List<GameObject>();
                CollectSubtree(g, nodes);
                if (!g.isAsset && g.activeInHierarchy)
                    foreach (GameObject n in nodes)
                        foreach (Component c in n.components.ToArray())
                            if (c is MonoBehaviour && !c.destroyed) Deactivate((MonoBehaviour)c);
                foreach (GameObject n in nodes)
                    foreach (Component c in n.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.awoken && !mb.destroyed && InSubtree(n, g)) { mb.awoken = false; CallMessage(mb, "OnDestroy"); }
                    }
                // What an OnDestroy moved out of the hierarchy (a pool taking back its objects) lives on.
                nodes.Clear();
                CollectSubtree(g, nodes);
                foreach (GameObject n in nodes)
                {
                    foreach (Component c in n.components) Kill(c);
                    n.destroyed = true;
                    if (!n.isAsset) deadGameObjects++;
                }
                Transform p = g.transform.parentTr;
                if (p != null) { p.children.Remove(g.transform); g.transform.parentTr = null; }
            }
            else if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && comp.go != null && !comp.go.isAsset)
                {
                    Deactivate(mb);
                    if (mb.awoken) { mb.awoken = false; CallMessage(mb, "OnDestroy"); }
                }
                if (comp.go != null) comp.go.components.Remove(comp);
                Kill(comp);
            }
            else
            {
                if (obj is ScriptableObject) { CallMessage(obj, "OnDisable"); CallMessage(obj, "OnDestroy"); }
                obj.destroyed = true;
            }
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                deadBehaviours++;
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
            }
        }

        internal static void MarkDontDestroy(Object target)
        {
            GameObject g = target as GameObject;
            if (g == null && target is Component) g = ((Component)target).go;
            if (g == null) return;
            g.transform.root.go.dontDestroy = true;
        }

        internal static void DestroyScene() { DestroyRoots(false); }

        // At quit Unity destroys everything, DontDestroyOnLoad objects included.
        internal static void DestroyAll() { DestroyRoots(true); }

        static void DestroyRoots(bool all)
        {
            foreach (GameObject g in new List<GameObject>(LiveGameObjects()))
                if (!g.destroyed && g.transform.parentTr == null && (all || !g.dontDestroy)) DestroyNow(g);
            Compact();
        }

        static void Compact()
        {
            if (deadGameObjects > 0) { gameObjects.RemoveAll(g => g.destroyed); deadGameObjects = 0; }
            if (deadBehaviours > 0) { behaviours.RemoveAll(b => b.destroyed); deadBehaviours = 0; }
        }

        internal static void OnQuit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken && HasMessage(mb, "OnApplicationQuit")) CallMessage(mb, "OnApplicationQuit");
            PlayerPrefs.SaveIfLoaded();
        }

        // ---- the frame ----
        static bool HasUpdate(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Length > 0; }

        internal static void RunPosted()
        {
            Action a;
            int n = posted.Count;
            while (n-- > 0 && posted.TryDequeue(out a))
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>
        /// Frame runs only Start, Update and LateUpdate on behaviours; unlike Unity's player loop,
        /// it makes no FixedUpdate call.
        /// </summary>
        internal static void Frame()
        {
            Time.NextFrame();
            RunPosted();

            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
            {
                if (mb.started || mb.destroyed || !mb.enabledCalled) continue;
                mb.started = true;
                if (HasUpdate(mb, "Start")) CallMessage(mb, "Start");
            }


            foreach (MonoBehaviour mb in list)
                if (mb.started && !mb.destroyed && mb.enabledCalled && HasUpdate(mb, "Update")) CallMessage(mb, "Update");

            RunInvokes();
            RunCoroutines(Ready);

            foreach (MonoBehaviour mb in list)
                if (mb.started && !mb.destroyed && mb.enabledCalled && HasUpdate(mb, "LateUpdate")) CallMessage(mb, "LateUpdate");

            RunCoroutines(c => c.waitFor is WaitForEndOfFrame);

            if (pendingDestroy.Count > 0)
            {
                KeyValuePair<Object, float>[] due = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (KeyValuePair<Object, float> d in due)
                {
                    if (d.Value > Time.time) pendingDestroy.Add(d);
                    else if (!d.Key.destroyed) DestroyNow(d.Key);
                }
            }
            Compact();
        }
    }
}
