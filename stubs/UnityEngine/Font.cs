// Stand-in for Unity's UnityEngine.Font: a named placeholder font.
namespace UnityEngine
{
    public class Font : Object
    {
        /// <summary>Nothing is rasterised here; the glyphs are always "ready".</summary>
        public void RequestCharactersInTexture(string characters, int size) { }
    }
}
