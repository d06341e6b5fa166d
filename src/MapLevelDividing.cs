/*
 * Builds a mesh of translucent upright strips on the hex edges where two neighbouring tiles of one
 * camp differ in level. Once layout and the rectangle fields are set, Init has LevelDividingCoords
 * scan every cell, reading it and two neighbours through the map proxy with the three reused tile
 * objects, and record each dividing edge. CreateMesh turns each record into a quad via Append and
 * triangulates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapLevelDividing : MonoBehaviour 
{

    public MapLayout layout;

    /// <summary>
    /// With the default -1 for width or height the scan loops run zero times and Init builds an
    /// empty mesh.
    /// </summary>
    public int xMin = -1;

    public int width = -1;

    public int yMin = -1;

    public int height = -1;

    public Vector3 offset = Vector3.zero;

    private MapTileVO reused_var_left = new MapTileVO();
    private MapTileVO reused_var_right = new MapTileVO();
    private MapTileVO reused_var_top = new MapTileVO();

    /// <summary>
    /// Indexed directly by camp, so a camp outside 0 to 4 throws; every colour has alpha near one
    /// third.
    /// </summary>
    Color[] campDividingColor = new Color[]
    {
        new Color(0.4392157f,0.8862745f,1f,0.3333333f),     
        new Color(0.4588235f,1f,0.4392157f,0.3333333f),    
        new Color(1f,0.8901961f,0.4392157f,0.3333333f),
        new Color(0.6235294f,1f,0.4392157f,0.3333333f),
        Color.white,       
    };

    void Start() 
    {
    }

    public void Init()
    {
        MeshFilter mf = gameObject.GetOrAddComponent<MeshFilter>();
        mf.mesh = CreateMesh();
        mf.mesh.RecalculateBounds();
    }

    bool IsDividing(MapTileVO leftTile, MapTileVO rightTile)
    {
        return leftTile != null && rightTile != null &&
            leftTile.IsSameCamp(rightTile) && leftTile.level != rightTile.level;
    }

    List<Tupple<Coord, MapLayout.Direction, int>> LevelDividingCoords()
    {
        List<Tupple<Coord, MapLayout.Direction, int>> result = new List<Tupple<Coord, MapLayout.Direction, int>>();
        for (int i =0; i< width;i++)
        {
            for(int j =0; j<height; j++)
            {
                // Each cell checks three edges: to its right neighbour, to its top-right
                // neighbour, and between those two neighbours, the last stored under the right
                // neighbour with direction TopLeft.
                Coord c = new Coord(i + xMin, j + yMin);
                Coord c1 = c;
                Coord c2 = MapLayout.Right(c1);
                Coord c3 = MapLayout.TopRight(c1);
                var tile = App.ProxyMgr.MapProxy.GetTile(c1, reused_var_left);
                var tile2 = App.ProxyMgr.MapProxy.GetTile(c2, reused_var_right);
                var tile3 = App.ProxyMgr.MapProxy.GetTile(c3, reused_var_top);

                if( tile != null && tile2 != null && IsDividing(tile, tile2) )
                {
                    
                    // Stored coordinates subtract xMin and yMin so the mesh is built relative to
                    // this object's rectangle; for example cell (12,7) with xMin 10 and yMin 5
                    // becomes (2,2).
                    result.Add(new Tupple<Coord, MapLayout.Direction, int>(new Coord(c1.x - xMin, c1.y - yMin), MapLayout.Direction.Right, tile.camp));
                }

                if( tile != null && tile3 != null && IsDividing(tile, tile3) )
                {
                    result.Add(new Tupple<Coord, MapLayout.Direction, int>(new Coord(c1.x - xMin, c1.y - yMin), MapLayout.Direction.TopRight, tile.camp));
                }

                if( tile2 != null && tile3 != null && IsDividing(tile2, tile3) )
                {
                    result.Add(new Tupple<Coord, MapLayout.Direction, int>(new Coord(c2.x - xMin, c2.y - yMin), MapLayout.Direction.TopLeft,tile2.camp));
                }

            }
        }

        return result;
    }

    void Append(List<Vector3> vertices, List<Vector2> uvs, List<Color> cols, 
        Coord coord, MapLayout.Direction dxt,int camp)
    {
        Vector3 tileBoostPos = new Vector3(0, 0.6f, 0);
        Vector3 coordOffset = layout.HexCenter(coord);
        
        // The direction value picks the first corner and the next corner wraps modulo 6, so a
        // direction casting to 5 uses corners 5 and 0.
        int v0 = (int)dxt;
        int v1 = (int)(dxt + 1) % 6;

        vertices.Add(layout.HexVertices[v0] + coordOffset);
        vertices.Add(layout.HexVertices[v1] + coordOffset);
        // The top edge repeats the base corners raised 0.6 along y in reverse order, so vertices
        // 0-1-2-3 run round the quad as the index pattern expects.
        vertices.Add(layout.HexVertices[v1] + coordOffset + tileBoostPos);
        vertices.Add(layout.HexVertices[v0] + coordOffset + tileBoostPos);

        uvs.Add(new Vector2(0, 0));
        uvs.Add(new Vector2(1, 0));
        uvs.Add(new Vector2(1, 1));
        uvs.Add(new Vector2(0, 1));

        Color color = campDividingColor[camp];
        cols.Add(color);
        cols.Add(color);
        cols.Add(color);
        cols.Add(color);
    }

    Mesh CreateMesh()
    {
        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<Color> cols = new List<Color>();

        var list = LevelDividingCoords();

        foreach(var i in list)
        {
            var coord = i.Item1;
            var dir = i.Item2;
            Append(vertices, uvs, cols, coord, dir, i.Item3);
        }
        
        Mesh mesh = new Mesh();
        
        mesh.name = "Hexagon";



        // Append adds exactly four vertices per edge, so quad i gets triangles (4i,4i+1,4i+2) and
        // (4i,4i+2,4i+3); quad 1 uses 4,5,6 and 4,6,7.
        int qty = vertices.Count / 4;
        int[] indices = new int[qty * 6];        
        for ( int i = 0; i < qty; ++i)
        {
            indices[i * 6 + 0] = i * 4 + 0;
            indices[i * 6 + 1] = i * 4 + 1;
            indices[i * 6 + 2] = i * 4 + 2;

            indices[i * 6 + 3] = i * 4 + 0; 
            indices[i * 6 + 4] = i * 4 + 2;
            indices[i * 6 + 5] = i * 4 + 3;
        }
        mesh.vertices = vertices.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.colors = cols.ToArray();
        mesh.triangles = indices;

        return mesh;

        
    }
}
