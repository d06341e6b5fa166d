// Stand-in for Unity's UnityEngine.BoxCollider: a box (centre and size) in its object's space, which Physics ray casts hit.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Cast(Ray ray, out float distance)
        {
            // The ray in the box's space; a point's parameter along it is the same as along the world ray.
            Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) far = -1f;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            // A ray that starts inside the box does not hit it, as in Unity.
            return near >= 0f && near <= far;
        }
    }
}
