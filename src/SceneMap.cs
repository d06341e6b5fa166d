using UnityEngine;

/// <summary>
/// 世界地圖場景
/// </summary>
public class SceneMap : Scene
{
    /// <summary>
    /// What to show when the map opens: a tile, a march, or the placing of a territory
    /// building (territoryBuildName) at a tile.
    /// </summary>
    public class EnterArg
    {
        public enum Action
        {
            FocusOnTile,
            FocusOnMarch,
            BuildTerritoryOnTile,
        }

        public Action action = Action.FocusOnTile;
        public Coord coord;
        public string marchId;
        public string territoryBuildName;
    }

    public override SceneId Id
    {
        get { return SceneId.scn_map; }
    }

    public override void OnEntered(object param)
    {
        MapView view = MapView.Current;
        App.Game.AttachMediator<MapMediator>(view.gameObject, null);
        view.SetEnterArg(param as EnterArg);
        if (!AppEnv.IsFTE)
        {
            App.SoundMgr.PlayMapBgmAndRandomList();
        }
        App.EventMgr.Post(EventId.SceneLoaded, SceneId.scn_map);
    }

    public override void OnWillExit()
    {
        MapView view = MapView.Current;
        view.Lod0.CleanUp();
        App.ProxyMgr.MapProxy.ClearVisibleBlocksData();
        App.Game.RemoveMediator(view.gameObject);
    }
}
