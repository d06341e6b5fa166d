// Stand-in for UnityEngine.ScriptableObject: a data object not attached to a GameObject (loaded from a .asset JSON file).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
