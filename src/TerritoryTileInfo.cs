/*
 * Collects tile position and color pairs for territory rendering, adding each distinct pair once,
 * alongside a dirty flag that callers set.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerritoryTileInfo
{
    public TerritoryTileInfo() { }
    public Coord pos { set; get; }
    public Color color { set; get; }
}

public class TerritoryRenderData
{
    public List<TerritoryTileInfo> renderData = new List<TerritoryTileInfo>();

    public TerritoryRenderData() { }
    public bool dirtyFlag { set; get; }

    public void AddOneTileInfo(Coord pos, Color color)
    {
        // The linear search matches both position and color, so one tile can hold several entries
        // with different colors.
        TerritoryTileInfo info = renderData.Find(obj => { return pos == obj.pos && color == obj.color; });
        if (info == null)
        {
            TerritoryTileInfo one = new TerritoryTileInfo();
            one.color = color;
            one.pos = pos;
            renderData.Add(one);
        }
    }
}
