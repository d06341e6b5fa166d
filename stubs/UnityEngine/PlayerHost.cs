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
                Transform t = Find(g.transform, p.Substring(slash + 1).Split('/'), 0);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // Like Transform.Find, but tries each child of a repeated name (two dialogs open under masks of one name);
        // "name[n]" takes only the n-th child of that name (from 0), for the rows of a list.
        static Transform Find(Transform t, string[] names, int i)
        {
            if (i == names.Length) return t;
            string name = names[i];
            int pick = -1, open = name.EndsWith("]") ? name.LastIndexOf('[') : -1;
            if (open > 0 && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out pick)) name = name.Substring(0, open);
            else pick = -1;
            for (int c = 0, n = 0; c < t.childCount; c++)
            {
                Transform child = t.GetChild(c);
                if (child.name != name || (pick >= 0 && n++ != pick)) continue;
                Transform found = Find(child, names, i + 1);
                if (found != null) return found;
            }
            return null;
        }
    }
}
