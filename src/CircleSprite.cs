/*
 * Draws an NGUI sprite as a filled ellipse inside the widget's drawing rectangle instead of as a
 * rectangle. OnFill resolves the sprite's texture-space rectangles and calls Fill. Fill uses
 * SplitCircle to cut the unit circle into 16 arc triples and emits each one as a quad fanned from
 * the center, mapping positions to the drawing rectangle and UVs to the sprite's outer UV
 * rectangle. For Filled sprites, Fill then passes the buffers to Scissor, which cuts the ellipse
 * along a horizontal or vertical line set by the fill amount and rebuilds the quads from the kept
 * side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CircleSprite : UISprite
{

    public CircleSprite()
    {
    }


    /// <summary>
    /// Adds no geometry when there is no texture or when the sprite name is not found in the atlas;
    /// the sprite is looked up lazily and cached in mSprite.
    /// </summary>
    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        Texture tex = mainTexture;
        if (tex == null) return;

        if (mSprite == null) mSprite = atlas.GetSprite(spriteName);
        if (mSprite == null) return;

        // These are pixel rectangles: outer is the whole sprite and inner excludes its borders.
        // Both are converted to texture coordinates before use.
        Rect outer = new Rect(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
        Rect inner = new Rect(mSprite.x + mSprite.borderLeft, mSprite.y + mSprite.borderTop,
            mSprite.width - mSprite.borderLeft - mSprite.borderRight,
            mSprite.height - mSprite.borderBottom - mSprite.borderTop);

        outer = NGUIMath.ConvertToTexCoords(outer, tex.width, tex.height);
        inner = NGUIMath.ConvertToTexCoords(inner, tex.width, tex.height);
        // This is the vertex count before this sprite adds anything, so onPostFill knows where
        // this sprite's vertices begin.
        int offset = verts.size;
        // Fill and Scissor read mOuterUV, so it must be set before Fill runs.
        mOuterUV = outer;
        mInnerUV = inner;
        Fill(verts, uvs, cols);

        if (onPostFill != null)
            onPostFill(this, offset, verts, uvs, cols);
    }


    void Fill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        // start from the left corner, clockwise
        // -x，0
        // 0，-y
        // x，0
        // 0，y
        var vertices = new Vector3[]
        { 
            new Vector3(-1.0f, 0), 
            new Vector3(0, -1.0f), 
            new Vector3(1.0f, 0), 
            new Vector3(0, 1.0f) 
        };

        // Find all vertices within the arc:
        List<Vector3> vertices2C = new List<Vector3>();

        // Depth 2 splits each quarter arc into four pieces, so the four calls yield 16 triples of
        // 22.5 degrees each; every triple is an arc start point, the arc midpoint and an arc end
        // point.
        int splitTime = 2;
        SplitCircle(vertices[0], vertices[1], vertices2C, splitTime);
        SplitCircle(vertices[1], vertices[2], vertices2C, splitTime);
        SplitCircle(vertices[2], vertices[3], vertices2C, splitTime);
        SplitCircle(vertices[0], vertices[3], vertices2C, splitTime);

        // Normalize the vertices to the panel size:           
        Vector4 dimensions = drawingDimensions;
        Color32 color = drawingColor;

        // The center is the middle of the x..z and y..w span and the scale is its half-size, so
        // the unit circle becomes an ellipse touching all four sides. Example: (0,0,100,50) gives
        // center (50,25) and scale (50,25), so unit point (1,0) lands at (100,25).
        Vector3 center = new Vector3((dimensions.x + dimensions.z) / 2.0f, (dimensions.y + dimensions.w) / 2.0f);
        Vector3 scale = new Vector3(dimensions.z - dimensions.x, dimensions.w - dimensions.y) / 2.0f;
        // UVs use the same mapping onto the outer UV rectangle, so the circle's center samples the
        // UV center and its rim reaches the edges of the sprite's rectangle.
        Vector2 outerUVCenter = mOuterUV.center;
        Vector2 outerUVScale = new Vector2(mOuterUV.width, mOuterUV.height) / 2.0f;

        // This counts arc triples, 16 here, and each one becomes one four-vertex quad.
        int vertexCount = vertices2C.Count / 3;
        for (int i = 0; i < vertexCount; ++i)
        {
            // Normalizes the vertices (translates the basis to UI space):
            // center of unit circle is always (0, 0)
            verts.Add(center);
            uvs.Add(outerUVCenter);

            Vector3 v = vertices2C[0 + i * 3];
            Vector3 vScaled = v;
            vScaled.Scale(scale);
            verts.Add(vScaled + center);
            Vector2 uv = v.xy();
            uv.Scale(outerUVScale);
            uvs.Add(uv + outerUVCenter);

            v = vertices2C[1 + i * 3];
            vScaled = v;
            vScaled.Scale(scale);
            verts.Add(vScaled + center);
            uv = v.xy();
            uv.Scale(outerUVScale);
            uvs.Add(uv + outerUVCenter);

            v = vertices2C[2 + i * 3];
            vScaled = v;
            vScaled.Scale(scale);
            verts.Add(vScaled + center);
            uv = v.xy();
            uv.Scale(outerUVScale);
            uvs.Add(uv + outerUVCenter);

            // drawing colors:
            cols.Add(color);
            // Four colors per quad keep cols the same length as verts.
            cols.Add(color);
            cols.Add(color);

            cols.Add(color);
        }

        // Only Filled sprites are clipped; other types keep the full ellipse.
        if (type == Type.Filled)
        {
            Scissor(verts, uvs, cols, fillDirection);
        }
    }

    void Scissor(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, FillDirection fd)
    {
        // Below 0.001 nothing is drawn; at 1 or above, the buffers stay as Fill built them.
        if (mFillAmount < 0.001f) { verts.Clear(); uvs.Clear(); cols.Clear(); return; }
        if (mFillAmount < 1f)
        {
            // Positions and UVs are copied because the original lists are cleared and refilled in
            // place.
            BetterList<Vector3> vertsTmp = new BetterList<Vector3>();
            BetterList<Vector2> uvsTmp = new BetterList<Vector2>();

            int vertexCount = verts.size;

            for (int i = 0; i < vertexCount; ++i)
            {
                vertsTmp.Add(verts[i]);
            }

            vertexCount = uvs.size;
            for (int i = 0; i < vertexCount; ++i)
            {
                uvsTmp.Add(uvs[i]);
            }

            // Colors are not copied; AddOnePoint refills cols from drawingColor.
            verts.Clear();
            uvs.Clear();
            cols.Clear();

            Vector4 dimensions = drawingDimensions;

            System.Func<Vector3, bool> CheckIn = null;

            System.Func<Vector3, Vector3, Vector2, Vector2, KeyValuePair<Vector3, Vector2>> CreateNewPoint = null;

            Vector3 start = Vector3.zero;
            Vector2 uvStart = Vector2.zero;

            if (fillDirection == FillDirection.Vertical)
            {
                // The cut line sits at the fill fraction of the height measured from dimensions.y,
                // or at one minus it when inverted. start replaces the circle center as the first
                // vertex of every rebuilt quad. Example: y spanning 0 to 100 with fill 0.3 gives
                // start.y 30 and keeps points at or below 30, while inverted gives 70 and keeps
                // points at or above 70.
                start = new Vector3((dimensions.x + dimensions.z) / 2.0f, dimensions.y + (dimensions.w - dimensions.y) * (mInvert ? 1f - mFillAmount : mFillAmount));
                // uvStart places start proportionally inside the outer UV rectangle, matching how
                // Fill mapped the vertices.
                uvStart = new Vector2(mOuterUV.xMin + (start.x - dimensions.x) / (dimensions.z - dimensions.x) * mOuterUV.width, mOuterUV.yMin + (start.y - dimensions.y) / (dimensions.w - dimensions.y) * mOuterUV.height);

                if (mInvert)
                {
                    CheckIn = (v) =>
                    {
                        return v.y >= start.y;
                    };
                }
                else
                {
                    CheckIn = (v) =>
                    {
                        return v.y <= start.y;
                    };
                }
                CreateNewPoint = (v0, v1, uv0, uv1) =>
                {
                    // This is the fraction along v0 to v1 where the edge crosses the cut line.
                    // Callers only pass one kept and one dropped point, so their y values differ
                    // and the divisor is never zero. Example: v0.y 10, v1.y 50 and start.y 30 give
                    // 0.5, the edge's midpoint.
                    float ratio = Mathf.Abs(v0.y - start.y) / Mathf.Abs(v1.y - v0.y);

                    Vector3 newV = new Vector3()
                    {
                        x = Mathf.Lerp(v0.x, v1.x, ratio),
                        y = Mathf.Lerp(v0.y, v1.y, ratio),
                        z = Mathf.Lerp(v0.z, v1.z, ratio)
                    };

                    Vector2 newUV = new Vector2()
                    {
                        x = Mathf.Lerp(uv0.x, uv1.x, ratio),
                        y = Mathf.Lerp(uv0.y, uv1.y, ratio)
                    };

                    return new KeyValuePair<Vector3, Vector2>(newV, newUV);
                };
            }
            else if (fillDirection == FillDirection.Horizontal)
            {
                // This works the same way on x: the kept part is measured from dimensions.x, or
                // the fraction becomes one minus the fill when inverted.
                start = new Vector3(dimensions.x + (dimensions.z - dimensions.x) * (mInvert ? 1f - mFillAmount : mFillAmount), (dimensions.y + dimensions.w) / 2.0f);
                uvStart = new Vector2(mOuterUV.xMin + (start.x - dimensions.x) / (dimensions.z - dimensions.x) * mOuterUV.width, mOuterUV.yMin + (start.y - dimensions.y) / (dimensions.w - dimensions.y) * mOuterUV.height);

                if (mInvert)
                {
                    CheckIn = (v) =>
                    {
                        return v.x >= start.x;
                    };
                }
                else
                {
                    CheckIn = (v) =>
                    {
                        return v.x <= start.x;
                    };
                }

                CreateNewPoint = (v0, v1, uv0, uv1) =>
                {
                    float ratio = Mathf.Abs(v0.x - start.x) / Mathf.Abs(v1.x - v0.x);

                    Vector3 newV = new Vector3()
                    {
                        x = Mathf.Lerp(v0.x, v1.x, ratio),
                        y = Mathf.Lerp(v0.y, v1.y, ratio),
                        z = Mathf.Lerp(v0.z, v1.z, ratio)
                    };

                    Vector2 newUV = new Vector2()
                    {

                        x = Mathf.Lerp(uv0.x, uv1.x, ratio),
                        y = Mathf.Lerp(uv0.y, uv1.y, ratio)
                    };

                    return new KeyValuePair<Vector3, Vector2>(newV, newUV);
                };
            }
            else
            {
                // Other fill directions are not supported; the buffers are already cleared at this
                // point, so the sprite draws nothing.
                DebugLogger.LogError(string.Format("Circle Sprite NOT support {0} now!", fillDirection), DebuggerType.Common);
                return;
            }

            // It adds a position, a UV and a color together so the three buffers stay the same
            // length.
            Action<Vector3, Vector2> AddOnePoint = (arg1, arg2) =>
            {
                verts.Add(arg1);
                uvs.Add(arg2);
                cols.Add(drawingColor);
            };

            int count = vertsTmp.size;

            // The loop steps one quad at a time, starting at 1 to skip each quad's center and read
            // its three arc points. The branches below cover all eight in/out combinations.
            for (int index = 1; index < count; index += 4)
            {
                Vector3 v0 = vertsTmp[index];
                Vector3 v1 = vertsTmp[index + 1];
                Vector3 v2 = vertsTmp[index + 2];

                Vector2 uv0 = uvsTmp[index];
                Vector2 uv1 = uvsTmp[index + 1];
                Vector2 uv2 = uvsTmp[index + 2];

                bool v0In = CheckIn(v0);
                bool v1In = CheckIn(v1);
                bool v2In = CheckIn(v2);

                // Every branch emits four vertices, or eight for two quads, and repeats a vertex
                // where only a triangle remains, so the buffer stays a list of quads.
                if (v0In && v1In && v2In)
                {
                    AddOnePoint(start, uvStart);
                    AddOnePoint(v0, uv0);
                    AddOnePoint(v1, uv1);
                    AddOnePoint(v2, uv2);
                }
                else if (!v0In && !v1In && !v2In)
                {
                    // The whole wedge is on the dropped side.
                    continue;
                }
                else if (v0In && !v1In && !v2In)
                {
                    // Only v0 is kept, so the piece is start, v0 and the v0-v1 crossing, with the
                    // crossing repeated to fill out the quad.
                    var result = CreateNewPoint(v0, v1, uv0, uv1);

                    AddOnePoint(start, uvStart);
                    AddOnePoint(v0, uv0);
                    AddOnePoint(result.Key, result.Value);
                    AddOnePoint(result.Key, result.Value);
                }
                else if (v0In && v1In && !v2In)
                {
                    // Only v2 is dropped, so the crossing on edge v1-v2 takes its place.
                    var result = CreateNewPoint(v1, v2, uv1, uv2);

                    AddOnePoint(start, uvStart);
                    AddOnePoint(v0, uv0);
                    AddOnePoint(v1, uv1);
                    AddOnePoint(result.Key, result.Value);
                }
                else if (!v0In && v1In && v2In)
                {
                    // Only v0 is dropped, so the crossing on edge v0-v1 takes its place.
                    var result = CreateNewPoint(v0, v1, uv0, uv1);

                    AddOnePoint(start, uvStart);
                    AddOnePoint(result.Key, result.Value);
                    AddOnePoint(v1, uv1);
                    AddOnePoint(v2, uv2);
                }
                else if (!v0In && !v1In && v2In)
                {
                    // Only v2 is kept; this mirrors the v0-only case and repeats v2.
                    var result = CreateNewPoint(v1, v2, uv1, uv2);

                    AddOnePoint(start, uvStart);
                    AddOnePoint(result.Key, result.Value);
                    AddOnePoint(v2, uv2);
                    AddOnePoint(v2, uv2);
                }
                else if (!v0In && v1In && !v2In)
                {
                    // Only the middle point is kept, so both edges are cut and the two crossings
                    // enclose v1.
                    var result = CreateNewPoint(v0, v1, uv0, uv1);
                    var result2 = CreateNewPoint(v1, v2, uv1, uv2);

                    AddOnePoint(start, uvStart);
                    AddOnePoint(result.Key, result.Value);
                    AddOnePoint(v1, uv1);
                    AddOnePoint(result2.Key, result2.Value);
                }
                else if (v0In && !v1In && v2In)
                {
                    // The middle point is dropped, so the kept ends give two separate triangles,
                    // each drawn as a quad with a repeated vertex.
                    var result = CreateNewPoint(v0, v1, uv0, uv1);
                    var result2 = CreateNewPoint(v1, v2, uv1, uv2);

                    AddOnePoint(start, uvStart);
                    AddOnePoint(v0, uv0);
                    AddOnePoint(result.Key, result.Value);
                    AddOnePoint(result.Key, result.Value);

                    AddOnePoint(start, uvStart);
                    AddOnePoint(result2.Key, result2.Value);
                    AddOnePoint(v2, uv2);
                    AddOnePoint(v2, uv2);
                }
            }
        }
    }

    /// <summary>
    /// It recursively bisects the arc from vertA to vertB, and normalizing the chord midpoint puts
    /// the new vertex back on the unit circle. At recCnt 0 it appends the triple vertA, midpoint,
    /// vertB, so each call yields 2^recCnt triples. The second recursive call passes vertB first,
    /// so triples from that half run from the far end toward the middle.
    /// </summary>
    void SplitCircle(Vector3 vertA, Vector3 vertB, List<Vector3> verts, int recCnt)
    {
        Vector3 midVertex = (vertA + vertB).normalized;

        if (recCnt > 0)
        {
            SplitCircle(vertA, midVertex, verts, recCnt - 1);
            SplitCircle(vertB, midVertex, verts, recCnt - 1);
        }
        else
        {
            verts.Add(vertA);
            verts.Add(midVertex);
            verts.Add(vertB);
        }
    }
}
