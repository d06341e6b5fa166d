// Stand-in for UnityEngine.PlayerPrefs: key/value settings persisted to a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;
        static readonly object sync = new object();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

        // File format: one entry a line, "<type char> <escaped key>\t<escaped value>", type i, f or s.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                string path = FilePath;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (line.Length < 2 || tab < 0) continue;
                        values[line[0] + Unescape(line.Substring(2, tab - 2))] = Unescape(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else b.Append(c);
            }
            return b.ToString();
        }

        static void Set(char type, string key, string value)
        {
            // The lock lets any thread read and write these settings in this stub, while Unity
            // allows PlayerPrefs calls only on the main thread and throws elsewhere.
            lock (sync)
            {
                Dictionary<string, string> v = Values;
                v.Remove("i" + key); v.Remove("f" + key); v.Remove("s" + key);
                v[type + key] = value;
            }
        }

        static string Get(char type, string key)
        {
            lock (sync)
            {
                string s;
                return Values.TryGetValue(type + key, out s) ? s : null;
            }
        }

        public static void SetInt(string key, int value) { Set('i', key, value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string s = Get('i', key); int r; return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
        public static void SetFloat(string key, float value) { Set('f', key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string s = Get('f', key); float r; return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out r) ? r : defaultValue; }
        public static void SetString(string key, string value) { Set('s', key, value ?? ""); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get('s', key) ?? defaultValue; }

        public static bool HasKey(string key) { lock (sync) { Dictionary<string, string> v = Values; return v.ContainsKey("i" + key) || v.ContainsKey("f" + key) || v.ContainsKey("s" + key); } }
        public static void DeleteKey(string key) { lock (sync) { Dictionary<string, string> v = Values; v.Remove("i" + key); v.Remove("f" + key); v.Remove("s" + key); } }
        public static void DeleteAll() { lock (sync) { Values.Clear(); } }

        public static void Save()
        {
            lock (sync)
            {
                StringBuilder b = new StringBuilder();
                foreach (KeyValuePair<string, string> e in Values)
                    b.Append(e.Key[0]).Append(' ').Append(Escape(e.Key.Substring(1))).Append('\t').Append(Escape(e.Value)).Append('\n');
                string path = FilePath, tmp = path + ".tmp";
                File.WriteAllText(tmp, b.ToString(), new UTF8Encoding(false));
                File.Move(tmp, path, true);
            }
        }

        internal static void SaveIfLoaded() { if (values != null) Save(); }
    }
}
