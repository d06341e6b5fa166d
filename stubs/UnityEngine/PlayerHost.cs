// Stand-in for the Unity player's native side: what the start program (stubs/Player) drives: paths, scenes, frames, and the screen's input hooks.
using System;

namespace UnityEngine
{
    public static class PlayerHost
    {
        /// <summary>Delivers a tap on an object, as the touch screen would (set by the UI toolkit stand-in).</summary>
        public static Action<GameObject> Tap;
        /// <summary>Delivers typed text to an input object (set by the UI toolkit stand-in).</summary>
        public static Action<GameObject, string> Type;

        public static void Init(string dataPath, string persistentDataPath)
        {
            Engine.SetMainThread();
            if (dataPath != null) Application.dataPath = dataPath;
            if (persistentDataPath != null) Application.persistentDataPath = persistentDataPath;
        }

        public static void RegisterScene(string name, Action build) { Scenes.Register(name, build); }
        public static void LoadScene(string name) { Scenes.Load(name); }
        public static void RunFrame() { Engine.Frame(); }
        public static void Post(Action action) { Engine.Post(action); }
        public static bool QuitRequested { get { return Application.isQuitting; } }
        public static void Shutdown() { PlayerPrefs.SaveIfLoaded(); }

        /// <summary>The live root objects, in creation order.</summary>
        public static GameObject[] Roots()
        {
            System.Collections.Generic.List<GameObject> r = new System.Collections.Generic.List<GameObject>();
            foreach (GameObject g in Engine.LiveGameObjects()) if (g.transform.parent == null) r.Add(g);
            return r.ToArray();
        }

        /// <summary>Finds an object by path "Root/Child/..." among the live objects, inactive ones included.</summary>
        public static GameObject FindPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string p = path.Trim('/');
            int slash = p.IndexOf('/');
            string first = slash < 0 ? p : p.Substring(0, slash);
            foreach (GameObject g in Engine.LiveGameObjects())
            {
                if (g.transform.parent != null || g.name != first) continue;
                if (slash < 0) return g;
                Transform t = g.transform.Find(p.Substring(slash + 1));
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }
}
