// Stand-in for Unity's UnityEngine.Texture2D: a blank placeholder image (no pixels are kept).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        Texture2D() : this(1, 1) { } // a loaded placeholder asset: one blank pixel
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
}
