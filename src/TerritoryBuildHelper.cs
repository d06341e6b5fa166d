using System.Collections.Generic;
using UnityEngine;
using EventKit;

/// <summary>
/// Places a new alliance territory building on the map: between AllianceTerritoryStartBuild
/// (building name and tile) and AllianceTerritoryEndBuild it holds what is being placed and where,
/// with the TerritoryBuildUI (confirm / cancel and costs) at that tile.
/// </summary>
public class TerritoryBuildHelper : MonoBehaviour, IEventListener
{
    public MapLayout Layout;
    public GameObject currentBuildObj;
    public string currentBuildName;
    public Coord currentBuildPos;

    private TerritoryBuildUI buildUI;

    /// <summary>
    /// The main tile and the tiles around it that the building covers (alliance_building cover).
    /// </summary>
    public static List<Coord> GetMainAndSubTiles(Coord mainPos, string buildingType)
    {
        GDSKit.alliance_building data = GDSKit.alliance_building.GetInstance(buildingType);
        int cover = data != null ? data.cover : 0;
        var result = new List<Coord>();
        result.Add(mainPos);
        foreach (Coord c in TerritoryBuildBase.GetCoordList(mainPos, cover))
        {
            if (c != mainPos)
            {
                result.Add(c);
            }
        }
        return result;
    }

    public void Init()
    {
        App.EventMgr.Register(EventId.AllianceTerritoryStartBuild, this);
        App.EventMgr.Register(EventId.AllianceTerritoryEndBuild, this);
    }

    public void Destory()
    {
        App.EventMgr.Remove(EventId.AllianceTerritoryStartBuild, this);
        App.EventMgr.Remove(EventId.AllianceTerritoryEndBuild, this);
        EndBuild();
    }

    public void OnEvent(EventId eventId, object param)
    {
        if (eventId == EventId.AllianceTerritoryStartBuild)
        {
            var build = param as Tupple<string, Coord>;
            if (build != null)
            {
                StartBuild(build.Item1, build.Item2);
            }
        }
        else if (eventId == EventId.AllianceTerritoryEndBuild)
        {
            EndBuild();
        }
    }

    void StartBuild(string buildName, Coord pos)
    {
        EndBuild();
        currentBuildName = buildName;
        currentBuildPos = pos;
        var go = new GameObject("TerritoryBuildUI");
        Utils.AddChild(gameObject, go, false, true);
        if (Layout != null)
        {
            go.transform.position = Layout.HexCenter(pos);
        }
        buildUI = go.AddComponent<TerritoryBuildUI>();
        buildUI.Init(buildName);
        buildUI.UpdateButtonState();
    }

    void EndBuild()
    {
        if (buildUI != null)
        {
            Destroy(buildUI.gameObject);
            buildUI = null;
        }
        currentBuildName = null;
    }
}
