/*
 * Tracks finished and under-construction territory builds and derives from them the tile sets and
 * border outlines the map draws. Add and Remove methods only set dirty flags, while
 * GetBuiltCoordList and GetBuildingCoordList recompute lazily; the built set also pushes tile
 * additions and removals to MapProxy.territoryData. Border methods walk each tile's neighbour
 * offsets, picking the table by row parity, and add an edge wherever the neighbour lies outside
 * the territory. An optional build helper is outlined together with the built tiles, minus any
 * overlap. Border colours come from the first build's alliance flag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TerritoryAllianceData
{
    /// <summary>
    /// Dirty flags read by the Get...CoordList methods; a built change also dirties the building
    /// set, because building tiles exclude built ones.
    /// </summary>
    private bool refreshBuiltCoord;
    private bool refreshBuildingCoord;
    private TerritoryBuildBase currentBuildHelper;

    private List<TerritoryBuildBase> builtData = new List<TerritoryBuildBase>();
    private List<TerritoryBuildBase> buildingData = new List<TerritoryBuildBase>();

    /// <summary>
    /// Cached results of the last recompute; builtCoordSet also records what was last pushed to the
    /// map, so the next recompute sends only the difference.
    /// </summary>
    private HashSet<Coord> builtCoordSet = new HashSet<Coord>();
    private HashSet<Coord> buildingCoordSet = new HashSet<Coord>();

    public TerritoryBorderData builtBorderData = new TerritoryBorderData();
    public TerritoryBorderData buildingBorderData = new TerritoryBorderData();

    public TerritoryAllianceData()
    {

    }

    public void AddBuiltInfo(TerritoryBuildBase build)
    {
        // Contains keeps duplicates out, and the flags are set only when the list actually
        // changes.
        if (!builtData.Contains(build))
        {
            builtData.Add(build);
            refreshBuiltCoord = true;
            refreshBuildingCoord = true;
        }
    }

    public void RemoveBuiltInfo(TerritoryBuildBase build)
    {
        if (builtData.Contains(build))
        {
            builtData.Remove(build);
            refreshBuiltCoord = true;
            refreshBuildingCoord = true;
        }
    }

    public void AddBuildingInfo(TerritoryBuildBase build)
    {
        if (!buildingData.Contains(build))
        {
            buildingData.Add(build);
            refreshBuildingCoord = true;
        }
    }

    public void RemoveBuildingInfo(TerritoryBuildBase build)
    {
        if (buildingData.Contains(build))
        {
            buildingData.Remove(build);
            refreshBuildingCoord = true;
        }
    }

    /// <summary>
    /// Recomputes only when dirty. Example: if the previous set was {A, B} and the builds now cover
    /// {B, C}, A is deleted from the map tiles, C is added and B is left untouched.
    /// </summary>
    public HashSet<Coord> GetBuiltCoordList()
    {
        if (!refreshBuiltCoord)
        {
            return builtCoordSet;
        }
        refreshBuiltCoord = false;

        var allTerritoryCoordSet = new HashSet<Coord>();
        var newTerritoryCoordSet = new HashSet<Coord>();
        var oldTerritoryCoordSet = new HashSet<Coord>();

        for (int i = 0, length = builtData.Count; i < length; i++)
        {
            var info = builtData[i];
            HashSet<Coord> coordSet = info.GetCoordList();
            foreach (Coord coord in coordSet)
            {
                if (!allTerritoryCoordSet.Contains(coord))
                {
                    allTerritoryCoordSet.Add(coord);
                }
            }
        }

        // Passed by ref, so the call may change or replace the union before it is compared with
        // the previous set.
        TerritoryBuildBase.ConsiderTerritoryAttachCoords(ref allTerritoryCoordSet);

        // Must run before builtCoordSet is replaced, since the old set is the baseline for both
        // differences.
        foreach (Coord coord in builtCoordSet)
        {
            if (!allTerritoryCoordSet.Contains(coord))
            {
                oldTerritoryCoordSet.Add(coord);
            }
        }

        // 清除旧的territory数据
        App.ProxyMgr.MapProxy.territoryData.DeleteTileTerritoryCoord(oldTerritoryCoordSet);

        // 开启新的territory数据
        foreach (Coord coord in allTerritoryCoordSet)
        {
            if (!builtCoordSet.Contains(coord))
            {
                newTerritoryCoordSet.Add(coord);
            }
        }
        bool showMyAllianceBonus = false;
        // The bonus flag depends only on the first built entry's alliance matching the player's
        // alliance; an empty list gives false.
        if (builtData.Count > 0 && builtData[0].allianceID == App.ProxyMgr.AllianceProxy.allianceInfo.id)
        {
            showMyAllianceBonus = true;
        }
        App.ProxyMgr.MapProxy.territoryData.AddTileTerritoryCoord(newTerritoryCoordSet, GetBorderColor(), showMyAllianceBonus);

        builtCoordSet.Clear();
        // The fresh union becomes both the cache and the baseline for the next diff.
        builtCoordSet = allTerritoryCoordSet;
        return builtCoordSet;
    }

    /// <summary>
    /// Calling GetBuiltCoordList first refreshes the built set if it is dirty, so tiles already
    /// built are excluded from the building set.
    /// </summary>
    public HashSet<Coord> GetBuildingCoordList()
    {
        if (!refreshBuildingCoord)
        {
            return buildingCoordSet;
        }
        refreshBuildingCoord = false;

        buildingCoordSet.Clear();
        var buildingCount = buildingData.Count;
        var builtCoordList = GetBuiltCoordList();
        for (int i = 0; i < buildingCount; i++)
        {
            var coordList = buildingData[i].GetCoordList();
            TerritoryBuildBase.ConsiderTerritoryAttachCoords(ref coordList);
            foreach (Coord coord in coordList)
            {
                if (!buildingCoordSet.Contains(coord) && !builtCoordList.Contains(coord))
                {
                    buildingCoordSet.Add(coord);
                }
            }
        }
        return buildingCoordSet;
    }

    /// <summary>
    /// True when any coordinate returned by GetCoordList with radius argument 1, other than the
    /// tile itself, is in the built set; this forces a built recompute if one is pending.
    /// </summary>
    public bool IsTileConnected(Coord currentCoord)
    {
        var builtCoordSet = GetBuiltCoordList();
        var coordSet = TerritoryBuildBase.GetCoordList(currentCoord, 1);
        foreach (var coord in coordSet)
        {
            if (coord == currentCoord) continue;
            if (builtCoordSet.Contains(coord))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes the current alliance flag into every build so GetBorderColor returns the new colour,
    /// then removes and re-adds the cached built tiles so the map repaints them with it.
    /// </summary>
    public void UpdateTerritoryDateWhenChangeFlag()
    {
        string flag = App.ProxyMgr.AllianceProxy.allianceInfo.flag;
        for (int i = 0; i < builtData.Count; i++)
        {
            var data = builtData[i];
            data.allianceFlag = flag;
            builtData[i] = data;
        }

        for (int i = 0; i < buildingData.Count; i++)
        {
            var data = buildingData[i];
            data.allianceFlag = flag;
            buildingData[i] = data;
        }

        App.ProxyMgr.MapProxy.territoryData.DeleteTileTerritoryCoord(builtCoordSet);
        bool showMyAllianceBonus = false;
        if (builtData.Count > 0 && builtData[0].allianceID == App.ProxyMgr.AllianceProxy.allianceInfo.id)
        {
            showMyAllianceBonus = true;
        }
        App.ProxyMgr.MapProxy.territoryData.AddTileTerritoryCoord(builtCoordSet, GetBorderColor(), showMyAllianceBonus);
    }

    /// <summary>
    /// Each helper change rebuilds only the built border, because the helper is merged into that
    /// outline, then posts TerritoryDataUpdate.
    /// </summary>
    public void AddBuildHelperBuild(TerritoryBuildBase build)
    {
        currentBuildHelper = build;
        UpdateBuiltBorderData();
        App.EventMgr.Post(EventId.TerritoryDataUpdate);
    }

    public void UpdateBuildHelperBuild(Coord pos)
    {
        if (currentBuildHelper != null)
        {
            currentBuildHelper.pos = pos;
            UpdateBuiltBorderData();
            App.EventMgr.Post(EventId.TerritoryDataUpdate);
        }
    }

    public void RemoveBuildHelperBuild()
    {
        currentBuildHelper = null;
        UpdateBuiltBorderData();
        App.EventMgr.Post(EventId.TerritoryDataUpdate);
    }

    public void UpdateBorderData()
    {
        UpdateBuiltBorderData();
        UpdateBuildingBorderData();
    }

    /// <summary>
    /// Helper tiles overlapping the built set are dropped, so both sets draw one outline with no
    /// edges between them.
    /// </summary>
    public void UpdateBuiltBorderData()
    {
        builtBorderData.ClearAll();
        builtBorderData.BorderColor = GetBorderColor();
        var coordSet = GetBuiltCoordList();
        var buildCoordSet = new HashSet<Coord>();
        var intersectionCoordSet = new List<Coord>();

        if (currentBuildHelper != null)
        {
            buildCoordSet = currentBuildHelper.GetCoordList();
            TerritoryBuildBase.ConsiderTerritoryAttachCoords(ref buildCoordSet);
            foreach (var coord in buildCoordSet)
            {
                if (coordSet.Contains(coord))
                {
                    intersectionCoordSet.Add(coord);
                }
            }
            // 不考虑重叠区域
            for (int i = 0; i < intersectionCoordSet.Count; i++)
            {
                buildCoordSet.Remove(intersectionCoordSet[i]);
            }
        }
        // The neighbour offset table depends on row parity, so odd and even rows use different
        // lists. Index i in that list also selects the edge in borderIndexMap, so the two tables
        // must stay in the same order. An offset that lands on the tile itself is skipped.
        Action<Coord> action = (Coord currentCoord) =>
        {
            List<Coord> offsetCoordList = null;
            if (currentCoord.y % 2 == 0)
            {
                offsetCoordList = TerritoryBuildBase.radiusOneEven;
            }
            else
            {
                offsetCoordList = TerritoryBuildBase.radiusOneOdd;
            }

            for (int i = 0; i < offsetCoordList.Count; i++)
            {
                Coord coord = currentCoord + offsetCoordList[i];

                if (coord == currentCoord)
                {
                    continue;
                }
                else
                {
                    // An edge is drawn only where the neighbour is in neither set; for example, a
                    // built tile next to a helper tile gets no edge on that side.
                    if (!coordSet.Contains(coord) && !buildCoordSet.Contains(coord))
                    {
                        Coord coordOffsetIndex = TerritoryBuildBase.borderIndexMap[i];
                        builtBorderData.AddBorder(currentCoord, coordOffsetIndex.x, coordOffsetIndex.y);
                    }
                }
            }
        };

        foreach (Coord currentCoord in coordSet)
        {
            action.Invoke(currentCoord);
        }

        foreach (Coord currentCoord in buildCoordSet)
        {
            action.Invoke(currentCoord);
        }

        builtBorderData.SortBorder();
    }

    /// <summary>
    /// Uses the same edge rule as the built outline, but a neighbour in either the building or
    /// built set suppresses the edge, so no line is drawn where construction touches finished
    /// territory.
    /// </summary>
    public void UpdateBuildingBorderData()
    {
        buildingBorderData.ClearAll();
        buildingBorderData.BorderColor = GetBorderColor();
        var builtCoordList = GetBuiltCoordList();
        var buildingCoordList = GetBuildingCoordList();
        foreach (Coord currentCoord in buildingCoordList)
        {
            List<Coord> offsetCoordList = null;
            if (currentCoord.y % 2 == 0)
            {
                offsetCoordList = TerritoryBuildBase.radiusOneEven;
            }
            else
            {
                offsetCoordList = TerritoryBuildBase.radiusOneOdd;
            }

            for (int i = 0; i < offsetCoordList.Count; i++)
            {
                Coord coord = currentCoord + offsetCoordList[i];

                if (coord == currentCoord)
                {
                    continue;
                }
                else
                {
                    if (!buildingCoordList.Contains(coord) && !builtCoordList.Contains(coord))
                    {
                        Coord coordOffsetIndex = TerritoryBuildBase.borderIndexMap[i];
                        buildingBorderData.AddBorder(currentCoord, coordOffsetIndex.x, coordOffsetIndex.y);
                    }
                }
            }
        }

        buildingBorderData.SortBorder();
    }



    /// <summary>
    /// Uses the first built entry's flag, then the first building entry's, then the player's own
    /// alliance flag when both lists are empty.
    /// </summary>
    private Color GetBorderColor()
    {
        if (builtData.Count > 0)
        {
            var build = builtData[0];
            return AllianceBanner.GetFlagSymbolColor(build.allianceFlag);
        }
        else if (buildingData.Count > 0)
        {
            var build = buildingData[0];
            return AllianceBanner.GetFlagSymbolColor(build.allianceFlag);
        }
        return AllianceBanner.GetFlagSymbolColor(App.ProxyMgr.AllianceProxy.allianceInfo.flag);
    }
}

/// <summary>
/// Plain data holder for one border segment: world and local endpoints, centre, direction, colour
/// and a block id, with no behaviour of its own.
/// </summary>
public class BorderData
{
    public Vector3 pointA;
    public Vector3 pointB;
    public Vector3 center;
    public Vector3 localPointA;
    public Vector3 localPointB;
    public Vector3 dir;
    public Color color;
    public uint blockId;
}
