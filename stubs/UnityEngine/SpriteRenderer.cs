// Stand-in for Unity's UnityEngine.SpriteRenderer: keeps sprite and colour; draws nothing.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        static Material s_Default;

        /// <summary>Starts with the shared default sprite material, as Unity's sprite renderers do.</summary>
        public SpriteRenderer()
        {
            if (s_Default == null) s_Default = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
            sharedMaterial = s_Default;
        }

        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
