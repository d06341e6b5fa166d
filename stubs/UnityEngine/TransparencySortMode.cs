// Stand-in for Unity's UnityEngine.TransparencySortMode.
namespace UnityEngine
{
    public enum TransparencySortMode
    {
        Default = 0,
        Perspective = 1,
        Orthographic = 2
    }
}
