// Stand-in for Unity's UnityEngine.RaycastHit: what a Physics ray cast hit and how far along the ray.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public float distance { get; set; }
    }
}
