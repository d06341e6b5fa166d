// Stand-in for NGUI's NGUIMath: the math helpers src calls, plus the widget-bounds and spring steps the stand-in widgets use.
using UnityEngine;

public static class NGUIMath
{
    public static float Lerp(float from, float to, float factor)
    {
        return from * (1f - factor) + to * factor;
    }

    // Pixel rectangle (top-left origin) to texture coordinates (0..1, bottom-left origin).
    public static Rect ConvertToTexCoords(Rect rect, int width, int height)
    {
        Rect final = rect;
        if (width != 0f && height != 0f)
        {
            final.xMin = rect.xMin / width;
            final.xMax = rect.xMax / width;
            final.yMin = 1f - rect.yMax / height;
            final.yMax = 1f - rect.yMin / height;
        }
        return final;
    }

    // Bounds of the active widgets under content, in relativeTo's local space.
    internal static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool found = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>(false))
        {
            if (!w.enabled) continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 p = relativeTo.InverseTransformPoint(corner);
                if (!found)
                {
                    min = max = p;
                    found = true;
                }
                else
                {
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
            }
        }
        if (!found) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }

    // One frame of a spring toward a target: the fraction of the remaining way covered in
    // deltaTime, each millisecond closing strength/1000 of the gap.
    internal static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        float perMs = Mathf.Clamp01(0.001f * strength);
        return 1f - Mathf.Pow(1f - perMs, deltaTime * 1000f);
    }
}
