// Stand-in for Unity's UnityEngine.Texture: a blank placeholder image of a given size.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
