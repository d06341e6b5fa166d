/*
 * Drives an alliance territory building on the map: its endurance bar, tag label, banner,
 * neutral-area camp icon, and the construction or normal effect. SetTerrData binds the server
 * data, loads the building config, computes endurance, registers for heartbeats and picks the
 * starting effect. Until endurance is full, both Update (once per second) and each heartbeat
 * recompute it. For the player's own alliance, construction state is checked repeatedly until
 * finished, and then the build effect gives way to the normal one. Battles hide both effects, and
 * RmBattlingEffect decides again afterwards. SetMapShowState moves and scales the banner and icon
 * and fades the thumbnail layer. OnRecycle clears the data, pools the build effect, restores
 * positions and unregisters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class MapTileTerritoryShell : MapAllianceBuildingShellBase, EventKit.IEventListener
{
    /// <summary>
    /// Pool key prefix; GetTreePrefabName adds "_east" or "_north", or nothing for the other camps.
    /// </summary>
    const string treePrefix = "AllianceTerritory_tree";

    public GameObject treeNormal;
    public GameObject treeEast;
    public GameObject treeNorth;

    public MapAllianceBanner sprAllianceBanner;

    public SpriteRenderer thumbnailPraent;

    GameObject buildingTree;

    AllianceTerritory terrData;
    MapAllianceTerritory mapdata;
    GameObject buildingEffectObj;

    public GameObject normalEffect;

    public GameObject allianceInfo;
    public TextMesh lbAllianceTag;

    public GameObject CampIcon;
	/// <summary>
	/// Position the camp icon moves toward as the map show state changes; the starting point is
	/// captured in Init.
	/// </summary>
	public Vector3 campIconCenterPos;
    Vector3 mCampIconOrigPos;

    /// <summary>
    /// Banner start position captured in Init and restored in OnRecycle, because SetMapShowState
    /// moves the banner.
    /// </summary>
    Vector3 mBannerOriPos;
    public Vector3 bannerCenterPos;

    /// <summary>
    /// Near and far scale pairs handed to UpdateScaleByState for the camp icon and banner.
    /// </summary>
    public float iconNearScale;
    public float iconFarScale;
    public float bannerScaleNear;
    public float bannerScaleFar;
    public float bloodNearScale;
    public float bloodFarScale;
    

    public GameObject buildingEffectPrefab;
    
    /// <summary>
    /// Filled on the first SetMapShowState call, including inactive children, then reused.
    /// </summary>
    SpriteRenderer[] thumbnailRenders;

    /// <summary>
    /// Set in SetTerrData from the map tile's camp field; it gates the camp icon and its movement.
    /// </summary>
    bool isInNeutralArea = false;

    /// <summary>
    /// Time since the last endurance recompute in Update; the interval is subtracted, not reset, so
    /// leftover time carries over.
    /// </summary>
    float deltaTime;
    float updateInterval = 1.0f;

    /// <summary>
    /// True between ShowBattlingEffect and RmBattlingEffect; construction checks and InitEffect do
    /// nothing while it is set.
    /// </summary>
    bool isInBattle = false;

    /// <summary>
    /// Once true, CheckIsConstruction stops querying and the normal effect is shown.
    /// </summary>
    bool isFinishConstruction = false;

    protected override void Init()
	{
		base.Init ();
        // Captured before any SetMapShowState call moves these objects, so OnRecycle can put them
        // back.
        mCampIconOrigPos = CampIcon.transform.localPosition;
        mBannerOriPos = sprAllianceBanner.gameObject.transform.localPosition;
    }

	public void SetTerrData(MapAllianceTerritory terrData)
	{
		// Null data leaves the tile unchanged and registers nothing.
		if(terrData == null)
		{
			return;
		}
		coord = new Coord((int)terrData.terr.x, (int)terrData.terr.y);
		var tileVO = App.ProxyMgr.MapProxy.GetTile(coord);
		isInNeutralArea = tileVO.camp == 4;
		
		this.terrData = terrData.terr;
		this.mapdata = terrData;
		// Config providing endure_limit and endure_recover; it must be loaded before UpdateEndsure
		// and InitEffect read it.
		buildingData = GDSKit.alliance_building.GetInstance(terrData.terr.type);
		UpdateEndsure();

        if (lbAllianceTag != null)
        {
            Utils.SetActive(allianceInfo, true);
            lbAllianceTag.text = "[" + mapdata.allianceTag + "]" + AllianceTerritoryProxy.GetAllianceBuildingName(this.terrData.type);
        }

        // Paired with the Remove in OnRecycle; heartbeats drive endurance and construction checks.
        App.EventMgr.Register(EventId.HeartBeat, this);


        InitEffect();
        CampIcon.SetActive(isInNeutralArea);
        
		if(isInNeutralArea)
		{
			Sprite2DList spriteList = CampIcon.GetComponent<Sprite2DList>();
			SpriteRenderer render = CampIcon.GetComponent<SpriteRenderer>();
			// The icon sprite is picked by the camp enum's numeric value.
			render.sprite = spriteList.sprites[(int)mapdata.campType];
		}

		Utils.SetActive(sprAllianceBanner.gameObject, true);
		sprAllianceBanner.SetFlagStr(terrData.allianceFlag);
	}

	#region buildingTree

	void LoadTree(CampType camp)
	{
		var name = GetTreePrefabName (camp);
		if (buildingTree != null && buildingTree.name.Equals (name)) {
			return;
		}

		if (buildingTree != null) {
			App.GameObjectPool.RecycleGo (buildingTree.name, buildingTree);
		}

		GameObject tree = null;
		switch (camp) {
		case CampType.CAMP_TYPE_E:
			tree = treeEast;
			break;
		case CampType.CAMP_TYPE_N:
			tree = treeNorth;
			break;
		case CampType.CAMP_TYPE_NEUTRAL:
		case CampType.CAMP_TYPE_S:
		case CampType.CAMP_TYPE_W:
			tree = treeNormal;
			break;
		}
		// The name is overwritten with the pool key so the name check above matches on the next
		// call.
		buildingTree = App.GameObjectPool.SpawnGo(tree,name);
		buildingTree.name = name;
		Utils.AddChildAndReset (this.gameObject,buildingTree,true,true);
	}

	string GetTreePrefabName(CampType camp)
	{
		string keyName = string.Empty;
		switch (camp) {
		case CampType.CAMP_TYPE_E:
			keyName = treePrefix+"_east";
			break;
		case CampType.CAMP_TYPE_N:
			keyName = treePrefix+"_north";
			break;
		case CampType.CAMP_TYPE_NEUTRAL:
		case CampType.CAMP_TYPE_S:
		case CampType.CAMP_TYPE_W:
			keyName = treePrefix;
			break;
		}
		return keyName;
	}
	#endregion

	public void OnEvent(EventId eventId, object param)
	{
        if (terrData == null)
        {
            return;
        }
		switch (eventId) {
		case EventId.HeartBeat:
			{
                if (terrData == null)
                {
                    return;
                }
				// Full endurance ends the handler early, which also skips the construction check
				// below.
				if(currEndsure >= buildingData.endure_limit)
				{
					return;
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

	protected override void UpdateEndsure()
	{
		base.UpdateEndsure();
        if (terrData == null)
        {
            return;
        }

        // The proxy derives current endurance from the limit, stored endurance, its update time, a
        // buff in ten-thousandths and the recovery rate.
        var tempEndure = App.ProxyMgr.AllianceTerritoryProxy.GetCurrEndsure(buildingData.endure_limit, (int)terrData.endurance, terrData.enduranceUpdatedAt, terrData.enduBuffIn10K, buildingData.endure_recover);
		currEndsure = tempEndure;
		if (mBloodRoot == null) {
			return;
		}

		// The bar is shown only below the limit; for example, limit 1000 and endurance 250 sets it
		// to 0.25.
		if (tempEndure < buildingData.endure_limit) {
			Utils.SetActive (mBloodRoot, true);
		} else {
            Utils.SetActive (mBloodRoot, false);
			return;
		}
		SetBloodValue ((float)currEndsure / (float)buildingData.endure_limit);
	}

	void Update()
	{
        if (terrData == null)
        {
            return;
        }

        // Like the heartbeat, per-frame work stops once endurance is full, including construction
        // checks.
        if (currEndsure >= buildingData.endure_limit)
		{
			return;
		}

		deltaTime += Time.deltaTime;

		if (deltaTime >= updateInterval)
		{
			UpdateEndsure();
			// Example: with a 1.0 interval and 1.03 accumulated, endurance is recomputed and 0.03
			// carries to the next second.
			deltaTime -= updateInterval;
		}

        if (!isFinishConstruction)
        {
            CheckIsConstruction();
        }
    }

	public override void OnRecycle()
	{
		base.OnRecycle();
        
        // Nulling the data makes Update, OnEvent and the effect methods return at once until
        // SetTerrData runs again.
        terrData = null;
        buildingData = null;
        if (buildingEffectObj != null)
        {
            // The build effect's name was set to the prefab name at spawn, so it returns under the
            // same pool key.
            App.GameObjectPool.RecycleGo(buildingEffectObj.name, buildingEffectObj);
            buildingEffectObj = null;
        }
        sprAllianceBanner.gameObject.transform.localPosition = mBannerOriPos;
        CampIcon.transform.localPosition = mCampIconOrigPos;

        App.EventMgr.Remove(EventId.HeartBeat, this);
    }

	public override void SetPitch (float eulurX)
	{
		base.SetPitch (eulurX);
		// The tag group and blood bar get the negated pitch on their local X axis.
		allianceInfo.transform.localEulerAngles = new Vector3 (-eulurX,0,0);
		mBloodRoot.transform.localEulerAngles = new Vector3 (-eulurX, 0, 0);
    }

	public override MapViewTileType ViewTileType
	{
		get { return MapViewTileType.Territory; }
	}
    void OnDestroy()
    {
    }

    public override void SetMapShowState(MapView.MapShowState state, float processRate)
    {
        base.SetMapShowState(state,processRate);

        // 更新旗子、阵营标志的位置
        UpdatePosByState(state, processRate, sprAllianceBanner.gameObject.transform, mBannerOriPos, bannerCenterPos);
        UpdateScaleByState(state, processRate, sprAllianceBanner.gameObject.transform,bannerScaleNear, bannerScaleFar);

        if (isInNeutralArea)
        {
            UpdatePosByState(state, processRate, CampIcon.transform, mCampIconOrigPos, campIconCenterPos);
            UpdateScaleByState(state, processRate, CampIcon.transform,iconNearScale,iconFarScale);
        }

        if (thumbnailRenders == null)
        {
            thumbnailRenders = thumbnailPraent.GetComponentsInChildren<SpriteRenderer>(true);
        }

        // 增加立旗缩略图层级
        // 普通显示的时候隐藏
        // 立旗中淡入淡出
        // 标记的时候显示

        switch (state)
        {
            case MapView.MapShowState.Normal:
                Utils.SetActive(thumbnailPraent.gameObject,false);
                break;
            case MapView.MapShowState.Changing:
                Utils.SetActive(thumbnailPraent.gameObject,true);
                // While changing, thumbnails fade in as the inverse of progress; for example,
                // processRate 0.25 gives alpha 0.75.
                Utils.UpdateRendersAlpha(thumbnailRenders, 1 - processRate);
                break;
            case MapView.MapShowState.Mark:
                Utils.SetActive(thumbnailPraent.gameObject, true);
                Utils.UpdateRendersAlpha(thumbnailRenders, 1);
                break;
            default:
                break;
        }
    }


    public override void ShowBattlingEffect()
    {
        base.ShowBattlingEffect();
        // Both effects are hidden for the battle; RmBattlingEffect restores one of them.
        HideNormEffect();
        HideBuildEffect();
        isInBattle = true;
    }

    public override void RmBattlingEffect()
    {
        base.RmBattlingEffect();
        // Acts only when a battle was shown; another alliance's territory always returns to the
        // normal effect.
        if (terrData != null && isInBattle)
        {
            if (App.ProxyMgr.AllianceProxy.IsSameAlliance(terrData.aid))
            {
                if (isFinishConstruction)
                {
                    HideBuildEffect();
                    ShowNormalEffect();
                    return;
                }
                else
                {
                    // Without a status record both effects stay hidden, because
                    // CheckIsConstruction can only show the normal effect.
                    var battledData = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(terrData.id);
                    if (battledData == null)
                    {
                        return;
                    }
                    //战斗结束之后还未完成建造
                    isFinishConstruction = App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(battledData, buildingData);
                    if (isFinishConstruction)
                    {
                        HideBuildEffect();
                        ShowNormalEffect();
                    }
                    else
                    {
                        HideNormEffect();
                        ShowBuildEffect();
                    }
                }
            }
            else
            {
                ShowNormalEffect();
                HideBuildEffect();
            }
        }
        // Cleared on every path through this method that does not return early above.
        isInBattle = false;
    }


    /// <summary>
    /// Called every frame from Update and on heartbeats; it returns unless the territory is the
    /// player's own, unfinished, out of battle and has a status record.
    /// </summary>
    void CheckIsConstruction()
    {
        if (terrData == null)
        {
            return;
        }

        if (isFinishConstruction)
        {
            return;
        }

        if (!App.ProxyMgr.AllianceProxy.IsSameAlliance(terrData.aid))
        {
            return;
        }

        if (isInBattle)
        {
            return;
        }
        
        var data = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(terrData.id);
        if (data == null)
        {
            return;
        }

        //战斗结束之后还未完成建造,每隔一秒检查一次是否已经建造完成
        isFinishConstruction = App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(data, buildingData);
        
        if (isFinishConstruction)
        {
            HideBuildEffect();
            ShowNormalEffect();
        }
    }

    void HideNormEffect()
    {
        if (normalEffect != null)
        {
            Utils.SetActive(normalEffect, false);
        }
    }
    void ShowNormalEffect()
    {
        if (normalEffect != null)
        {
            Utils.SetActive(normalEffect, true);
        }
    }

    void HideBuildEffect()
    {
        if (buildingEffectObj != null)
        {
            Utils.SetActive(buildingEffectObj, false);
        }
    }

    void ShowBuildEffect()
    {
        // The build effect is spawned once and renamed to the prefab name for pooling; later calls
        // just reactivate it.
        if (buildingEffectObj == null)
        {
            buildingEffectObj = App.GameObjectPool.SpawnGo(buildingEffectPrefab, buildingEffectPrefab.name);
            buildingEffectObj.name = buildingEffectPrefab.name;
            Utils.AddChildAndReset(this.gameObject, buildingEffectObj, true, true);

            Utils.SetActive(buildingEffectObj,true);
        }
        else
        {
            Utils.SetActive(buildingEffectObj, true);
        }
    }

    /// <summary>
    /// Picks the first effect when data is bound; territories of other alliances keep whatever
    /// effect state the prefab has.
    /// </summary>
    void InitEffect()
    {
        if (terrData == null)
        {
            return;
        }

        if (!App.ProxyMgr.AllianceProxy.IsSameAlliance(terrData.aid))
        {
            return;
        }

        if (isInBattle)
        {
            return;
        }
        
        var data = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStausBuyId(terrData.id);
        if (data == null)
        {
            return;
        }

        isFinishConstruction = App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(data, buildingData);
        if (isFinishConstruction)
        {
            HideBuildEffect();
            ShowNormalEffect();
        }
        else
        {
            ShowBuildEffect();
            HideNormEffect();
        }
    }

}
