// Stand-in for Unity's UnityEngine.Collider: a shape that can be switched on and off (no physics).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
