using System.Collections.Generic;
using UnityEngine;
using EventKit;

/// <summary>
/// Places a new alliance territory building on the map: between AllianceTerritoryStartBuild
/// (building name and tile) and AllianceTerritoryEndBuild it holds what is being placed and where:
/// its tile, a TerritoryBuildUI from the template (confirm / cancel and costs) at that tile, and
/// its tiles in the alliance's territory border. A new start for the building being placed moves it.
/// </summary>
public class TerritoryBuildHelper : MonoBehaviour, IEventListener
{
    public MapLayout Layout;
    [System.NonSerialized]
    public GameObject currentBuildObj;
    public string currentBuildName;
    public Coord currentBuildPos;
    public TerritoryBuildUI buildUITemplate;

    private TerritoryBuildUI buildUI;
    private TerritoryAllianceData allianceData;

    /// <summary>
    /// The main tile and the tiles around it that the building covers (alliance_building cover).
    /// </summary>
    public static List<Coord> GetMainAndSubTiles(Coord mainPos, string buildingType)
    {
        // A building type missing from the config gives cover 0.
        GDSKit.alliance_building data = GDSKit.alliance_building.GetInstance(buildingType);
        int cover = data != null ? data.cover : 0;
        var result = new List<Coord>();
        // The main tile always comes first, and the filter keeps it out of the rest of the list.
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

    /// <summary>
    /// Unregisters from both events and ends any placement still in progress.
    /// </summary>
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
            // Any other parameter type is ignored.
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
        // Starting the same building again while its UI exists only moves it. A different name
        // ends the old placement first.
        if (buildUI != null && buildName == currentBuildName)
        {
            MoveBuild(pos);
            return;
        }
        // Ending the old placement returns its pooled object and removes its helper building from
        // the alliance data.
        EndBuild();
        currentBuildName = buildName;
        currentBuildPos = pos;
        currentBuildObj = ObjectPoolManager.Instance().GetObject(MapPrefabDef.MAP_TILE_TERRITORY);
        Utils.AddChild(gameObject, currentBuildObj, false, true);
        var build = new TerritoryBuildBase();
        build.allianceID = App.ProxyMgr.PlayerProxy.player.allianceId;
        build.type = buildName;
        build.pos = pos;
        GDSKit.alliance_building data = GDSKit.alliance_building.GetInstance(buildName);
        // Range is 0 when the config has no entry for this building.
        build.range = data != null ? data.range : 0;
        // Without alliance data, the building is shown but not added to any territory border.
        allianceData = App.ProxyMgr.MapProxy.territoryData.GetAllianceDataByID(build.allianceID);
        if (allianceData != null)
        {
            allianceData.AddBuildHelperBuild(build);
        }
        buildUI = Instantiate(buildUITemplate) as TerritoryBuildUI;
        buildUI.name = "TerritoryBuildUI";
        Utils.AddChild(gameObject, buildUI.gameObject, false, true);
        buildUI.Init(buildName);
        MoveBuild(pos);
    }

    /// <summary>
    /// Expects StartBuild to have created buildUI and currentBuildObj. Without a Layout, only the
    /// stored position and the border change.
    /// </summary>
    void MoveBuild(Coord pos)
    {
        currentBuildPos = pos;
        if (Layout != null)
        {
            currentBuildObj.transform.position = Layout.HexCenter(pos);
            buildUI.transform.position = Layout.HexCenter(pos);
        }
        if (allianceData != null)
        {
            allianceData.UpdateBuildHelperBuild(pos);
        }
        buildUI.UpdateButtonState();
    }

    /// <summary>
    /// Each step checks for null first, so calling this with no placement in progress only clears
    /// the name.
    /// </summary>
    void EndBuild()
    {
        if (buildUI != null)
        {
            Destroy(buildUI.gameObject);
            buildUI = null;
        }
        if (currentBuildObj != null)
        {
            // Returned under the same pool key it was taken with in StartBuild.
            ObjectPoolManager.Instance().ReturnObject(MapPrefabDef.MAP_TILE_TERRITORY, currentBuildObj);
            currentBuildObj = null;
        }
        if (allianceData != null)
        {
            allianceData.RemoveBuildHelperBuild();
            allianceData = null;
        }
        currentBuildName = null;
    }
}
