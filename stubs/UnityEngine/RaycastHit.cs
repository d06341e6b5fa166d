// Stand-in for Unity's UnityEngine.RaycastHit: what a Physics ray cast hit, where and how far along the ray.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
