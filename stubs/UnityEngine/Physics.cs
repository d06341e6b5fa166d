// Stand-in for Unity's UnityEngine.Physics: ray casts against the enabled colliders of active objects, with Unity's layer masks; nothing else is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Unity's default mask: every layer but "Ignore Raycast".
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }

        // The nearest hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            foreach (RaycastHit h in RaycastAll(ray, maxDistance, layerMask))
                if (hitInfo.collider == null || h.distance < hitInfo.distance) hitInfo = h;
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }

        // Every hit, in no particular order (as in Unity).
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float d;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Cast(ray, out d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d });
            }
            return hits.ToArray();
        }
    }
}
