// Stand-in for Unity's UnityEngine.Material: a shader and the property values the code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<int, object> m_Props = new Dictionary<int, object>();
        int m_RenderQueue = -1;

        Material() { } // a loaded placeholder asset
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_RenderQueue = source.m_RenderQueue;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }

        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture(Shader.PropertyToID("_MainTex")); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset
        {
            get { object v; return m_Props.TryGetValue(Shader.PropertyToID("_MainTex_ST_Offset"), out v) ? (Vector2)v : Vector2.zero; }
            set { m_Props[Shader.PropertyToID("_MainTex_ST_Offset")] = value; }
        }

        T Get<T>(int id, T fallback) { object v; return m_Props.TryGetValue(id, out v) && v is T ? (T)v : fallback; }

        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        /// <summary>
        /// True here only for a property given a value through this material's setters or copied
        /// from another material, whereas Unity answers from the shader's declared properties, so
        /// an unset shader property counts there.
        /// </summary>
        public bool HasProperty(int id) { return m_Props.ContainsKey(id); }

        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int id, Color value) { m_Props[id] = value; }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int id) { return Get(id, Color.white); }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int id, float value) { m_Props[id] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int id) { return Get(id, 0f); }

        public void SetInt(string name, int value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetInt(int id, int value) { SetFloat(id, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }

        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        public void SetTexture(int id, Texture value) { m_Props[id] = value; }
        Texture GetTexture(int id) { return Get<Texture>(id, null); }
    }
}
