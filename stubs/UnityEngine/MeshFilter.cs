// Stand-in for Unity's UnityEngine.MeshFilter: holds the mesh a MeshRenderer would draw.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        bool m_Own;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Own = false; } }

        /// <summary>This filter's own copy of the mesh, made on first use as Unity does.</summary>
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) { m_Mesh = new Mesh(); m_Own = true; }
                else if (!m_Own) { m_Mesh = m_Mesh.Copy(); m_Own = true; }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Own = true; }
        }
    }
}
