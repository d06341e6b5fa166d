// Stand-in for Unity's UnityEngine.Sprite: a named region of a placeholder texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Texture2D m_Texture;

        // A loaded placeholder sprite: one blank pixel of its own texture.
        Sprite()
        {
            rect = new Rect(0f, 0f, 1f, 1f);
        }

        /// <summary>The placeholder's texture carries the sprite's name.</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null) m_Texture = new Texture2D((int)rect.width, (int)rect.height) { name = name };
                return m_Texture;
            }
        }
        public Rect rect { get; private set; }
    }
}
