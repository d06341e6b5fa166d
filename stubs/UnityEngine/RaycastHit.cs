// Stand-in for Unity's UnityEngine.RaycastHit: what a physics ray cast hit (here nothing ever is).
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
