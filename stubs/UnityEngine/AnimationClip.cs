// Stand-in for Unity's UnityEngine.AnimationClip: a blank placeholder clip with a name and a length.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
