// Stand-in for Unity's UnityEngine.RuntimeAnimatorController: an animator controller asset and its clips.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];

        internal AnimationClip FindClip(string name)
        {
            foreach (AnimationClip c in animationClips) if (c != null && c.name == name) return c;
            return null;
        }
    }
}
