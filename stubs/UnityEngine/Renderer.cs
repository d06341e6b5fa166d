// Stand-in for Unity's UnityEngine.Renderer: keeps what the code sets (materials, sorting, enabled) and draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_SharedMaterials = new Material[0];
        bool m_Instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set { m_SharedMaterials = new Material[] { value }; m_Instanced = false; }
        }

        /// <summary>The renderer's own copies of its materials, made on first use as Unity does.</summary>
        public Material material
        {
            get { Instance(); return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set { m_SharedMaterials = new Material[] { value }; m_Instanced = true; }
        }

        void Instance()
        {
            if (m_Instanced) return;
            m_Instanced = true;
            Material[] own = new Material[m_SharedMaterials.Length];
            for (int i = 0; i < own.Length; i++)
                own[i] = m_SharedMaterials[i] != null ? new Material(m_SharedMaterials[i]) { name = m_SharedMaterials[i].name + " (Instance)" } : null;
            m_SharedMaterials = own;
        }
    }
}
