// Stand-in for Unity's UnityEngine.TextMesh: keeps the text and colour it would draw.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}
