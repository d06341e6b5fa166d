// Stand-in for UnityEngine.Transform: position, rotation and scale of a GameObject in the parent/child tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lpos = Vector3.zero;
        Quaternion lrot = Quaternion.identity;
        Vector3 lscale = Vector3.one;

        internal Transform() { }


        public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
        public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
        public Vector3 localScale { get { return lscale; } set { lscale = value; } }
        public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTr == null ? lpos : parentTr.TransformPoint(lpos); }
            set { localPosition = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTr == null ? lrot : parentTr.rotation * lrot; }
            set { localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            // Multiplies the parent and local scales axis by axis and ignores rotation, so under a
            // rotated parent with non-uniform scale it differs from Unity, which derives
            // lossyScale from the world matrix.
            get { return parentTr == null ? lscale : Vector3.Scale(parentTr.lossyScale, lscale); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// The new parent is not checked against this transform's own subtree, while Unity refuses
        /// such a parent with an error.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTr) return;
            Vector3 wp = Vector3.zero, ws = Vector3.one; Quaternion wr = Quaternion.identity;
            if (worldPositionStays) { wp = position; wr = rotation; ws = lossyScale; }
            bool wasActive = go.activeInHierarchy;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
            }
            bool isActive = go.activeInHierarchy;
            if (wasActive != isActive) Engine.HierarchyActiveChanged(go, isActive);
            Engine.SendToTree(go, "OnTransformParentChanged");
        }

        internal void SetParentQuiet(Transform p)
        {
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in t.children) if (c.go.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        public Vector3 TransformPoint(Vector3 p) { Vector3 r = localRotation * Vector3.Scale(lscale, p) + lpos; return parentTr == null ? r : parentTr.TransformPoint(r); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentTr == null ? p : parentTr.InverseTransformPoint(p);
            q = Quaternion.Inverse(lrot) * (q - lpos);
            return new Vector3(lscale.x != 0 ? q.x / lscale.x : q.x, lscale.y != 0 ? q.y / lscale.y : q.y, lscale.z != 0 ? q.z / lscale.z : q.z);
        }

        // The affine map InverseTransformPoint applies, as a matrix.
        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Vector3 o = InverseTransformPoint(Vector3.zero);
                Vector3 x = InverseTransformPoint(Vector3.right) - o, y = InverseTransformPoint(Vector3.up) - o, z = InverseTransformPoint(Vector3.forward) - o;
                Matrix4x4 m = new Matrix4x4();
                m.m00 = x.x; m.m01 = y.x; m.m02 = z.x; m.m03 = o.x;
                m.m10 = x.y; m.m11 = y.y; m.m12 = z.y; m.m13 = o.y;
                m.m20 = x.z; m.m21 = y.z; m.m22 = z.z; m.m23 = o.z;
                m.m33 = 1f;
                return m;
            }
        }

        public void Rotate(float x, float y, float z) { localRotation = lrot * Quaternion.Euler(new Vector3(x, y, z)); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
