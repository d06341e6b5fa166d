// Stand-in for UnityEngine.Application: paths, log events, frame rate, quitting and level loading.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        static string data, persistent;
        static readonly object logLock = new object();
        [ThreadStatic] static bool inLog;

        public static string dataPath { get { if (data == null) data = FindAssets(); return data; } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    string p = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
                    if (string.IsNullOrEmpty(p))
                        p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-client", "persistent");
                    persistent = p;
                }
                Directory.CreateDirectory(persistent);
                return persistent;
            }
        }
        const string PersistentDataPathVariable = "GAME_PERSISTENT_DATA_PATH";

        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// This always reports a local-area connection, whatever the network's state. Unity reports
        /// the device's actual reachability.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        internal static bool isQuitting;


        public static void LoadLevel(string name) { Scenes.LoadNextFrame(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Scenes.LoadNextFrame(name); }

        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            Engine.OnQuit();
        }

        /// <summary>
        /// This only logs the address. Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>
        /// The operation completes at once and every mode counts as granted, with no prompt to the
        /// user as Unity may show.
        /// </summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { AsyncOperation op = new AsyncOperation(); op.Complete(); return op; }
        public static bool HasUserAuthorization(UserAuthorization mode) { return true; }

        static string FindAssets()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "Game.csproj")))
                        return Path.Combine(d.FullName, "Assets");
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }

        internal static void Emit(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            if (stackTrace == null) stackTrace = type == LogType.Log ? "" : new StackTrace(2, false).ToString();
            lock (logLock)
            {
                Console.Error.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);
                // As Unity's log shows an exception with its stack.
                if (type == LogType.Exception && stackTrace != null) Console.Error.WriteLine(stackTrace);
            }
            if (inLog) return;
            inLog = true;
            try
            {
                LogCallback threaded = logMessageReceivedThreaded;
                if (threaded != null) threaded(text, stackTrace, type);
                if (Engine.IsMainThread)
                {
                    LogCallback main = logMessageReceived;
                    if (main != null) main(text, stackTrace, type);
                }
                else Engine.Post(() => { LogCallback main = logMessageReceived; if (main != null) main(text, stackTrace, type); });
            }
            finally { inLog = false; }
        }
    }

    public enum RuntimePlatform { Android = 11 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum UserAuthorization { Microphone = 2 }
}
