// Stand-in for Unity's UnityEngine.AI.NavMesh: no navigation mesh is baked here, so no path is found.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new Vector3[0];
            return false;
        }
    }
}
