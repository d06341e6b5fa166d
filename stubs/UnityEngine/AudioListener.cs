// Stand-in for Unity's UnityEngine.AudioListener: the ears of the scene (nothing is heard).
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
    }
}
