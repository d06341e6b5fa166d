// Stand-in for Spine's SkeletonAnimation component: holds the skeleton's tint and a time scale; nothing animates.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    readonly Spine.Skeleton _skeleton = new Spine.Skeleton();

    public float timeScale = 1f;

    public Spine.Skeleton skeleton
    {
        get { return _skeleton; }
    }
}
