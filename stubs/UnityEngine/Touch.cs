// Stand-in for Unity's UnityEngine.Touch: one finger on the screen.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
