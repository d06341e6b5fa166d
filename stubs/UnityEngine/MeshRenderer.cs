// Stand-in for Unity's UnityEngine.MeshRenderer: a renderer of the MeshFilter's mesh (draws nothing).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
