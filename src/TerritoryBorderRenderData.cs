/*
 * Turns an alliance's territory border segments into two Unity meshes, one for built borders and
 * one for building borders, and rebuilds each only when its data is flagged dirty.
 * UpdateRenderData reads the alliance entry from the shared map proxy and passes each dirty
 * segment list to UpdateTerritoryBorderMesh. That method stitches the segments into chains, then
 * emits a strip of quads along each chain, offset by borderWidth using getCenterDir at each joint.
 * Clearing the dirty flag after the rebuild keeps the same work from repeating on later calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerritoryBorderRenderData : MonoBehaviour
{
	/// <summary>
	/// Distance from each border point to the strip's second edge; every offset vertex is the
	/// border point plus a unit direction times this.
	/// </summary>
	const float borderWidth = 0.3f;

	public GameObject builtMesh;
	public GameObject buildingMesh;

	/// <summary>
	/// Key into the map proxy's territoryAllianceDataList; when the key is absent, UpdateRenderData
	/// does nothing.
	/// </summary>
	public string allianceID = string.Empty;

	/// <summary>
	/// Each dirty flag is cleared only after its mesh is rebuilt, so a list whose flag is false
	/// keeps its previous mesh untouched.
	/// </summary>
	public void UpdateRenderData() {
		if (App.ProxyMgr.MapProxy.territoryData.territoryAllianceDataList.ContainsKey(allianceID))
		{
			TerritoryBorderData borderData = App.ProxyMgr.MapProxy.territoryData.territoryAllianceDataList[allianceID].builtBorderData;
			if (borderData.dirtyFlag) {
				List<BorderData> data = borderData.borderSortedData;
				MeshFilter meshFilter = builtMesh.GetComponent<MeshFilter>();
				UpdateTerritoryBorderMesh(data, meshFilter);

				borderData.dirtyFlag = false;
			}

			TerritoryBorderData borderBuildingData = App.ProxyMgr.MapProxy.territoryData.territoryAllianceDataList[allianceID].buildingBorderData;
			if (borderBuildingData.dirtyFlag) {
				List<BorderData> data = borderBuildingData.borderSortedData;
				MeshFilter meshFilter = buildingMesh.GetComponent<MeshFilter>();
				UpdateTerritoryBorderMesh(data, meshFilter);

				borderBuildingData.dirtyFlag = false;
			}
		}
	}

	/// <summary>
	/// Adding the backward vector of border to the forward vector of nextBorder gives the bisector
	/// of the corner at their shared point. For example, border (0,0,0)-&gt;(1,0,0) and next
	/// (1,0,0)-&gt;(1,0,1) give (-1,0,1) normalized. The result is flipped when needed so its dot
	/// product with border.dir is not negative, which keeps the offsets on one side of the chain.
	/// </summary>
	Vector3 getCenterDir(BorderData border, BorderData nextBorder){
		Vector3 preDir = border.pointA - border.pointB;
		Vector3 nextDir = nextBorder.pointB - nextBorder.pointA;
		Vector3 dir = (preDir + nextDir).normalized;
		float dot = Vector3.Dot (dir, border.dir);
		if (dot < 0.0f) {
			dir = -dir;
		}
		return dir;
	}

	/// <summary>
	/// Works in three passes: split the list into contiguous runs, join runs end to start into
	/// chains, then emit vertices, uvs, colors and triangles per chain and upload them to
	/// meshFilter's mesh.
	/// </summary>
	void UpdateTerritoryBorderMesh(List<BorderData> renderData, MeshFilter meshFilter)
	{
        List<Vector3> verts = new List<Vector3> ();
		List<Vector2> uvs = new List<Vector2> ();
		List<int> triangles = new List<int> ();
		List<Color> colors = new List<Color> ();
		
		int length = renderData.Count;

        List<List<BorderData>> innerBorders = new List<List<BorderData>>();
        List<List<BorderData>> outerBorders = new List<List<BorderData>>();

        //sever border
		List<BorderData> innerBorder = null;
		// A new run starts whenever a segment's pointA doesn't overlap the previous segment's
		// pointB; e.g. A->B, B->C, X->Y gives runs [A->B, B->C] and [X->Y].
		for (int index = 0; index < length; index++) {
			BorderData data = renderData[index];

			BorderData preData = null;
			if(index > 0){
				preData = renderData[index - 1];
			}
			if(preData == null || !TerritoryBorderData.IsTwoPointOverlap(preData.pointB, data.pointA)){
				innerBorder = new List<BorderData>();
				innerBorders.Add(innerBorder);
				innerBorder.Add(data);
			}else{
				innerBorder.Add(data);
			}
		}

        //connect inner border
        while (innerBorders.Count > 0)
        {
            // Each pass takes the first run. A run whose ends overlap is a closed loop and is
            // finished; otherwise it is joined with one other run or, failing that, finished as an
            // open chain. Every pass removes at least one list, so the loop ends.
            List<BorderData> currentBorder = innerBorders[0];
            Vector3 pointA = currentBorder[0].pointA;
            Vector3 pointB = currentBorder[currentBorder.Count - 1].pointB;
            if (TerritoryBorderData.IsTwoPointOverlap(pointA, pointB))
            {
                outerBorders.Add(currentBorder);
                innerBorders.Remove(currentBorder);
            }
            else
            {
                List<BorderData> connectObj = null;
                bool toFront = true;
                // The search starts at 1 to skip currentBorder itself; a run ending where
                // currentBorder starts is placed before it, and one starting where currentBorder
                // ends is placed after it.
                for (int i = 1; i < innerBorders.Count; i++)
                {
                    List<BorderData> checkBorder = innerBorders[i];
                    Vector3 checkPointA = checkBorder[0].pointA;
                    Vector3 checkPointB = checkBorder[checkBorder.Count - 1].pointB;
                    if (TerritoryBorderData.IsTwoPointOverlap(pointA, checkPointB))
                    {
                        connectObj = checkBorder;
                        toFront = false;
                        break;
                    }
                    else if (TerritoryBorderData.IsTwoPointOverlap(checkPointA, pointB))
                    {
                        connectObj = checkBorder;
                        toFront = true;
                        break;
                    }
                }
                if (connectObj == null)
                {
                    outerBorders.Add(currentBorder);
                    innerBorders.Remove(currentBorder);
                    continue;
                }
                // The merged chain reuses one of the two lists, extended in place by AddRange, so
                // both are removed and the result is appended at the end to be checked again for
                // closure or further joins.
                List<BorderData> newBorder = null;
                if (toFront)
                {
                    newBorder = currentBorder;
                    newBorder.AddRange(connectObj);
                }
                else
                {
                    newBorder = connectObj;
                    newBorder.AddRange(currentBorder);
                }

                innerBorders.Remove(currentBorder);
                innerBorders.Remove(connectObj);

                innerBorders.Add(newBorder);
            }
        }

        //create mesh data
		int vertIndex = 0;
		int tempIndex = 0;
        for(int borderListIndex = 0; borderListIndex < outerBorders.Count; borderListIndex++)
        {
            List<BorderData> border = outerBorders[borderListIndex];
            // A chain counts as a loop only with more than two segments; a closed chain of one or
            // two segments is drawn as open, with its ends offset toward center.
            bool useConnectLine = false;
            if(border.Count > 2 && TerritoryBorderData.IsTwoPointOverlap(border[0].pointA, border[border.Count - 1].pointB))
            {
                useConnectLine = true;
            }
            
            // Each chain becomes a strip of vertex pairs, one on the border point and one offset
            // by borderWidth, and vertIndex points at the pair where the current segment starts.
            // The uv y value is 0.5 on the border and 1.0 on the offset edge.
            for (int borderIndex = 0; borderIndex < border.Count; borderIndex++)
            {
                BorderData data = border[borderIndex];
                // The first segment adds both its start and end pairs (four vertices); tempIndex
                // remembers the start pair so a loop's last segment can close onto it.
                if (borderIndex == 0)
                {
                    BorderData lastData = border[border.Count - 1];
                    tempIndex = vertIndex;
                    Vector3 firstPos = Vector3.zero;
                    Vector3 firstPos2 = Vector3.zero;
                    Vector3 lastPos = Vector3.zero;
                    Vector3 lastPos2 = Vector3.zero;
                    if (useConnectLine)
                    {
                        // In a loop the start joint is shared with the last segment, so it uses
                        // the bisector of the last and first segments.
                        Vector3 preLineDir = getCenterDir(lastData, data);
                        firstPos = data.pointA;
                        firstPos2 = data.pointA + preLineDir * borderWidth;

                        Vector3 nextLineDir = getCenterDir(data, border[borderIndex + 1]);
                        
                        lastPos = data.pointB;
                        lastPos2 = data.pointB + nextLineDir * borderWidth;
                    }
                    else
                    {
                        // An open chain's start is offset toward the segment's center point, since
                        // there is no previous segment to bisect with.
                        Vector3 preLineDir = (data.center - data.pointA).normalized;
                        firstPos = data.pointA;
                        firstPos2 = data.pointA + preLineDir * borderWidth;

                        Vector3 nextLineDir = Vector3.zero;
                        if (borderIndex + 1 < border.Count)
                        {
                            nextLineDir = getCenterDir(data, border[borderIndex + 1]);
                        }
                        else
                        {
                            nextLineDir = (data.center - data.pointB).normalized;
                        }
                        lastPos = data.pointB;
                        lastPos2 = data.pointB + nextLineDir * borderWidth;
                    }
                    verts.Add(firstPos);
                    uvs.Add(new Vector2(0.5f, 0.5f));
                    
                    verts.Add(firstPos2);
                    uvs.Add(new Vector2(0.5f, 1.0f));

                    verts.Add(lastPos);
                    uvs.Add(new Vector2(0.5f, 0.5f));

                    verts.Add(lastPos2);
                    uvs.Add(new Vector2(0.5f, 1.0f));

                    colors.Add(data.color);
                    colors.Add(data.color);
                    colors.Add(data.color);
                    colors.Add(data.color);

                    triangles.Add(vertIndex);
                    triangles.Add(vertIndex + 2);
                    triangles.Add(vertIndex + 1);

                    triangles.Add(vertIndex + 1);
                    triangles.Add(vertIndex + 2);
                    triangles.Add(vertIndex + 3);

                    // Advancing by 2 makes the end pair the next segment's start pair; a
                    // one-segment chain advances past all four vertices so the next chain starts
                    // fresh.
                    if (borderIndex == border.Count - 1)
                    {
                        vertIndex += 4;
                    }
                    else
                    {
                        vertIndex += 2;
                    }
                }
                else if (borderIndex == border.Count - 1)
                {
                    // The loop's last segment adds no vertices: its quad joins the previous end
                    // pair (vertIndex, vertIndex+1) to the first pair (tempIndex, tempIndex+1). A
                    // loop of n segments adds 2n vertices, and vertIndex += 2 leaves vertIndex at
                    // the next free index.
                    if (useConnectLine)
                    {
                        triangles.Add(vertIndex);
                        triangles.Add(tempIndex);
                        triangles.Add(vertIndex + 1);

                        triangles.Add(vertIndex + 1);
                        triangles.Add(tempIndex);
                        triangles.Add(tempIndex + 1);
                        vertIndex += 2;
                    }
                    else
                    {
                        // The open chain's end is offset toward center; the new pair lands at
                        // vertIndex+2 and +3, and += 4 moves past both pairs to the next free
                        // index.
                        Vector3 preLineDir = (data.center - data.pointB).normalized;
                        Vector3 firstPos = data.pointB;
                        Vector3 firstPos2 = data.pointB + preLineDir * borderWidth;
                        verts.Add(firstPos);
                        uvs.Add(new Vector2(0.5f, 0.5f));

                        verts.Add(firstPos2);
                        uvs.Add(new Vector2(0.5f, 1.0f));

                        colors.Add(data.color);
                        colors.Add(data.color);

                        triangles.Add(vertIndex);
                        triangles.Add(vertIndex + 2);
                        triangles.Add(vertIndex + 1);

                        triangles.Add(vertIndex + 1);
                        triangles.Add(vertIndex + 2);
                        triangles.Add(vertIndex + 3);
                        vertIndex += 4;
                    }
                }
                else
                {
                    // A middle segment adds only its end pair, offset along the bisector with the
                    // next segment, and fills the quad between the pair at vertIndex and the new
                    // pair.
                    BorderData nextData = border[borderIndex + 1];
                    Vector3 nextLineDir = getCenterDir(data, nextData);

                    Vector3 lastPos = data.pointB;
                    Vector3 lastPos2 = data.pointB + nextLineDir * borderWidth;

                    verts.Add(lastPos);
                    uvs.Add(new Vector2(0.5f, 0.5f));

                    verts.Add(lastPos2);
                    uvs.Add(new Vector2(0.5f, 1.0f));

                    colors.Add(data.color);
                    colors.Add(data.color);

                    triangles.Add(vertIndex);
                    triangles.Add(vertIndex + 2);
                    triangles.Add(vertIndex + 1);

                    triangles.Add(vertIndex + 1);
                    triangles.Add(vertIndex + 2);
                    triangles.Add(vertIndex + 3);

                    vertIndex += 2;
                }
            }
        }
		// The mesh is created on the first rebuild and reused on later ones.
		if (meshFilter.mesh == null)
		{
			meshFilter.mesh = new Mesh();
			meshFilter.mesh.name = "TerritoryBorder";
		}

		var mesh = meshFilter.mesh;
		// Clear comes before the new arrays so the old triangle indices are not checked against a
		// possibly shorter vertex array.
		mesh.Clear();
		mesh.vertices = verts.ToArray();
		mesh.uv = uvs.ToArray();
		mesh.triangles = triangles.ToArray();
		mesh.colors = colors.ToArray();
	}
}
