// Stand-in for the Android app's own configuration (build version, channel, device id, the signed-in account): read from Assets/StreamingAssets/android_settings.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace com.norbeno.throne
{
    internal static class AndroidSettings
    {
        public const string FileName = "android_settings.json";
        static Dictionary<string, string> values;

        // A key the file leaves out reads as "".
        public static string Get(string key)
        {
            if (values == null)
            {
                values = Load();
            }
            string v;
            return values.TryGetValue(key, out v) ? v : string.Empty;
        }

        static Dictionary<string, string> Load()
        {
            string path = Path.Combine(Application.streamingAssetsPath, FileName);
            Dictionary<string, string> r = new Dictionary<string, string>();
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    r[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                }
            }
            return r;
        }
    }
}
