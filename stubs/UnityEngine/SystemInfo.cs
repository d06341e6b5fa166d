// Stand-in for UnityEngine.SystemInfo: facts about the device, read from this machine.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string uniqueId;

        public static string deviceModel { get { return "Stand-in " + System.Runtime.InteropServices.RuntimeInformation.OSArchitecture; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static int graphicsShaderLevel { get { return 30; } }
        /// <summary>
        /// The garbage collector's memory limit in MB, not the device's RAM that Unity reports.
        /// </summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static bool supportsImageEffects { get { return false; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }

        // A per-install identifier kept under persistentDataPath, like a device id that survives restarts.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uniqueId != null) return uniqueId;
                string file = Path.Combine(Application.persistentDataPath, "device_id");
                if (File.Exists(file)) uniqueId = File.ReadAllText(file).Trim();
                if (string.IsNullOrEmpty(uniqueId))
                {
                    // This stub makes the id once per install from a random GUID and keeps it in
                    // the device_id file, while Unity's identifier belongs to the device.
                    byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Guid.NewGuid()));
                    uniqueId = Convert.ToHexString(h).ToLowerInvariant();
                    File.WriteAllText(file, uniqueId);
                }
                return uniqueId;
            }
        }
    }

    public enum DeviceType { Handheld = 1 }
}
