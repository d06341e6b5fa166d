/*
 * Draws a sprite as a fan of quads that all share the rect's center. The negative-y half of the
 * outline follows a unit circle split into eight arc pieces, while the other half keeps the square
 * corners. OnFill resolves the sprite's texture coordinates, then Fill maps the unit-space outline
 * onto both the drawing rect and the sprite's UV rect.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 원형으로 군어진 스프라이트 컨트롤
/// </summary>
public class IconSprite : UISprite
{
    public IconSprite()
    {
        
    }

    public override void OnFill(
        BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        var tex = mainTexture;
        
        if (tex == null)
            return;

        // The sprite is looked up in the atlas by name only when not yet cached; with no texture
        // or no such sprite, nothing is emitted.
        if (mSprite == null) mSprite = atlas.GetSprite(spriteName);
        if (mSprite == null) return;

        Rect outer = new Rect(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
        Rect inner = new Rect(mSprite.x + mSprite.borderLeft, mSprite.y + mSprite.borderTop,
            mSprite.width - mSprite.borderLeft - mSprite.borderRight, mSprite.height - mSprite.borderBottom - mSprite.borderTop);

        outer = NGUIMath.ConvertToTexCoords(outer, tex.width, tex.height);
        inner = NGUIMath.ConvertToTexCoords(inner, tex.width, tex.height);

        // Vertex count before filling, so onPostFill receives the index where this sprite's
        // vertices begin.
        var offset = verts.size;
        mOuterUV = outer;
        mInnerUV = inner;
        Fill(verts, uvs, cols);

        if (onPostFill != null)
            onPostFill(this, offset, verts, uvs, cols);
    }

    private void Fill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        List<Vector3> newVert = new List<Vector3>();

        SplitCircle(new Vector3(-1f, 0f), new Vector3(0f, -1f), newVert, 2);
        SplitCircle(new Vector3(0f, -1f), new Vector3(1f, 0f), newVert, 2);

        // Two square corner triangles close the non-round half: the 24 arc points plus these 6
        // make 30, so Fill emits 10 quads.
        newVert.Add(new Vector3(1f, 0f));
        newVert.Add(new Vector3(1f, 1f));
        newVert.Add(new Vector3(0f, 1f));
        newVert.Add(new Vector3(0f, 1f));
        newVert.Add(new Vector3(-1f, 1f));
        newVert.Add(new Vector3(-1f, 0f));

        Vector4 drawing = drawingDimensions;
        Color32 col = drawingColor;

        // Center and half-extent of the drawing rect; for example, drawing (0,0,100,100) gives
        // point (50,50) and picSize (50,50), so unit vertex (1,0) lands at (100,50).
        Vector3 point = new Vector3(
            (drawing.x + drawing.z) / 2f,
            (drawing.y + drawing.w) / 2f);

        var picSize = new Vector3(
            (drawing.z - drawing.x) / 2f,
            (drawing.w - drawing.y) / 2f);

        var uv_point = mOuterUV.center;

        var uv_size = new Vector2(
            mOuterUV.width / 2f,
            mOuterUV.height / 2f);

        for (int i = 0, cnt = newVert.Count / 3; i < cnt; ++i)
        {
            // Each triangle becomes a four-vertex quad starting at the center, with UVs mapped the
            // same way around the outer UV center and one color per vertex.
            verts.Add(point);
            uvs.Add(uv_point);

            var v1 = newVert[i * 3 + 0];
            var pv1 = v1;
            pv1.Scale(picSize);

            verts.Add(pv1 + point);

            var uv1 = v1.xy();
            uv1.Scale(uv_size);
            uvs.Add(uv1 + uv_point);

            var v2 = newVert[i * 3 + 1];
            var pv2 = v2;
            pv2.Scale(picSize);
            verts.Add(pv2 + point);

            var uv2 = v2.xy();
            uv2.Scale(uv_size);
            uvs.Add(uv2 + uv_point);

            var v3 = newVert[i * 3 + 2];
            var pv3 = v3;
            pv3.Scale(picSize);
            verts.Add(pv3 + point);

            var uv3 = v3.xy();
            uv3.Scale(uv_size);
            uvs.Add(uv3 + uv_point);

            cols.Add(col);
            cols.Add(col);
            cols.Add(col);
            cols.Add(col);
        }
    }

    private void SplitCircle(Vector3 vertA, Vector3 vertB, List<Vector3> verts, int recCnt)
    {
        // The normalized sum of two unit vectors is their arc midpoint; each recCnt level halves
        // every arc, and only depth zero adds the points A, midpoint and B.
        var pos = (vertA + vertB).normalized;

        if (recCnt > 0)
        {
            SplitCircle(vertA, pos, verts, recCnt - 1);
            SplitCircle(vertB, pos, verts, recCnt - 1);
        }
        else
        {
            verts.Add(vertA);
            verts.Add(pos);
            verts.Add(vertB);
        }
    }
}
