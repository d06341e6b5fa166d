// Stand-in for Unity's UnityEngine.Mesh: vertex data kept as set; bounds computed from the vertices.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        int[] m_Triangles = new int[0];
        Vector2[] m_Uv = new Vector2[0];
        Color[] m_Colors = new Color[0];

        public Mesh() { }

        internal Mesh Copy()
        {
            return new Mesh
            {
                name = name,
                m_Vertices = (Vector3[])m_Vertices.Clone(),
                m_Triangles = (int[])m_Triangles.Clone(),
                m_Uv = (Vector2[])m_Uv.Clone(),
                m_Colors = (Color[])m_Colors.Clone(),
                bounds = bounds
            };
        }

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
        /// <summary>
        /// Setting triangles leaves bounds untouched in this stub, whereas Unity recalculates the
        /// bounds on this assignment, so the old bounds stay here until RecalculateBounds is
        /// called.
        /// </summary>
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = value != null ? (int[])value.Clone() : new int[0]; } }
        public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
        public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = value != null ? (Color[])value.Clone() : new Color[0]; } }
        public int vertexCount { get { return m_Vertices.Length; } }
        public Bounds bounds { get; set; }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Triangles = new int[0];
            m_Uv = new Vector2[0];
            m_Colors = new Color[0];
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            for (int i = 1; i < m_Vertices.Length; i++) b.Encapsulate(m_Vertices[i]);
            bounds = b;
        }
    }
}
