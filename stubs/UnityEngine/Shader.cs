// Stand-in for Unity's UnityEngine.Shader: a named placeholder (no GPU) and property ids.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        Shader(string name) { this.name = name; }

        public int renderQueue { get { return 2000; } }
        public bool isSupported { get { return true; } }

        /// <summary>Every shader name resolves to a placeholder shader of that name (nothing is drawn).</summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (s_Shaders)
            {
                Shader s;
                if (!s_Shaders.TryGetValue(name, out s) || s == null) s_Shaders[name] = s = new Shader(name);
                return s;
            }
        }

        public static int PropertyToID(string name)
        {
            lock (s_Ids)
            {
                int id;
                if (!s_Ids.TryGetValue(name ?? "", out id)) s_Ids[name ?? ""] = id = s_Ids.Count + 1;
                return id;
            }
        }
    }
}
