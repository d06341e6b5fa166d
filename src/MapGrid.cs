/*
 * Builds one static mesh of hexagon grid lines at startup, covering columns and rows -10 to 10,
 * which is 21 × 21 = 441 cells. Each cell adds three edges as thin quads in the XZ plane. The four
 * vertices of each quad are then joined into two triangles by a shared index buffer.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapGrid : MonoBehaviour {

    MapLayout _layout;
    int ColStartIdx = -10;
    int ColEndIdx = 10;
    int RowStartIdx = -10;
    int RowEndIdx = 10;
    float HalfLineWidth = 0.015f;

    // Use this for initialization
    void Start () {
        _layout = new MapLayout (0.5f);

        // create hex mesh
        var meshFilter = gameObject.GetOrAddComponent<MeshFilter> ();
        meshFilter.mesh = CreateHexagonMesh ();
        // recalculate bounds for screen culling
        meshFilter.mesh.RecalculateBounds ();
    }

    // Update is called once per frame
    void Update () {
    }

    private Mesh CreateHexagonMesh() {
        Mesh mesh = new Mesh ();
        mesh.name = "Hexagon";
        List<Vector3> vertices = new List<Vector3> ();
        for (int x = ColStartIdx; x <= ColEndIdx; x++) {
            for (int y = RowStartIdx; y <= RowEndIdx; y++) {
                AddHexagon (vertices, _layout.HexCenter (new Coord (){ x = x, y = y }));
            }
        }
        // Every AddLine call adds exactly four vertices: 441 cells × 3 edges = 1323 quads, 5292
        // vertices and 7938 indices.
        int quadTotal = vertices.Count / 4;
        var indices = new int[quadTotal * 6];
        int index = 0;
        for (int i = 0; i < quadTotal; i++) {
            int qoffset = 4 * i;
            // Splits quad (v0, v1, v2, v3) into triangles v0-v1-v2 and v2-v3-v0, keeping the same
            // winding for both halves.
            indices [index++] = qoffset;
            indices [index++] = qoffset + 1;
            indices [index++] = qoffset + 2;
            indices [index++] = qoffset + 2;
            indices [index++] = qoffset + 3;
            indices [index++] = qoffset;
        }

        mesh.vertices = vertices.ToArray ();
        mesh.triangles = indices;

        return mesh;
    }

    void AddHexagon(List<Vector3> vertices, Vector3 center) {
        var hexVertices = _layout.HexVertices;
        // Only the edges from vertex 0 through vertex 3 are emitted for each cell, three of its
        // six.
        AddLine (vertices, center + hexVertices [0], center + hexVertices [1]);
        AddLine (vertices, center + hexVertices [1], center + hexVertices [2]);
        AddLine (vertices, center + hexVertices [2], center + hexVertices [3]);
    }

    void AddLine(List<Vector3> vertices, Vector3 start, Vector3 end) {
        var dir = end - start;
        // Rotates the edge direction by 90° in the XZ plane and scales it to 0.015, so each line
        // is 0.03 wide.
        var offset = new Vector3 (-dir.z, 0, dir.x).normalized * HalfLineWidth;
        vertices.Add (start - offset);
        vertices.Add (start + offset);
        vertices.Add (end + offset);
        vertices.Add (end - offset);
    }
}
