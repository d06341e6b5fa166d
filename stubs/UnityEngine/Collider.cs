// Stand-in for Unity's UnityEngine.Collider: a shape that can be switched on and off, which Physics ray casts hit.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>Where the ray enters the shape (its distance along the ray), for Physics.</summary>
        internal virtual bool Cast(Ray ray, out float distance) { distance = 0f; return false; }
    }
}
