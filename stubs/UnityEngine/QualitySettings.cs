// Stand-in for UnityEngine.QualitySettings: rendering quality switches, kept and not used.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
