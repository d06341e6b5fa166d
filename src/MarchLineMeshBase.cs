using UnityEngine;

/// <summary>
/// The drawn route of a march line: the mesh and the renderer that shows it, and its colour.
/// </summary>
public abstract class MarchLineMeshBase
{
    public MeshFilter line;
    public MeshRenderer lineRender;

    /// <summary>
    /// Colours the route (the line material's colour).
    /// </summary>
    public virtual void SetColor(Color color)
    {
        if (lineRender != null && lineRender.material != null)
        {
            lineRender.material.color = color;
        }
    }
}
