/*
 * NGUI sprite that draws its own triangles and quads from points in 0–1 widget space instead of
 * the standard sprite mesh. OnFill resolves the atlas sprite, stores its outer and inner UV
 * rectangles, then calls the virtual FillTriangles, which subclasses override. Every shape reaches
 * the buffers through FillQuard as four vertices, four UVs and four colours.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TriangleSprite : UISprite
{
    public Vector2 p1 = new Vector2();
    public Vector2 p2 = new Vector2();
    public Vector2 p3 = new Vector2();
    public Vector2 p4 = new Vector2();

    /// <summary>
    /// Once CustomUVs is set, nothing shown turns it off again.
    /// </summary>
    private bool _usingCustomUVs;
    private Vector4 _customUVs = new Vector4();

    /// <summary>
    /// Fractions (xMin, yMin, xMax, yMax) of the drawn UV rectangle. For example, (0.5,0,1,1) keeps
    /// only its right half.
    /// </summary>
    public Vector4 CustomUVs
    {
        set
        {
            _customUVs = value;
            _usingCustomUVs = true;
        }
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        var tex = mainTexture;
        if (tex == null) return;

        if (mSprite == null) mSprite = atlas.GetSprite(spriteName);

        if (mSprite == null)
            return;

        Rect outer = new Rect(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
        Rect inner = new Rect(mSprite.x + mSprite.borderLeft, mSprite.y + mSprite.borderTop,
            mSprite.width - mSprite.borderLeft - mSprite.borderRight,
            mSprite.height - mSprite.borderBottom - mSprite.borderTop);

        outer = NGUIMath.ConvertToTexCoords(outer, tex.width, tex.height);
        inner = NGUIMath.ConvertToTexCoords(inner, tex.width, tex.height);

        // Fill the buffers
        int start = verts.size;
        mOuterUV = outer;
        mInnerUV = inner;

        FillTriangles(verts, uvs, cols);

        if (onPostFill != null)
            onPostFill(this, start, verts, uvs, cols);
    }

    public virtual void FillTriangles(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        FillTriangle(verts, uvs, cols, p1, p2, p3);
    }

    protected void FillQuard(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols,
                                    Vector2 point1, Vector2 point2, Vector2 point3, Vector2 point4)
    {
        // Mathf.Lerp clamps its factor to 0–1, so point coordinates outside that range land on the
        // widget edge. A point at (0.5,0.5) with dimensions (-50,-50,50,50) maps to (0,0).
        Vector4 dr = drawingDimensions;
        Vector4 uv = drawingUVs;

        if (_usingCustomUVs)
        {
            uv = new Vector4(
                Mathf.Lerp(uv.x, uv.z, _customUVs.x),
                Mathf.Lerp(uv.y, uv.w, _customUVs.y),
                Mathf.Lerp(uv.x, uv.z, _customUVs.z),
                Mathf.Lerp(uv.y, uv.w, _customUVs.w)
                );
        }

        Color32 c = drawingColor;

        Vector3[] scaledPoints = new Vector3[]{
            new Vector3(point1.x, point1.y),
            new Vector3(point2.x, point2.y),
            new Vector3(point3.x, point3.y),
            new Vector3(point4.x, point4.y)
        };

        foreach (var sp in scaledPoints)
        {
            verts.Add(new Vector3(Mathf.Lerp(dr.x, dr.z, sp.x), Mathf.Lerp(dr.y, dr.w, sp.y)));
            uvs.Add(new Vector2(Mathf.Lerp(uv.x, uv.z, sp.x), Mathf.Lerp(uv.y, uv.w, sp.y)));
        }

        // One colour per vertex keeps cols the same length as verts.
        cols.Add(c);
        cols.Add(c);
        cols.Add(c);
        cols.Add(c);
    }


    protected void FillTriangle(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols,
                                    Vector2 point1, Vector2 point2, Vector2 point3)
    {
        // Repeating point2 makes a degenerate quad, so a triangle still takes four vertices like
        // every other shape.
        FillQuard(verts, uvs, cols, point1, point2, point2, point3);
    }
}
