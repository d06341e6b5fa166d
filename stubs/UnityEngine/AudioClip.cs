// Stand-in for Unity's UnityEngine.AudioClip: a blank placeholder sound with a name and a length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
