// Stand-in for UnityEngine.Resources: loads assets from the Resources folders under Assets/.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Every folder named Resources under Assets/, Assets/Resources first.
        static List<string> roots;

        static IEnumerable<string> Roots()
        {
            if (roots == null)
            {
                List<string> r = new List<string>();
                string main = Path.Combine(Application.dataPath, "Resources");
                if (Directory.Exists(main)) r.Add(main);
                if (Directory.Exists(Application.dataPath))
                    foreach (string d in Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories))
                        if (!r.Contains(d)) r.Add(d);
                roots = r;
            }
            return roots;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            foreach (string root in Roots())
            {
                string file = AssetLoader.FindFile(Path.Combine(root, path.Replace('\\', '/')), systemTypeInstance);
                if (file == null) continue;
                Object o = AssetLoader.Load(file, systemTypeInstance);
                if (o != null) return o;
            }
            return null;
        }



        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            // The operation is already done when it is returned here, while in Unity the unload
            // runs asynchronously and the operation completes later.
            op.Complete();
            return op;
        }
    }

}
