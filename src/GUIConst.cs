using UnityEngine;

/// <summary>
/// note:
/// we define some constants here which are generic between UI.
/// </summary>
public static class GUIConst
{
    /// <summary>
    /// Child objects must carry exactly this name for grid lists to locate their drag content by
    /// lookup.
    /// </summary>
    public const string GridListDragContentName = "DragContent";
}
