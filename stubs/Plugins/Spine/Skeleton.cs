// Stand-in for Spine's Skeleton: the tint (R, G, B, A) that the renderer multiplies into every slot.
namespace Spine
{
    public class Skeleton
    {
        public float R { get; set; } = 1f;
        public float G { get; set; } = 1f;
        public float B { get; set; } = 1f;
        public float A { get; set; } = 1f;
    }
}
