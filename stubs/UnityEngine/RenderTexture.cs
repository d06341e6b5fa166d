// Stand-in for Unity's UnityEngine.RenderTexture: a blank render target of a given size.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }

        public int depth { get; set; }
    }
}
