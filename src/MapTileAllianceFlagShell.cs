/*
 * Drives the map tile view of an alliance flag building. It shows the owning alliance's tag and
 * banner, an endurance bar while endurance is below the limit, and a camp icon when the tile lies
 * in a neutral area. It also shows a building effect while the proxy reports the territory's
 * construction unfinished. SetTerrData fills the state and registers for heartbeat events; each
 * heartbeat recomputes endurance and rechecks construction, while the start and end of a battle
 * hide or restore the building effect. OnRecycle clears the data, returns the effect to the pool
 * and unregisters, so the shell can be bound to another tile.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using GDSKit;

public class MapTileAllianceFlagShell : MapAllianceBuildingShellBase, EventKit.IEventListener
{
    public GameObject allianceInfo;//联盟信息
    public TextMesh lbAllianceTag;

    public MapAllianceBanner banner;
    public float bannerNearScale;
    public float bannerFarScale;

    /// <summary>
    /// Raw territory record taken from the map data; null means no tile is bound, and most handlers
    /// return early while it is null.
    /// </summary>
    private AllianceTerritory terrData;
    private MapAllianceTerritory mapdata;

    public float bloodNearScale;//血条能见距离
    public float bloodFarScale;

    public GameObject CampIcon;
    public Vector3 campIconCenterPos;
    /// <summary>
    /// Local position of CampIcon captured by Init; SetMapShowState lerps the icon back to it and
    /// OnRecycle restores it.
    /// </summary>
    private Vector3 mCampIconOrigPos;
    public float iconNearScale;//阵营小图标能见距离
    public float iconFarScale;

    /// <summary>
    /// Set from the tile's camp type in SetTerrData; it gates both the camp icon and its position
    /// and scale animation.
    /// </summary>
    bool isInNeutralArea = false;

    // 联盟建筑特效
    public GameObject buildingEffectPrefab;
    public GameObject buildingEffectRoot;
    /// <summary>
    /// Pool instance of buildingEffectPrefab, spawned lazily by ShowBuildingEffect and returned to
    /// the pool only in OnRecycle.
    /// </summary>
    private GameObject buildingEffectObj;
    /// <summary>
    /// True between ShowBattlingEffect and RmBattlingEffect; while set, InitEffect and
    /// CheckIsConstruction leave the building effect alone.
    /// </summary>
    private bool isInBattle = false;
    /// <summary>
    /// Once true, heartbeats stop calling CheckIsConstruction.
    /// </summary>
    private bool isFinishConstruction = false;

    public void Init()
    {
        // Must run before SetMapShowState or OnRecycle use mCampIconOrigPos, otherwise they move
        // the icon to the zero vector.
        mCampIconOrigPos = CampIcon.transform.localPosition;
    }

    public void SetTerrData(MapAllianceTerritory terrData)
    {
        // A null record leaves the shell unchanged and not registered for heartbeats.
        if (terrData == null)
        {
            return;
        }

        // Tile coordinates are truncated to int, and the map tile's camp type at that coordinate
        // decides whether the neutral camp icon is used.
        coord = new Coord((int)terrData.terr.x, (int)terrData.terr.y);
        var vo = App.ProxyMgr.MapProxy.GetTile(coord);
        isInNeutralArea = vo.campType == CampType.CAMP_TYPE_NEUTRAL;

        mapdata = terrData;
        this.terrData = terrData.terr;
        // buildingData must be set before UpdateEndsure and InitEffect, which read its endurance
        // limit and pass it to the proxy.
        buildingData = alliance_building.GetInstance(terrData.terr.type);

        CampIcon.SetActive(isInNeutralArea);
        //小图标
        if (isInNeutralArea)
        {
            var ic = CampIcon.GetComponent<Sprite2DList>();
            var sprRender = CampIcon.GetComponent<SpriteRenderer>();
            // The campType enum value indexes the Sprite2DList, so its sprite order must follow
            // the enum.
            sprRender.sprite = ic.sprites[(int)mapdata.campType];
        }

        SetAllianceInfo();

        // Registered here and removed in OnRecycle; each heartbeat then reaches OnEvent.
        App.EventMgr.Register(EventId.HeartBeat, this);
        UpdateEndsure();

        InitEffect();
    }

    public void OnEvent(EventId eventId, object param)
    {
        if (terrData == null)
        {
            return;
        }

        EventId id = eventId;
        switch (id)
        {
            case EventId.HeartBeat:
                {
                    if (terrData == null)
                    {
                        break;
                    }
                    // A building already at full endurance skips the update, so construction is
                    // only rechecked on heartbeats where endurance is below the limit.
                    if (currEndsure >= buildingData.endure_limit)
                    {
                        break;
                    }
                    UpdateEndsure();
                    if (!isFinishConstruction)
                    {
                        CheckIsConstruction();
                    }
                }
                break;
        }
    }

    // 修改之前直接读时间，现在保留服务器时间
    protected override void UpdateEndsure()
    {
        base.UpdateEndsure();

        // Current endurance is derived by the proxy from the limit, the stored endurance and its
        // update time, the buff and the recovery rate, rather than from a locally ticked value.
        int currEndsure = App.ProxyMgr.AllianceTerritoryProxy.GetCurrEndsure(buildingData.endure_limit, (int)terrData.endurance, terrData.enduranceUpdatedAt, terrData.enduBuffIn10K, buildingData.endure_recover);
        this.currEndsure = currEndsure;

        if (mBloodRoot == null)
        {
            return;
        }

        // The bar shows only while damaged: 300 of 1000 shows it at 0.3, while a full 1000 hides
        // it and skips the value update.
        if (currEndsure < buildingData.endure_limit == true)
        {
            Utils.SetActive(mBloodRoot, true);
        }
        else
        {
            Utils.SetActive(mBloodRoot, false);
            return;
        }
        SetBloodValue((float)currEndsure / (float)buildingData.endure_limit);
    }

    public override void OnRecycle()
    {
        // base.OnRecycle calls the RmBattlingEffect override while terrData is still set, so any
        // effect it shows is recycled by the block below.
        base.OnRecycle();
        
        terrData = null;
        buildingData = null;

        if (buildingEffectObj != null)
        {
            App.GameObjectPool.RecycleGo(buildingEffectObj.name, buildingEffectObj);
            buildingEffectObj = null;
        }

        // 重置
        CampIcon.transform.localPosition = mCampIconOrigPos;
        App.EventMgr.Remove(EventId.HeartBeat, this);
    }

    public override MapViewTileType ViewTileType
    {
        get { return MapViewTileType.AllianceFlag; }
    }

    void OnDestroy()
    {
    }

    public override void SetPitch(float eulurX)
    {
        base.SetPitch(eulurX);
    }

    public override void SetMapShowState(MapView.MapShowState state, float processRate)
    {
        base.SetMapShowState(state, processRate);
        // The banner scales from bannerFarScale in Mark state to bannerNearScale in Normal state,
        // interpolated while changing.
        UpdateScaleByState(state, processRate, banner.transform, bannerNearScale, bannerFarScale);

        if (isInNeutralArea)
        {
            // Only neutral-area tiles move and scale the camp icon; elsewhere it is inactive.
            UpdatePosByState(state, processRate, CampIcon.transform, mCampIconOrigPos, campIconCenterPos);
            UpdateScaleByState(state, processRate, CampIcon.transform, iconNearScale, iconFarScale);
        }
    }

    /// <summary>
    /// 设置联盟信息
    /// </summary>
    private void SetAllianceInfo()
    {
        if (mapdata != null)
        {
            // Shows the tag in brackets and hands the flag string to the banner; without map data
            // the info panel is left as it was.
            Utils.SetActive(allianceInfo, true);
            lbAllianceTag.text = "[" + mapdata.allianceTag + "]";
            banner.SetFlagStr(mapdata.allianceFlag);
        }
    }

    public override void ShowBattlingEffect()
    {
        base.ShowBattlingEffect();

        // The building effect stays hidden for the whole battle, and isInBattle keeps InitEffect
        // and CheckIsConstruction from touching it meanwhile.
        this.HideBuildingEffect();
        isInBattle = true;
    }

    public override void RmBattlingEffect()
    {
        base.RmBattlingEffect();

        // Only a battle this shell saw start reruns the check, and the proxy's latest territory
        // status decides whether the effect comes back; if that status is missing the method
        // returns before clearing isInBattle.
        if (terrData != null && isInBattle == true)
        {
            AllianceTerritory terr = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(terrData.id);
            if (terr == null)
            {
                return;
            }
            isFinishConstruction = App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(terr, buildingData);
            if (isFinishConstruction == true)
            {
                this.HideBuildingEffect();
            }
            else
            {
                this.ShowBuildingEffect();
            }
        }

        isInBattle = false;
    }

    /// <summary>
    /// 显示特效
    /// </summary>
    private void ShowBuildingEffect()
    {
        // The effect is spawned from the pool once and parented under buildingEffectRoot, and
        // later calls only reactivate it; with no prefab assigned nothing is shown.
        if (buildingEffectObj == null)
        {
            if (buildingEffectPrefab == null)
            {
                return;
            }

            buildingEffectObj = App.GameObjectPool.SpawnGo(buildingEffectPrefab, buildingEffectPrefab.name);
            Utils.AddChildAndReset(buildingEffectRoot, buildingEffectObj, true, true);
            Utils.SetActive(buildingEffectObj, true);
        }
        else
        {
            Utils.SetActive(buildingEffectObj, true);
        }
    }

    /// <summary>
    /// 隐藏特效
    /// </summary>
    private void HideBuildingEffect()
    {
        // Deactivates without recycling so ShowBuildingEffect can reuse the same instance.
        if (buildingEffectObj != null)
        {
            Utils.SetActive(buildingEffectObj, false);
        }
    }

    /// <summary>
    /// 检查是否播放建造动画
    /// </summary>
    private void CheckIsConstruction()
    {
        // Runs from heartbeats and can only hide the effect, once construction finishes, for a
        // territory IsSameAlliance accepts and while no battle is shown.
        if (terrData == null)
        {
            return;
        }

        if (isFinishConstruction == true)
        {
            return;
        }

        if (App.ProxyMgr.AllianceProxy.IsSameAlliance(terrData.aid) == false)
        {
            return;
        }

        if (isInBattle == true)
        {
            return;
        }

        AllianceTerritory terr = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(terrData.id);
        if (terr == null)
        {
            return;
        }
        isFinishConstruction = App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(terr, buildingData);
        if (isFinishConstruction == true)
        {
            this.HideBuildingEffect();
        }
    }

    /// <summary>
    /// 初始化特效
    /// </summary>
    private void InitEffect()
    {
        // Sets the first effect state after SetTerrData: territories IsSameAlliance rejects and
        // tiles in battle get nothing, otherwise the effect shows until the proxy reports
        // construction finished.
        if (terrData == null)
        {
            return;
        }

        if (App.ProxyMgr.AllianceProxy.IsSameAlliance(terrData.aid) == false)
        {
            return;
        }

        if (isInBattle == true)
        {
            return;
        }

        AllianceTerritory terr = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(terrData.id);
        if (terr == null)
        {
            return;
        }
        isFinishConstruction = App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(terr, buildingData);
        if (isFinishConstruction == true)
        {
            this.HideBuildingEffect();
        }
        else
        {
            this.ShowBuildingEffect();
        }
    }
}
