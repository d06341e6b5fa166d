// Stand-in for the Unity player's native side that the start program (stubs/Player) drives: paths, scenes, frames, the object tree.
using System;

namespace UnityEngine
{
    public static class PlayerHost
    {
        /// <summary>Makes the calling thread the main thread, the one that runs frames.</summary>
        public static void Init() { Engine.SetMainThread(); }

        public static void RegisterScene(string name, Action build) { Scenes.Register(name, build); }
        public static void LoadScene(string name) { Scenes.Load(name); }
        public static void RunFrame() { Engine.Frame(); }
        public static bool QuitRequested { get { return Application.isQuitting; } }
        public static void Shutdown() { Engine.DestroyAll(); PlayerPrefs.SaveIfLoaded(); }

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
                Transform t = Walk(g.transform, p.Substring(slash + 1));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // As Transform.Find, but a part "name[i]" is the i-th (from 0) child of that name, for list rows sharing one.
        static Transform Walk(Transform t, string path)
        {
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                int open = part.EndsWith("]") ? part.LastIndexOf('[') : -1;
                string name = open < 0 ? part : part.Substring(0, open);
                int index = open < 0 ? 0 : int.Parse(part.Substring(open + 1, part.Length - open - 2));
                Transform found = null;
                for (int i = 0; i < t.childCount && found == null; i++)
                    if (t.GetChild(i).name == name && index-- == 0) found = t.GetChild(i);
                if (found == null) return null;
                t = found;
            }
            return t;
        }
    }
}
