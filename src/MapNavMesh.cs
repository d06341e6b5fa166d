/*
 * Finds walking paths between hex tiles: tile centres are scaled onto the navigation mesh, Unity's
 * NavMesh computes the route, and its corners are scaled back to world positions with height
 * flattened to zero.
 */
using UnityEngine.AI;
using System.Collections.Generic;
using UnityEngine;

public class MapNavMesh
{
    private Vector2 _worldSize;
    private Vector2 _navMeshSize;

    private MapLayout _layout;

    public MapNavMesh(MapLayout layout, Vector2 navMeshSize)
    {
        _navMeshSize = navMeshSize;
        _layout = layout;
        // World extent is 512 tiles of the layout's tile width by 512 of its tile height.
        _worldSize = new Vector2(_layout.HexTileWidth * 512f, _layout.HexTileHeight * 512f);
    }

    public Vector3 NavMesh2World(Vector3 posOnNavMesh)
    {
        // Linear scaling; e.g. nav x 128 on a 256-wide mesh maps to half the world width.
        float x = posOnNavMesh.x / _navMeshSize.x * _worldSize.x;
        float z = posOnNavMesh.z / _navMeshSize.y * _worldSize.y;
        return new Vector3(x, 0, z);
    }

    public Vector3 World2NavMesh(Vector3 worldPos)
    {
        float x = worldPos.x / _worldSize.x * _navMeshSize.x;
        float z = worldPos.z / _worldSize.y * _navMeshSize.y;
        return new Vector3(x, 0, z);
    }

    public Vector3 World2NavMesh(Coord coord)
    {
        Vector3 pos = _layout.HexCenter(coord);
        return World2NavMesh(pos);
    }

    public Vector3[] CalcPath(Coord src, Coord dst)
    {
        var path = new NavMeshPath();
        Vector3 realSrc = World2NavMesh(src);
        Vector3 realDst = World2NavMesh(dst);

        // Mask -1 allows all areas; failure or no corners returns null.
        if (NavMesh.CalculatePath(realSrc, realDst, -1, path))
        {
            var points = new List<Vector3>();
            foreach (Vector3 p in path.corners)
            {
                points.Add(NavMesh2World(p));
            }
            if (points.Count > 0)
            {
                return points.ToArray();
            }
        }
        return null;
    }
}
