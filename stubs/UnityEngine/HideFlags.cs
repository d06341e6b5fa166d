// Stand-in for UnityEngine.HideFlags.
namespace UnityEngine
{
    [System.Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1 }
}
