// Stand-in for Unity's UnityEngine.BoxCollider: keeps its box (centre and size); no physics.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
}
