// Stand-in for UnityEngine.AssetBundle: a bundle file is a text file listing, one a line, the asset paths it holds
// (relative to the project folder, e.g. Assets/Resources/UI/Login.prefab); assets load from those files.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, string> assets = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly List<Object> loaded = new List<Object>();

        AssetBundle() { }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            AssetBundle b = new AssetBundle();
            b.name = Path.GetFileName(path);
            foreach (string line in File.ReadAllLines(path))
            {
                string a = line.Trim().Replace('\\', '/');
                if (a.Length == 0 || a.StartsWith("#")) continue;
                b.assets[a] = a;
            }
            return b;
        }

        public string[] GetAllAssetNames()
        {
            List<string> r = new List<string>();
            foreach (string a in assets.Keys) r.Add(a.ToLowerInvariant());
            return r.ToArray();
        }


        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            if (destroyed) return null;
            string rel;
            if (name == null || !assets.TryGetValue(name.Replace('\\', '/'), out rel)) return null;
            string file = AssetLoader.FindFile(Path.Combine(AssetLoader.ProjectRoot, rel), type);
            Object o = AssetLoader.Load(file, type);
            if (o != null) loaded.Add(o);
            return o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in loaded) { AssetLoader.Forget(o); if (Object.IsAlive(o)) DestroyImmediate(o); }
            loaded.Clear();
            destroyed = true;
        }
    }
}
