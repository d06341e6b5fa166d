/*
 * Builds and maintains the city's building and scaffold GameObjects under BuildingsRoot, and
 * routes clicks on them. There are two load paths. LoadAllBuildings groups slots by prefab name
 * into tobeLoadPrefabNameList, Update fills the object pool per prefab, and OnLoadBuildFinish
 * places pooled instances on their slots. LoadBuildingListCor instead compares fresh server data
 * with the held buildings, destroys stale ones through UnLoadUnuseBuilding and loads replacements
 * one at a time. Both paths record buildings by slot in BuildingGameObjectDict and attach a
 * per-type mediator through OnBuildingLoad, while scene clicks are routed to resource collection,
 * a fixed table of static slots, or the server-backed building data, guarded by
 * _clickAnimationing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingManager
{
    /// <summary>
    /// Parent transform that GetSlot searches for children named Slot_&lt;id&gt;;
    /// HasBuildingRemoved treats a null root as the city being gone.
    /// </summary>
    public Transform BuildingsRoot;
    /// <summary>
    /// Target of every PlayCollectAnimation overload that takes a resource type; it receives start
    /// positions in viewport coordinates.
    /// </summary>
    public ResourceCollectionGroup resColloctAnim;
    /// <summary>
    /// Used to convert slot positions to viewport space for the collect animation, and given as the
    /// facing camera to every Billboard in a loaded building.
    /// </summary>
    public Camera CityCamera;

    /// <summary>
    /// Returns the live value view of BuildingGameObjectDict rather than a copy, so it reflects
    /// later adds and removes and must not be enumerated while a load or unload is changing the
    /// dictionary.
    /// </summary>
    public Dictionary<uint, CityBuilding>.ValueCollection BuildingGameObjects
    {
        get { return BuildingGameObjectDict.Values; }
    }

    /// <summary>
    /// Creates every collection before any load method can run. It fills the core slot set from the
    /// city_block table and keeps the root, animation group and camera references for the life of
    /// the manager.
    /// </summary>
    public BuildingManager(Transform buildingroot, ResourceCollectionGroup rescolloctanim, Camera camera)
    {
        BuildingGameObjectDict = new Dictionary<UInt32, CityBuilding>();
        tobeLoadPrefabNameList = new List<LoadData>();
        ScaffoldDict = new Dictionary<UInt32, GameObject>();
        BuildingVODict = new Dictionary<UInt32, proto_structs.Building>();
        BuildingJobDict = new Dictionary<UInt32, JobVO>();
        
        mCoreBuildingNameSet = new HashSet<string>(){
            "fortress",
            "secondary_economycenter",
            "secondary_militarycenter",
        };
        // Load slot published by game
        mCoreBuildingSlot = new HashSet<UInt32>();
        _childrenMediators = new Dictionary<UInt32, CityBuildingMediator>();

        // The callback adds the block number of each block whose first listed building is a core
        // name and returns true in every case; it reads cb.building[0], so each block it sees
        // needs at least one building name.
        GDSKit.city_block.Find((cb) =>
        {
            if (mCoreBuildingNameSet.Contains(cb.building[0]))
            {
                mCoreBuildingSlot.Add((UInt32)cb.block);
            }
            return true;
        });

        this.BuildingsRoot = buildingroot;
        this.resColloctAnim = rescolloctanim;
        this.CityCamera = camera;

        LoadBuildingPretreater();
    }

    /// <summary>
    /// Groups slots by prefab name so each prefab is loaded once. A linear, case-sensitive search
    /// finds an entry with the same name and appends the slot; otherwise a new entry with empty
    /// lists is queued. For example, queuing building_fortress_1_1 for slots 12 and 13 gives one
    /// entry with nSlotIds [12, 13]. The same slot can be appended twice.
    /// </summary>
    private void AddTobeLoadData(string prefabName, UInt32 nSlotId)
    {
        bool bExist = false;
        int nCount = tobeLoadPrefabNameList.Count;
        LoadData loadDataItem = null;
        for (int i = 0; i < nCount; i++)
        {
            if (tobeLoadPrefabNameList[i].prefabName.Equals(prefabName))
            {
                loadDataItem = tobeLoadPrefabNameList[i];
                bExist = true;
                break;
            }
        }

        if (bExist)
        {
            loadDataItem.nSlotIds.Add(nSlotId);
        }
        else
        {
            var newItem = new LoadData();
            newItem.nSlotIds = new List<UInt32>();
            newItem.instances = new List<GameObject>();
            newItem.prefabName = prefabName;
            newItem.nSlotIds.Add(nSlotId);
            tobeLoadPrefabNameList.Add(newItem);
        }
    }

    /// <summary>
    /// wrapper GetSlot Using SlotID
    /// </summary>
    /// <param name="slotId"></param>
    /// <returns></returns>
    public CityBuildingSlot GetSlot(int slotId)
    {
        // Outer-city slot ids do not match child names directly; they are mapped to a build index
        // first, and that index forms the child name.
        if (OuterCityProxy.IsSlotInOuterCity((UInt32)slotId))
        {
            slotId = App.ProxyMgr.OuterCityProxy.SlotIDToBuildIndex((UInt32)slotId);
        }

        // For example, main-city slot 7 looks up a child named Slot_7; a missing child or a child
        // without CityBuildingSlot gives null.
        string slotName = SlotPrefix + slotId;
        Transform slotTransform = BuildingsRoot.Find(slotName);
        return slotTransform != null ? (CityBuildingSlot)slotTransform.GetComponent(typeof(CityBuildingSlot)) : null;
    }

    /// <summary>
    /// Runs LoadBuildingListCor through the task manager; init only decides whether loading a core
    /// building also posts SceneSwitchDone.
    /// </summary>
    public void LoadBuildingList(Dictionary<UInt32, proto_structs.Building> bdlist, Dictionary<UInt32, JobVO> jobList, bool init)
    {
        App.TaskMgr.Exec(LoadBuildingListCor(bdlist, jobList,init));
    }

    /// <summary>
    /// Runs every frame and walks tobeLoadPrefabNameList from nIssuedCount. Each entry tops the
    /// object pool up to one instance per queued slot, e.g. 3 slots with 1 pooled object loads the
    /// prefab once and instantiates 2. An entry counts as handled on success, on load error, or
    /// when the pool already holds enough.
    /// </summary>
    public void Update()
    {
        // nIssuedCount keeps its value between frames, so each queued entry is started exactly
        // once, and entries appended later by AddTobeLoadData are started on a following frame.
        while (tobeLoadPrefabNameList.Count > 0 && nIssuedCount < tobeLoadPrefabNameList.Count)
        {
            LoadData loadData = tobeLoadPrefabNameList[nIssuedCount++];
            // The pooled count picks the branch: none pooled, some pooled but fewer than the
            // queued slots, or already enough.
            int nCount = App.GameObjectPool.GetGoCount(loadData.prefabName);
            if (nCount == 0)  //一个都没有
            {
                // 加载prefab一个
                App.ResMgr.LoadAsync<GameObject>(this,
                    loadData.prefabName,
                    (GameObject obj) =>
                    {
                        // This branch instantiates one object per queued slot; for example, 3
                        // slots give 3 instances, all recycled into the pool for OnLoadBuildFinish
                        // to withdraw.
                        nHandledCount++;
                        int nCountNeedLoad = loadData.nSlotIds.Count;
                        for (int i = 0; i < nCountNeedLoad; i++)
                        {
                            GameObject go = GameObject.Instantiate(obj) as GameObject;
                            App.GameObjectPool.RecycleGo(loadData.prefabName, go);
                        }

                        // Completion is checked against the list length at callback time, so the
                        // finish step runs when the handled count reaches the number of queued
                        // entries, whichever callback or branch gets there last.
                        if (nHandledCount == tobeLoadPrefabNameList.Count)
                        {
                            OnLoadBuildFinish();
                        }
                    },
                    (string error) =>
                    {
                        // A failed load still counts as handled so one missing prefab cannot block
                        // OnLoadBuildFinish; that step then logs the shortage for this prefab and
                        // skips it.
                        DebugLogger.LogError(error, DebuggerType.Common);
                        nHandledCount++;
                        if (nHandledCount == tobeLoadPrefabNameList.Count)
                        {
                            OnLoadBuildFinish();
                        }
                    });
            }
            else
            {
                int nCountNeed = loadData.nSlotIds.Count;
                if (nCount < nCountNeed) //有几个，但不够
                {
                    // Only the shortfall is instantiated; for example, 5 slots with 2 pooled
                    // objects give 3 new instances.
                    var tobeInstanceCount = (nCountNeed - nCount);
                    App.ResMgr.LoadAsync<GameObject>(this,
                    loadData.prefabName,
                    (GameObject obj) =>
                    {
                        for (int i = 0; i < tobeInstanceCount; i++)
                        {
                            GameObject go = GameObject.Instantiate(obj) as GameObject;
                            App.GameObjectPool.RecycleGo(loadData.prefabName, go);
                        }
                        nHandledCount++;
                        if (nHandledCount == tobeLoadPrefabNameList.Count)
                        {
                            OnLoadBuildFinish();
                        }
                    },
                    (string error) =>
                    {
                        DebugLogger.LogError(error, DebuggerType.Common);
                        nHandledCount++;
                        if (nHandledCount == tobeLoadPrefabNameList.Count)
                        {
                            OnLoadBuildFinish();
                        }
                    });
                }
                else
                {
                    // Enough instances are already pooled, so the entry counts as handled without
                    // any load.
                    nHandledCount++;
                    if (nHandledCount == tobeLoadPrefabNameList.Count)
                    {
                        OnLoadBuildFinish();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only queues work. It replaces BuildingVODict with bdlist and, for each slot, queues the
    /// building prefab and, for slots with any job, the scaffold prefab, each only when ResMgr
    /// reports that the asset exists. Update then loads them and OnLoadBuildFinish places them, and
    /// mLoadingBuilding stays true until that finish step.
    /// </summary>
    public void LoadAllBuildings(Dictionary<UInt32, proto_structs.Building> bdlist, Dictionary<UInt32, JobVO> jobList)
    {
        mLoadingBuilding = true;
        BuildingVODict = bdlist;

        foreach (KeyValuePair<UInt32, proto_structs.Building> kv in BuildingVODict)
        {
            UInt32 key = kv.Key;
            proto_structs.Building building = kv.Value;
            // The lock status feeds the level-0 prefab choice; for example, a level-0 farm waiting
            // to unlock gets building_lv0_ziyuan_waitunlock.
            CityBuildingSlot slot = GetSlot((int)key);
            string buildinggoname = GetBuildingPrefabName(building.name, building.level, slot.buildingIndex,
                App.ProxyMgr.CityProxy.GetBuildingStatus(key));
            if (App.ResMgr.Contains(typeof(GameObject), buildinggoname))
            {
                AddTobeLoadData(buildinggoname, key);
            }

            // Here a scaffold is queued for a job of any id, while LoadBuildingListCor adds
            // scaffolds only for job id 1.
            if (jobList.ContainsKey(key))
            {
                string scaffoldgoname = GetScaffoldPrefabName(building.name, slot.buildingIndex);
                if (App.ResMgr.Contains(typeof(GameObject), scaffoldgoname))
                {
                    AddTobeLoadData(scaffoldgoname, key);
                }
            }
        }
    }

    /// <summary>
    /// Places pooled instances. For each entry it withdraws one object per queued slot and pairs
    /// the i-th object with nSlotIds[i]; names containing building_ become CityBuilding components
    /// on the slot and in BuildingGameObjectDict, and names containing scaffold_ are attached as
    /// scaffolds. An entry whose pool holds fewer objects than slots is logged and skipped whole.
    /// Afterwards it applies battle and wall state, posts the load and scene events, clears
    /// mLoadingBuilding and refreshes the upgrade flags.
    /// </summary>
    private void OnLoadBuildFinish()
    {
        //按加载存储表中数据,Build Go数量应够
        foreach (var loadData in tobeLoadPrefabNameList)
        {
            var nCount = loadData.nSlotIds.Count;
            if (App.GameObjectPool.GetGoCount(loadData.prefabName) < nCount)
            {
                DebugLogger.LogError("build go pool not have enough gameobject : " + loadData.prefabName.ToString(), DebuggerType.Common);
                continue;
            }

            // instances keeps only the objects withdrawn in this pass.
            loadData.instances.Clear();

            for (int i = 0; i < nCount; i++)
            {
                var newgo = App.GameObjectPool.WithdrawGo(loadData.prefabName);
                if (newgo != null)
                {
                    loadData.instances.Add(newgo);

                    UInt32 key = loadData.nSlotIds[i];
                    CityBuildingSlot cbs = GetSlot((int)key);
                    // The prefab kind comes from the name prefixes produced by
                    // GetBuildingPrefabName and GetScaffoldPrefabName; a withdrawn object whose
                    // name has neither substring is attached to nothing.
                    if (loadData.prefabName.Contains("building_"))
                    {
                        // 建筑物
                        CityBuilding cb = newgo.GetOrAddComponent<CityBuilding>();
                        cb.status = App.ProxyMgr.CityProxy.GetBuildingStatus(key);
                        cbs.AddBuilding(cb);
                        cb.HideAllEffect();
                        // Post-processing points billboards at the city camera and, for the wall,
                        // stores BuildingWall, which SetWallCollapsed below depends on.
                        BuildingPostProc(newgo, BuildingVODict[key]);
                        // Keeps one CityBuilding per slot, replacing any earlier entry.
                        if (BuildingGameObjectDict.ContainsKey(key))
                        {
                            BuildingGameObjectDict[key] = cb;
                        }
                        else
                        {
                            BuildingGameObjectDict.Add(key, cb);
                        }
                        cb.SetData( BuildingVODict[key]);

                        // The mediator is attached after the data is set, with its type chosen by
                        // GetMediatorType from the building data.
                        OnBuildingLoad(cb, key);
                    }
                    else if (loadData.prefabName.Contains("scaffold_"))
                    {
                        cbs.AddScaffold(newgo);
                        // Dictionary.Add throws when the slot already has a scaffold entry, so a
                        // slot may be queued for a scaffold only once per load.
                        ScaffoldDict.Add(key, newgo);
                    }
                }
            }
        }

        // Slot 5 is the wall slot (CITY_WALL_SLOT_ID); while the city is in battle, its scaffold
        // is removed.
        if (CityView.Current && CityView.Current.IsBattling())
            UnloadScaffold(5);

        // Runs after BuildingPostProc has stored the wall component, so the collapsed state can
        // reach it.
        if (CityView.Current.IsCityWallCollapsed())
            SetWallCollapsed(true, false);

        // The events go out only after every entry has been placed, so listeners see the full set
        // of buildings.
        App.EventMgr.Post(EventId.CityViewUncoverCloud, null);
        App.EventMgr.Post(EventId.SceneSwitchDone, SceneSwitcher.SceneSwitcherType.GameLoading);
        App.EventMgr.Post(EventId.SceneLoaded, App.SceneMgr.CurrentSceneId);
        App.EventMgr.Post(EventId.CityBuildingLoaded, null);
        mLoadingBuilding = false;
        // Runs last so the flags cover the buildings placed above.
        UpdateUpgradableFlag();
    }

    public void OnDestroy()
    {
        
    }
    

    /// <summary>
    /// Maps a building name to a scaffold prefab. Five small types share scaffold_xiao with
    /// case-insensitive matching, eight named types get their own prefab with case-sensitive
    /// matching, and anything else falls back to scaffold_da. For example, Farm gives
    /// scaffold_xiao, wall gives scaffold_wall_1, and Wall gives scaffold_da.
    /// </summary>
    private string GetScaffoldPrefabName(string buildingName, int viewIndex)
    {
        string goname;
        if (string.Equals(buildingName, "farm", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(buildingName, "home", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(buildingName, "loggingcamp", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(buildingName, "troopflag", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(buildingName, "mass_center", StringComparison.OrdinalIgnoreCase))
        {
            goname = "scaffold_xiao";
        }
        else if (buildingName.Equals("researchcenter"))
        {
            goname = "scaffold_researchcenter_0";
        }
        else if (buildingName.Equals("sentry"))
        {
            goname = "scaffold_sentry_0";
        }
        else if (buildingName.Equals("hallofwar"))
        {
            goname = "scaffold_hallofwar_0";
        }
        else if (buildingName.Equals("officerquarter"))
        {
            goname = "scaffold_officerquarter_0";
        }
        else if (buildingName.Equals("fortress"))
        {
            goname = "scaffold_fortress_0";
        }
        else if (buildingName.Equals("secondary_economycenter"))
        {
            goname = "scaffold_secondary_economycenter_0";
        }
        else if (buildingName.Equals("secondary_militarycenter"))
        {
            goname = "scaffold_secondary_militarycenter_0";
        }
        else if (buildingName.Equals("wall"))
        {
            goname = "scaffold_wall_1";
        }
        else
        {
            goname = "scaffold_da";
        }
        return goname;
    }

    /// <summary>
    /// viewIndex is overwritten with 1 on entry, so every upgraded-building name ends in _1
    /// whatever index the slot passes. At level 0 a placeholder is chosen: farm, home and
    /// loggingcamp use building_lv0_ziyuan (or its _waitunlock form when lockstatus is WAITUNLOCK),
    /// sentry uses building_sentry_0_1, and everything else uses building_lv0. Higher levels try
    /// the display-level name first and then fall back to level 1.
    /// </summary>
    private string GetBuildingPrefabName(string buildingName, uint buildingLevel, int viewIndex,
        CityProxy.BuildingLockStatus lockstatus = CityProxy.BuildingLockStatus.UNLOCKED)
    {
        viewIndex = 1;
        string goname = String.Empty;
        if (buildingLevel.Equals(0))
        {
            if (buildingName.Equals("farm") || buildingName.Equals("home") || buildingName.Equals("loggingcamp"))
            {
                if(lockstatus == CityProxy.BuildingLockStatus.WAITUNLOCK)
                    goname = "building_lv0_ziyuan_waitunlock";
                else
                    goname = "building_lv0_ziyuan";
            }
            else if (buildingName.Equals("sentry"))
            {
                goname = "building_sentry_0_1";
            }
            else goname = "building_lv0";
        }
        else
        {
            // For example, a fortress whose display level from BuildingUtils is 3 first tries
            // building_fortress_3_1; if ResMgr lacks it, the next check tries
            // building_fortress_1_1.
            goname = "building_" + buildingName.ToLower() +
                     "_" + BuildingUtils.CityBuildingLevel2DispLevel(buildingName, buildingLevel) +
                     "_" + viewIndex;
            if (!App.ResMgr.Contains(typeof(GameObject), goname))
            {
                goname = "building_" + buildingName.ToLower() + "_1_" + viewIndex;
            }
            // The returned name is not guaranteed to exist, so callers check ResMgr.Contains again
            // before loading it.
            if (!App.ResMgr.Contains(typeof(GameObject), goname))
            {
                goname = "building_" + buildingName.ToLower() + "_1_" + 1;
            }
        }
        return goname;
    }

    /// <summary>
    /// Chooses a completion effect prefab by size class using exact, case-sensitive matches.
    /// Fortress and wall each have their own effect, the six resource names including their
    /// secondary_ forms use cpef_Small, and every other name uses cpef_Middle.
    /// </summary>
    private string GetBuildingCompletedPrefabName(string buildingName, int viewIndex)
    {
        if (buildingName == "fortress")
        {
            return "cpef_Big";
        }
        else if (buildingName == "wall")
        {
            return "cpef_Wall";
        }
        else if (buildingName == "home" || buildingName == "loggingcamp" ||
                    buildingName == "farm" || buildingName == "secondary_home" ||
                    buildingName == "secondary_loggingcamp" || buildingName == "secondary_farm")
        {
            return "cpef_Small";
        }
        else
        {
            return "cpef_Middle";
        }

    }
    

    /// <summary>
    /// Prepares a freshly instantiated building: every Billboard in it, including those on inactive
    /// children, faces CityCamera; a wall is stored as BuildingWall and moved to the Wall layer;
    /// finally the pretreater processes the object when one is set.
    /// </summary>
    void BuildingPostProc(GameObject buildingGo, proto_structs.Building buildingVO)
    {
        Billboard[] componentList = buildingGo.GetComponentsInChildren<Billboard>(true);
        if (componentList != null)
        {
            foreach (Billboard bb in componentList)
            {
                bb.FacingCamera = this.CityCamera;
            }
        }

        // The wall is recognised by comparing the server name with the lowercased enum name. A
        // missing component is logged but still stored as null, in which case SetWallCollapsed
        // does nothing.
        if (buildingVO.name == BuildingType.Wall.ToString().ToLower())
        {
            var w = buildingGo.GetComponent<CityBuildingWall>();
            if (w == null)
            {
                Debug.LogError(buildingGo.name + " Must Has Component CityBuildingWall");
            }

            this.BuildingWall = w;

            buildingGo.SetLayerRec(LayerMask.NameToLayer("Wall"));
        }

        if (buildingPretreater != null)
        {
            buildingPretreater.Pretreat(buildingGo);
        }
    }

    //counting handled
    private int nHandledCount = 0;
    //counting entries whose handling has started
    private int nIssuedCount = 0;
    /// <summary>
    /// True from LoadAllBuildings until OnLoadBuildFinish completes; LoadBuildingListCor does not
    /// touch it.
    /// </summary>
    bool mLoadingBuilding = false;

    private bool HasBuildingRemoved
    {
        // Unity's overloaded null check also reports a destroyed root as null, so this turns true
        // once the hierarchy has been destroyed.
        get { return this.BuildingsRoot == null; }
    }

    public bool LoadingBuilding
    {
        get { return this.mLoadingBuilding; }
    }

    /// <summary>
    /// One queued prefab, holding the slots that need it in queue order and the objects the last
    /// OnLoadBuildFinish withdrew for them.
    /// </summary>
    class LoadData
    {
        public string prefabName;
        public List<UInt32> nSlotIds;
        public List<GameObject> instances;
    }

    /// <summary>
    /// Rebuilds the city from fresh server data. It first hides upgrade markers on slots with a
    /// job. It then destroys outdated buildings and records the slots that changed level or status.
    /// Finally it loads the buildings the slots no longer hold in BuildingLoadSort order and adds
    /// scaffolds for construction jobs.
    /// </summary>
    IEnumerator LoadBuildingListCor(Dictionary<uint, proto_structs.Building> bdlist,
        Dictionary<uint, JobVO> jobList, bool init)
    {
        // Upgrade markers are hidden on every slot that has a job before anything else runs; this
        // path never calls UpdateUpgradableFlag, so those markers stay hidden until something else
        // does.
        foreach (var jobkv in jobList)
        {
            CityBuilding building = null;
            if (BuildingGameObjectDict.TryGetValue(jobkv.Key, out building) && building != null)
            {
                building.levelUpFlag.SetActive(false);
                building.icon_upgrade.gameObject.SetActive(false);
            }
        }

        //clear old go
        List<UInt32> levelUpSlot = new List<UInt32>();
        // Must run before the load loop: slots it clears are loaded again below, and levelUpSlot
        // tells the loader which of them play the completion animation. It compares the buildings
        // held against the bdlist passed in here.
        BuildingVODict = bdlist;
        UnLoadUnuseBuilding(levelUpSlot);

        //load building gameobject
        var sortedDic = new SortedDictionary<UInt32, proto_structs.Building>(
            bdlist, new BuildingLoadSort(mCoreBuildingSlot)
        );

        // BuildingLoadSort puts slot 1 first and the rest in ascending order, so slot 1's load is
        // issued before the others; completion order is up to ResMgr.
        foreach (var kv in sortedDic)
        {
            UInt32 key = kv.Key;
            proto_structs.Building building = kv.Value;

            CityBuildingSlot slot = GetSlot((int)key);
            // Slots without a matching child are skipped entirely, including their job handling.
            if(slot==null)
                continue;
            string goname = GetBuildingPrefabName(building.name, building.level, slot.buildingIndex,
                App.ProxyMgr.CityProxy.GetBuildingStatus(key));
            // A slot whose building is still held keeps it; only the slots cleared above load again.
            CityBuilding cb = null;
            BuildingGameObjectDict.TryGetValue(key, out cb);
            // Loads only when the slot lost its building in UnLoadUnuseBuilding or never had one,
            // and only when the prefab exists; the empty error handler ignores a failed load.
            if (cb == null && App.ResMgr.Contains(typeof(GameObject), goname))
            {
                App.ResMgr.LoadAsync<GameObject>(this,
                    goname,
                    (obj) =>
                    {
                        // A core building finishing its load uncovers the city view and, with init
                        // set, ends the loading scene switch; each core building that loads posts
                        // these again.
                        if (mCoreBuildingNameSet.Contains(building.name))
                        {
                            App.EventMgr.Post(EventId.CityViewUncoverCloud, null);
                            if (init)
                                App.EventMgr.Post(EventId.SceneSwitchDone, SceneSwitcher.SceneSwitcherType.GameLoading);
                        }

                        GameObject go = GameObject.Instantiate(obj) as GameObject;

                        // This assigns the cb variable declared in this loop iteration, which C#
                        // creates afresh per iteration, so callbacks from different slots do not
                        // overwrite each other.
                        cb = go.GetOrAddComponent<CityBuilding>();
                        cb.status = App.ProxyMgr.CityProxy.GetBuildingStatus(key);

                        slot.AddBuilding(cb);

                        cb.HideAllEffect();
                        BuildingPostProc(go, building);
                        if (BuildingGameObjectDict.ContainsKey(key))
                        {
                            BuildingGameObjectDict[key] = cb;
                        }
                        else
                        {
                            BuildingGameObjectDict.Add(key, cb);
                        }

                        // Slots recorded by UnLoadUnuseBuilding play the completion animation,
                        // whether their level rose, fell, or only their lock status changed.
                        if (levelUpSlot.Contains(key))
                        {
                            cb.PlayCompleteAnim();
                        }
                        cb.SetData(building);
                        OnBuildingLoad(cb, key);
                        // The upgrade icon is set here as well because, when the load completes
                        // after the loop has moved on, the id 2 branch below saw cb as null.
                        JobVO upgradeJob;
                        if (jobList.TryGetValue(key, out upgradeJob) && upgradeJob.id == 2)
                            cb.icon_upgrade.gameObject.SetActive(true);
                    },
                    error =>
                    {
                    }
                );
            }

            if (jobList.ContainsKey(key))
            {
                JobVO jobVO = jobList[key];
                // Job entries are only added or overwritten here; UnLoadUnsedScaffold reads this
                // dictionary to decide which scaffolds stay.
                BuildingJobDict[key] = jobVO;
                if (jobVO.id == 1)
                {
                    // 建造
                    if (!ScaffoldDict.ContainsKey(key))
                    {
                        // The ContainsKey check above keeps repeated calls from asking for a
                        // second scaffold, since ScaffoldDict.Add in the callback throws on a
                        // duplicate key.
                        string scaffoldgoname = GetScaffoldPrefabName(building.name, slot.buildingIndex);
                        if (App.ResMgr.Contains(typeof(GameObject), scaffoldgoname))
                        {
                            App.ResMgr.LoadAsync<GameObject>(this,
                                scaffoldgoname,
                                (obj) =>
                                {
                                    GameObject scaffoldGo = GameObject.Instantiate(obj) as GameObject;
                                    slot.AddScaffold(scaffoldGo);
                                    ScaffoldDict.Add(key, scaffoldGo);
                                },
                                (error) =>
                                {
                                });
                        }
                    }
                }
                else if (jobVO.id == 2)
                {
                    // 升级
                    if (cb != null)
                        cb.icon_upgrade.gameObject.SetActive(true);
                }
            }
        }

        // Waits one frame before restoring a paused timeScale to 1; the async loads above may
        // still be pending at that point.
        yield return 0;

        if (Time.timeScale == 0f) Time.timeScale = 1f;
    }

    /// <summary>
    /// Destroys and forgets the scaffold on one slot; a slot without a scaffold is left alone.
    /// </summary>
    public void UnloadScaffold(UInt32 slotId)
    {
        if (ScaffoldDict.ContainsKey(slotId))
        {
            NGUITools.Destroy(ScaffoldDict[slotId]);
            ScaffoldDict.Remove(slotId);
        }
    }

    /// <summary>
    /// Destroys scaffolds on slots that have no entry in BuildingJobDict. Keys are collected first
    /// and removed after the loop, because changing a Dictionary while enumerating it throws.
    /// Entries whose object is already null are kept.
    /// </summary>
    public void UnLoadUnsedScaffold()
    {
        List<uint> removeKey = new List<uint>();
        foreach (var kv in ScaffoldDict)
        {
            var go = kv.Value;
            uint key = kv.Key;
            if (go != null && !BuildingJobDict.ContainsKey(key))
            {
                removeKey.Add(key);
                NGUITools.Destroy(go);
            }
        }
        foreach (var key in removeKey)
        {
            ScaffoldDict.Remove(key);
        }
    }

    /// <summary>
    /// Unloads the unuse building.
    /// </summary>
    public void UnLoadUnuseBuilding(List<UInt32> levelUpSlot)
    {
        // Each held building is compared with BuildingVODict, so callers must store the new data
        // there first. Keys are removed after the loop because the dictionary cannot change during
        // enumeration.
        List<UInt32> removeKey = new List<UInt32>();
        foreach (var kv in BuildingGameObjectDict)
        {
            var go = kv.Value;
            var key = kv.Key;

            // Unity reports destroyed objects as null, so entries whose building was destroyed
            // elsewhere are simply dropped.
            if (go == null)
            {
                removeKey.Add(key);
            }
            else if (!BuildingVODict.ContainsKey(key))
            {
                removeKey.Add(key);
                OnBuildingUnload(go, key);
                NGUITools.Destroy(go.gameObject);
            }
            else if (go.building.level != BuildingVODict[key].level || go.status != App.ProxyMgr.CityProxy.GetBuildingStatus(key))
            { //升级,降级
                // Any difference counts, for example level 4 held against level 5 in the new data,
                // or LOCKED against UNLOCKED. The slot's reference is cleared so the reload can
                // attach a new building.
                levelUpSlot.Add(key);
                removeKey.Add(key);
                if (go.slot != null)
                {
                    go.slot.building = null;
                }
                OnBuildingUnload(go, key);
                NGUITools.Destroy(go.gameObject);
            }
            else if (go.building.name.Contains("secondarycity_lock"))
            {
                // The outer-city index is the text after the last underscore, so
                // secondarycity_lock_3 gives 3. The lock placeholder is removed once that city is
                // unlocked but not yet created, so the next load can place the building under its
                // current name.
                int outerCityIndex = int.Parse(go.building.name.Substring(go.building.name.LastIndexOf("_") + 1));
                OuterCityProxy.OuterCityState outerCityState = App.ProxyMgr.OuterCityProxy.GetOuterCityState(outerCityIndex);
                if (outerCityState == OuterCityProxy.OuterCityState.UnlockUnCreated)
                {
                    removeKey.Add(key);
                    OnBuildingUnload(go, key);
                    NGUITools.Destroy(go.gameObject);
                }
            }
        }

	    foreach (var key in removeKey)
	    {
	        BuildingGameObjectDict.Remove(key);
	    }
    }

    #region config
    /// <summary>
    /// GetSlot appends the slot id to this prefix to find the slot child.
    /// </summary>
    private const string SlotPrefix = "Slot_";
    /// <summary>
    /// The wall slot. OnSceneClick blocks clicks on it during a battle, and OnLoadBuildFinish and
    /// HandleBuildingClicked use the same value as a literal 5.
    /// </summary>
    public const int CITY_WALL_SLOT_ID = 5;



    //config
    Dictionary<UInt32, CityBuilding> BuildingGameObjectDict;
    //cache
    List<LoadData> tobeLoadPrefabNameList;
    /// <summary>
    /// Scaffold objects by slot id; there is at most one per slot because entries are added with
    /// Add.
    /// </summary>
    Dictionary<UInt32, GameObject> ScaffoldDict;
    /// <summary>
    /// Server building data by slot id. LoadAllBuildings and LoadBuildingListCor replace it
    /// wholesale, and UnLoadUnuseBuilding and OnLoadBuildFinish read it.
    /// </summary>
    Dictionary<UInt32, proto_structs.Building> BuildingVODict;
    /// <summary>
    /// The last job LoadBuildingListCor saw for each slot.
    /// </summary>
    Dictionary<UInt32, JobVO> BuildingJobDict;
    #endregion

    #region ClickResCallback

    /// <summary>
    /// Collects one resource building's output. Nothing happens when nothing is collectable, a full
    /// store opens a popup instead, and otherwise CollectRes runs and the animations play only if
    /// the stored amount rose. For example, with 900 stored and capacity 1000 the request is sent;
    /// with 1000 stored the full-capacity popup opens.
    /// </summary>
    public void OnResourceCollectClicked(UInt32 slot)
    {
        CityProxy cp = App.ProxyMgr.CityProxy;
        proto_structs.Building b = cp.GetBuilding(slot);
        var resType = CityProxy.GetResType(b);
        ulong pre = cp.GetResource(resType);
        int colectCount = cp.GetResCollectableOfType(resType);
        ulong capacity = cp.GetResourceCapacity(resType);

        if (colectCount > 0)
        {
            if (pre >= capacity)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("resourceType", DI18n.T("common." + resType));
                App.GUIMgr.OpenConfirmation(DI18n.T("popup.resource-at-full-capacity", parameters));
            }
            else
            {
                cp.CollectRes(slot, () =>
                {
                    ulong post = cp.GetResource(resType);
                    // pre was captured before the request, so this comparison shows whether the
                    // collection actually added anything.
                    if (post > pre)
                    {
                        App.EventMgr.Post(EventId.CollectResources, resType);

                        PlayCollectAnimation(resType, slot);
                        PlayCollectAnimation(slot);
                    }
                }
                );
            }
        }
    }

    /// <summary>
    /// Plays the collect animation.
    /// </summary>
    /// <param name="res">Res.</param>
    public void PlayCollectAnimation(CityProxy.ResType res)
    {
        // Starts the animation at the bottom centre of the viewport, whose coordinates run from 0
        // to 1.
        resColloctAnim.Play(res, new Vector2(0.5f, 0));
    }

    /// <summary>
    /// Plays the collect animation.
    /// </summary>
    /// <param name="res">Res.</param>
    /// <param name="slot">Slot.</param>
    public void PlayCollectAnimation(CityProxy.ResType res, UInt32 slot)
    {
        var ins = GetSlot((int)slot);

        // Converts the slot's world position to viewport space so it matches the other overload's
        // coordinates; xy drops the depth.
        Vector3 pos = CityCamera.WorldToViewportPoint(ins.GetCollectAnimationPos());

        resColloctAnim.Play(res, pos.xy());
    }

    /// <summary>
    /// Plays the collect animation.
    /// </summary>
    /// <param name="slotId">Slot identifier.</param>
    public void PlayCollectAnimation(UInt32 slotId)
    {
        // Slots without a loaded building are ignored.
        CityBuilding cbs = null;
        BuildingGameObjectDict.TryGetValue(slotId, out cbs);
        if (cbs != null)
        {
            cbs.PlayResCollectAnim();
        }
    }

    /// <summary>
    /// Sync the collect animation position with the building resource.
    /// </summary>
    public void SyncCollectAnimationPos()
    {
        Vector2 pos, leftTop, rightBtm;
        // Reads where the resource display sits on screen so the collect animation can fly to it.
        App.GUIMgr.MainChrome.GetResScreenPosition(out pos, out leftTop, out rightBtm);
        resColloctAnim.SetTargetScreenPos(pos, leftTop, rightBtm);
    }
    #endregion

    #region upgradable

    /// <summary>
    /// Loaded on first need and shared by every level-up flag Animator.
    /// </summary>
    RuntimeAnimatorController aniCtrl;

    /// <summary>
    /// update upgradable flags on building
    /// </summary>
    public void UpdateUpgradableFlag()
    {
        // For each building that has a levelUpFlag object, shows the flag only when the proxy
        // reports the slot as upgradable, and gives it an Animator driven by the shared
        // controller. Unity's bool conversion skips flags that are missing or destroyed.
        var bIt = BuildingGameObjectDict.GetEnumerator();
        while (bIt.MoveNext())
        {
            if (bIt.Current.Value.levelUpFlag)
            {
                bool upgradable = App.ProxyMgr.CityProxy.IsBuildingUpgradable(bIt.Current.Key);
                bIt.Current.Value.levelUpFlag.SetActive(upgradable);

                if (upgradable)
                {
                    if (!aniCtrl)
                    {
                        aniCtrl = App.ResMgr.LoadSync<RuntimeAnimatorController>("levelUpFlag");
                    }
                    Animator animator = bIt.Current.Value.levelUpFlag.GetComponent<Animator>();
                    if (!animator)
                    {
                        animator = bIt.Current.Value.levelUpFlag.AddComponent<Animator>();
                    }
                    animator.runtimeAnimatorController = aniCtrl;
                }
            }
        }
    }

    #endregion

    #region BuildingClick
    // 静态建筑
    public delegate void EvtBuildingClicked(uint slot);
    public EvtBuildingClicked hdlBuildingClicked;
    public EvtBuildingClicked hdlResourceCollectClicked;

    /// <summary>
    /// Static, so it is built once on first use and shared by every instance.
    /// </summary>
    private static List<StaticBuildingConfigItem> mStaticBuildingConfigs = null;
    /// <summary>
    /// One fixed slot: its id, its base name, and the action run when it is clicked.
    /// </summary>
    public class StaticBuildingConfigItem
    {
        public uint slotId;
        public string _buildingName;
        public Action clickCallback;
        public StaticBuildingConfigItem(uint aSlotId, string aBuildingName, Action aClickCallback)
        {
            slotId = aSlotId;
            _buildingName = aBuildingName;
            clickCallback = aClickCallback;
        }
        public string buildingName
        {
            get
            {
                // Names containing secondarycity_ are resolved from outer-city state on every
                // read. For example, secondarycity_2 becomes economy_secondarycity_2 or
                // military_secondarycity_2 by city type, becomes secondarycity_lock_2 while
                // untyped and locked, and otherwise stays secondarycity_2.
                if (_buildingName.Contains("secondarycity_"))
                {
                    int outerCityIndex = int.Parse(_buildingName.Substring(_buildingName.LastIndexOf("_") + 1));
                    var type = App.ProxyMgr.OuterCityProxy.GetCityType(outerCityIndex);
                    if (type == proto_structs.SatelliteCityType.CITY_TYPE_NONE)
                    {
                        OuterCityProxy.OuterCityState state = App.ProxyMgr.OuterCityProxy.GetOuterCityState(outerCityIndex);
                        if (state == OuterCityProxy.OuterCityState.Locked)
                        {
                            return "secondarycity_lock_" + outerCityIndex;
                        }
                        else if (state == OuterCityProxy.OuterCityState.UnlockUnCreated)
                        {
                            return _buildingName;
                        }
                    }
                    else
                    {
                        if(type == proto_structs.SatelliteCityType.CITY_TYPE_ECONOMY)
                        {
                            return "economy_secondarycity_" + outerCityIndex;
                        }
                        else if(type == proto_structs.SatelliteCityType.CITY_TYPE_MILITARY)
                        {
                            return "military_secondarycity_" + outerCityIndex;
                        }
                    }

                    return _buildingName;
                }
                else
                    return _buildingName;
            }
        }
    }

    /// <summary>
    /// Linear search of the static table; true for slots 100 to 113.
    /// </summary>
    private bool IsStaticBuilding(uint slotId)
    {
        var isStaticBuilding = false;
        var buildings = GetStaticBuildingConfigs();
        foreach (var buildingItem in buildings)
        {
            if (buildingItem.slotId == slotId)
            {
                isStaticBuilding = true;
                break;
            }
        }
        return isStaticBuilding;
    }

    /// <summary>
    /// Plays the sound for the resolved name, so an outer city may play a different sound depending
    /// on its state, then runs the first matching callback.
    /// </summary>
    private void OnStaticBuildingClicked(uint slotId)
    {
        var buildings = GetStaticBuildingConfigs();
        foreach (var building in buildings)
        {
            if (building.slotId == slotId && building.clickCallback != null)
            {
                App.SoundMgr.Play("se_city_" + building.buildingName);

                building.clickCallback();
                break;
            }
        }
    }

    private static Dictionary<uint, proto_structs.Building> mStaticBuildingVOs = null;

    /// <summary>
    /// Refills the same static dictionary on every call, so a result held from an earlier call is
    /// overwritten. Each entry is a level 1 building whose name is resolved at call time.
    /// </summary>
    public static Dictionary<uint, proto_structs.Building> GetStaticBuildings()
    {
        if (mStaticBuildingVOs == null)
        {
            mStaticBuildingVOs = new Dictionary<uint, proto_structs.Building>();
        }
        mStaticBuildingVOs.Clear();
        var buildings = GetStaticBuildingConfigs();
        foreach (var building in buildings)
        {
            var slotId = building.slotId;
            var buildingVO = new proto_structs.Building();
            buildingVO.slot = slotId;
            buildingVO.level = 1u;
            buildingVO.name = building.buildingName;
            mStaticBuildingVOs.Add(slotId, buildingVO);
        }
        return mStaticBuildingVOs;
    }

    // 抽卡
    private static void OnBuildingGachaClicked()
    {
        // Publication builds ignore this click entirely.
        if ( AppEnv.IsPublication )
		{
			return;
		}

        App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuildingDonotPopupCityInfo);

        if (GameUtils.CheckLuckyDrawUnlockWithToaster())
        {
            GameUtils.ShowLuckDraw(true);
        }
    }

    private static void OnBuildingReinforceClicked()
    {
        App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuildingDonotPopupCityInfo);

        App.GUIMgr.OpenDialog(GUIDialogId.AllianceReinforce, null, afterClosing: null, beforeOpening: null,
            waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
    }

    // 行军队列
    private static void OnBuildingTroopFlagClicked()
    {
        App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuildingDonotPopupCityInfo);
        BuildingInfoDisplayVO buildingInfo = new BuildingInfoDisplayVO();
        // The troop flag opens the training view as if the infantry camp had been clicked.
        buildingInfo.name = BuildingType.InfantryCamp.ToString().ToLower();
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.TroopTrainingView, buildingInfo, false, "stats" });
    }

    // 事件中心
    private static void OnBuildingEventCenterClicked()
    {
        App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuildingDonotPopupCityInfo);
        App.EventMgr.PostLuaEvent("eventcenter", null);
    }

    private static void OnBuildingMysteryshopClicked()
    { 
        App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuildingDonotPopupCityInfo);
        // Compares the player level with the mystery_shop unlock level from game data.
        var mysteryShopLevel = App.GDSMgr.Getfunction_unlock("mystery_shop").player_level;
        var currentPlayerLevel = (int)App.ProxyMgr.PlayerProxy.player.level;
        if (currentPlayerLevel >= mysteryShopLevel)
        {
            App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ItemShopView, ItemFilterType.MysteryShop });
        }
        else
        {
            var para = new Dictionary<string, object>();
            para.Add("player_level", mysteryShopLevel);
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.blackmarket.need_level", para));
        }
    }

    /// <summary>
    /// A locked city shows its unlock level, an unlocked but uncreated one opens the create dialog,
    /// and any other state switches to that city.
    /// </summary>
    static void OnClickOuterCity(int index)
    {
        OuterCityProxy.OuterCityState state = App.ProxyMgr.OuterCityProxy.GetOuterCityState(index);
        if (state == OuterCityProxy.OuterCityState.Locked)
        {
            Dictionary<string, object> para = new Dictionary<string, object>();
            para.Add("player_level", GDSKit.function_unlock.GetInstance("secondary_city"+ index).player_level);
            var str = DI18n.T("popup.secondary_city.unlock", para);
            App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, str, afterClosing: null, beforeOpening: null,
                waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else if (state == OuterCityProxy.OuterCityState.UnlockUnCreated)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.OuterCityCreate, index, afterClosing: null, beforeOpening: null,
                waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else
        {
            GameUtils.SwitchToOuterCity(index);
        }
    }

    private static void OnBuildingUnlockClicked()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.UnlockDialog, null, afterClosing: null, beforeOpening: null,
            waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
    }

    private static void OnBuildingTradeStationClicked()
    {
        // Without a tap_resource unlock entry, the click does nothing.
        if (GDSKit.function_unlock.HasInstance("tap_resource"))
        {
            var requireLv = GDSKit.function_unlock.GetInstance("tap_resource").player_level;
            var currentPlayerLv = (int)App.ProxyMgr.PlayerProxy.player.level;
            if (currentPlayerLv >= requireLv)
            {
                App.EventMgr.PostLuaEvent("tradePort", null);
            }
            else
            {
                var para = new Dictionary<string, object>();
                para.Add("player_level", requireLv);
                App.GUIMgr.ShowTextToaster(DI18n.T("popup.tap_resource_locked", para), -1f, false);
            }
        }
    }

    private static void OnBuildingArenaClicked()
    {
        if(App.ProxyMgr.ArenaProxy.HasUnLock())
        {
            App.GUIMgr.OpenDialog(GUIDialogId.Arena, null, afterClosing: null, beforeOpening: null, waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
        }
        else
        {
            var requireLevel = App.ProxyMgr.ArenaProxy.GetUnlockPlayerLevel();
            var para = new Dictionary<string, object>();
            para.Add("unlock_level", requireLevel);
            App.GUIMgr.ShowTextToaster(DI18n.T("popup.arena.locked", para), -1f, false);
        }
    }

    private static void OnBuildingMetalSmithCLicked()
    {
        GDSKit.function_unlock unlockData = GDSKit.function_unlock.GetInstance("equipment");
        // Below the equipment unlock level a toaster shows the required level; otherwise the
        // equipment dialog opens from the smith.
        if ((int)App.ProxyMgr.PlayerProxy.player.level < unlockData.player_level)
        {
            Dictionary<string, object> para = new Dictionary<string, object>();
            para.Add("player_level", unlockData.player_level);
            App.GUIMgr.ShowTextToaster(DI18n.T("popup.general_equipment.unlock_level", para), -1f, false);
        }
        else
        {
            var dialogParam = new Tupple<EquipmentDialog.SourceType, string, string>();
            dialogParam.Item1 = EquipmentDialog.SourceType.FromSmith;
            App.GUIMgr.OpenDialog(GUIDialogId.Equipment, dialogParam, afterClosing: null,
                beforeOpening: null, waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
        }
    }

    private static void OnBuildingCombatCenterCLicked()
    {
        App.EventMgr.PostLuaEvent("showGameLevelLayout", null);
    }

    private static void OnBuildingMassCenterCLicked()
    {
        Debug.LogError("OnBuildingMassCenterCLicked");
    }

    /// <summary>
    /// Slot ids 100 to 113 are fixed here; the four outer cities use closures so one handler serves
    /// indexes 1 to 4.
    /// </summary>
    private static List<StaticBuildingConfigItem> GetStaticBuildingConfigs()
    {
        if (mStaticBuildingConfigs == null)
        {
            mStaticBuildingConfigs = new List<StaticBuildingConfigItem>();
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(100, "gacha", OnBuildingGachaClicked));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(101, "reinforce", OnBuildingReinforceClicked));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(102, "troopflag", OnBuildingTroopFlagClicked));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(103, "eventcenter", OnBuildingEventCenterClicked));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(104, "secondarycity_1", () => {
                OnClickOuterCity(1);
            }));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(105, "secondarycity_2", () => {
                OnClickOuterCity(2);
            }));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(106, "secondarycity_3", () => {
                OnClickOuterCity(3);
            }));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(107, "secondarycity_4", () => {
                OnClickOuterCity(4);
            }));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(108, "mysteryshop", OnBuildingMysteryshopClicked)); // 神秘商店
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(109, "unlock", OnBuildingUnlockClicked));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(110, "tap_resource", OnBuildingTradeStationClicked));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(111, "arena", OnBuildingArenaClicked));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(112, "metalsmith", OnBuildingMetalSmithCLicked));
            mStaticBuildingConfigs.Add(new StaticBuildingConfigItem(113, "combatcenter", OnBuildingCombatCenterCLicked));

        }
        return mStaticBuildingConfigs;
    }

    /// <summary>
    /// Empty iterator passed as the beforeOpening step of the building detail dialog.
    /// </summary>
    private IEnumerator AfterOpenBuildingDetail()
    {
        yield break;
    }

    /// <summary>
    /// Order matters: clicks during the main menu animation are dropped, static slots run their own
    /// callback, and all other slots need an entry in the proxy's bdlist, with a missing entry
    /// posting SceneClick None.
    /// </summary>
    public void OnBuildingClicked(UInt32 slot)
    {
        // 主菜单动画过程中不允许点击
        if (App.GUIMgr.MainChrome.isEventMenuAnimating)
        {
            return;
        }

        // 静态建筑直接处理
        if (this.IsStaticBuilding(slot))
        {
            this.OnStaticBuildingClicked(slot);
            App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuildingDonotPopupCityInfo);
            return;
        }

        // 普通建筑需要后端数据
        CityProxy cp = App.ProxyMgr.CityProxy;
        proto_structs.Building building = null;
        cp.bdlist.TryGetValue(slot, out building);

        if (building != null)
        {

            CityProxy.BuildingLockStatus status = App.ProxyMgr.CityProxy.GetBuildingStatus(building.slot);
            // A locked block shows the fortress level that unlocks it, read from the city_block
            // table by slot.
            if (status == CityProxy.BuildingLockStatus.LOCKED)
            {
                var city_block = App.GDSMgr.Getcity_block((int)slot);
                var para = new Dictionary<string, object>();
                para.Add("unlock_level", city_block.fortress_unlock_level);
                App.GUIMgr.ShowTextToaster(DI18n.T("popup.resource_block.need_level", para), -1f, false);
                App.EventMgr.Post(EventId.SceneClick, SceneClickType.None);
            }
            else if (status == CityProxy.BuildingLockStatus.WAITUNLOCK)
            {
                // A block waiting to unlock first asks the server to unlock it; the click is
                // handled only in the success callback.
                proto_structs.RqBuildingUnlock rq = RequestVO.Create<proto_structs.RqBuildingUnlock>();
                rq.slotId = slot;
                rq.cityPosition = 0;
                SocketMgr.SuccessCallback successCB = () =>
                {
                    HandleBuildingClicked(building);
                };
                App.SocketMgr.SendProto(common.RequestId.H_PUT_BULIDING_UNLOCK, rq.rqData.seqNum, rq, true, successCB, null);
            }
            else
            {
                HandleBuildingClicked(building);
            }
        }
        else
        {
            App.EventMgr.Post(EventId.SceneClick, SceneClickType.None);
        }
    }

    /// <summary>
    /// Runs gates in order, and any of them can end the click: functions not yet available, the
    /// mass center below the massing level without an active alliance building, and the market or
    /// rally point without one. It then fetches display data and opens the detail dialog for level
    /// 0, the city info view, or a custom dialog.
    /// </summary>
    private void HandleBuildingClicked(proto_structs.Building building)
    {
        App.SoundMgr.Play("se_city_" + building.name);

        if (AppEnv.BuildingFunctionNotAviYet(building.name))
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("popup.more-functions-is-coming-soon"));
            return;
        }

        if (CityProxy.IsMassCenter(building))
        {
            // Both conditions must hold to block the click; a high enough player level or an
            // active alliance building lets it through.
            if ((long)App.ProxyMgr.PlayerProxy.player.level < App.ProxyMgr.MarchProxy.MassedAblePlayerLevel &&
                !App.ProxyMgr.CityProxy.IsAllianceBuildingActived)
            {
                App.GUIMgr.ShowTextToaster(DI18n.T("popup.can_be_mass_need_player_level_entry_bulding", new Dictionary<string, object>
                {
                    { "can_be_mass_need_player_level", App.ProxyMgr.MarchProxy.MassedAblePlayerLevel.ToString() }
                }));

                App.ProxyMgr.PlayerProxy.GuideToJoinAlliance();

                return;
            }
        }

        if (
            building.name == BuildingType.Market.ToString().ToLower() || 
            CityProxy.IsRallypoint(building)
            )
        {
            if (!App.ProxyMgr.CityProxy.IsAllianceBuildingActived)
            {
                App.ProxyMgr.PlayerProxy.GuideToJoinAlliance();
                return;
            }
        }

        var buildingName = building.name;
        // All camp buildings share the archercamp display data.
        if (CityProxy.IsCampBuilding(building.name))
        {
            buildingName = "archercamp";
        }
        BuildingInfoDisplayVO dispVo = App.ProxyMgr.CityProxy.GetBuildingDisplayVO(buildingName);
        
        // A level 0 building opens the detail dialog unless its display data exists and opts out
        // of the city info menu.
        if (building.level == 0)
        {
            if (dispVo == null || dispVo.isOpenCityInfoMenu)
            {
                App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuildingDonotPopupCityInfo);
                var param = new Tupple<UInt32, bool>();
                param.Item1 = building.slot;
                param.Item2 = false;
                App.GUIMgr.OpenDialog(GUIDialogId.BuildingDetail, param, 
                    afterClosing: null, beforeOpening: AfterOpenBuildingDetail(),
                    waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
                return;
            }
        }
        
        // The display object gets this building's name, slot and level, and is created when the
        // proxy returned none.
        if (dispVo != null)
        {
            dispVo.name = building.name;
            dispVo.slot = building.slot;
            dispVo.lv = building.level;
        }
        else
        {
            dispVo = new BuildingInfoDisplayVO();
            dispVo.name = building.name;
            dispVo.slot = building.slot;
            dispVo.lv = building.level;
        }

        if (dispVo.isOpenCityInfoMenu)
        {
            App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuilding);
            // During a battle in the player's own city, the wall slot does not open the info view,
            // but the focus event still goes out.
            var onBattling = App.ProxyMgr.BattleProxy.IsSelfCityInBattle() && building.slot == 5;
            if (!onBattling)
                App.GUIMgr.MainChrome.OpenCityInfoView(new object[] { GUIViewId.BaseBuildingInfoView, dispVo });
            App.EventMgr.Post(EventId.CityViewInteractiveFocusToSlot, building.slot);
        }
        else
        {
            App.EventMgr.Post(EventId.SceneClick, SceneClickType.CityBuildingDonotPopupCityInfo);
            App.GUIMgr.OpenDialog(dispVo.customMenuDID, afterClosing: null, beforeOpening: null,
                waitOption: GUIMgr.GUIDialogWaitOption.Inherited);
        }
    }

    #endregion
    #region Click
    #region Mediator

    /// <summary>
    /// 此处根据建筑的类型，设置不同的交互初始逻辑
    /// </summary>
    private Type GetMediatorType(proto_structs.Building building)
    {
        // Checks run in order and the first match wins, so a building that matches several
        // predicates gets the earliest type; anything unmatched gets the base
        // CityBuildingMediator.
        if (CityProxy.IsResBuilding(building))
        {
            return typeof(ResBuildingMediator);
        }
        else if (CityProxy.IsCampBuilding(building.name))
        {
            return typeof(CampBuildingMediator);
        }
        else if (CityProxy.IsReinforce(building))
        {
            return typeof(ReinforceBuildingMediator);
        }
        else if (CityProxy.IsResearchCenter(building))
        {
            return typeof(ResearchBuildingMediator);
        }
        else if (CityProxy.IsMassCenter(building))
        {
            return typeof(MassCenterBuildingMediator);
        }
        else if (CityProxy.IsGacha(building))
        {
            return typeof(GachaBuildingMediator);
        }
        return typeof(CityBuildingMediator);
    }


    public void RemoveChildrenMediators()
    {
        // Calls OnRemove on each tracked mediator but leaves _childrenMediators filled.
        foreach(var child in _childrenMediators)
        {
            child.Value.OnRemove();
        }
    }

    private void OnBuildingLoad(CityBuilding cityBuilding, UInt32 slotId)
    {
        // Object.Destroy would only remove the old mediator at the end of the frame, so
        // DestroyImmediate clears it before the new one is attached.
        CityBuildingMediator existMediator = cityBuilding.gameObject.GetComponent<CityBuildingMediator>();
        if(existMediator != null)
        {
            UnityEngine.Object.DestroyImmediate(existMediator);
        }

        CityBuildingMediator mediator = App.Game.AttachMediator(GetMediatorType(cityBuilding.building), cityBuilding.gameObject,
            param: slotId) as CityBuildingMediator;
        // Indexed assignment replaces any mediator already recorded for this slot.
        _childrenMediators[slotId] = mediator;
    }

    private void OnBuildingUnload(CityBuilding cityBuilding, UInt32 slotId)
    {
        App.Game.RemoveMediator(cityBuilding.gameObject);
        _childrenMediators.Remove(slotId);
    }

    private Dictionary<UInt32, CityBuildingMediator> _childrenMediators;

    #endregion

    /// <summary>
    /// Set while a click effect plays; both click entry points ignore input until the
    /// ClickEffectAnim callback clears it.
    /// </summary>
    private bool _clickAnimationing = false;
    
	/// <summary>
	/// Returns false when it consumed or blocked the click and true when no hit belonged to a
	/// usable building slot. Resource collect colliders are checked across all hits before any
	/// building hit.
	/// </summary>
	public bool OnSceneClick(RaycastHit[] hits){
		if( _clickAnimationing ){
			return false;
		}

        // 优先核算资源Collector
        foreach (var hitInfo in hits)
        {
            if (hitInfo.collider.name == "ResCollectCollider")
            {
                App.EventMgr.Post(EventId.SceneClick,SceneClickType.None);
                GameObject resCollider = hitInfo.collider.gameObject;
                CityBuildingSlot building = NGUITools.FindInParents<CityBuildingSlot>(resCollider);
                if (building != null)
                {
                    // The slot id comes from the slot's building data; ids of 0 or less fall
                    // through to the building pass below.
                    int slotId = (int)building.building.building.slot;
                    if (slotId > 0)
                    {
                        OnResourceCollectClicked((UInt32)slotId);
                        return false;
                    }
                }
            }
        }

		// 处理建筑点击
		foreach (var hitInfo in hits) {
			GameObject slot = hitInfo.collider.gameObject;
			CityBuildingSlot building = NGUITools.FindInParents<CityBuildingSlot>( slot );
			if( building != null ){
				int slotId = (int)building.building.building.slot;
				// Only the first hit that has a building slot with an id above 0 is handled.
				if( slotId > 0 ){
					// 血色堡垒中禁止点击城墙
					if( App.ProxyMgr.BattleProxy.IsSelfCityInBattle() && slotId == CITY_WALL_SLOT_ID ){
						App.EventMgr.Post(EventId.SceneClick,SceneClickType.None);
						return false;
					}
					else{
						// The flag is set before the click is handled and cleared when the effect
						// finishes.
						_clickAnimationing = true;
						OnBuildingClicked( (uint)slotId );
						ClickEffectAnim.Add( building.gameObject, () => {
							_clickAnimationing = false;
						} );
						return false;
					}
				}
			}
		}
        return true;
	}
	
	/// <summary>
	/// Handles a click given by slot id. For a main-city slot while an outer city is shown, it
	/// switches scenes and then posts focus and click events for the city view; otherwise it clicks
	/// the slot directly and plays the effect.
	/// </summary>
	public void ClickTheSlot(int slotId){
		if( _clickAnimationing ){
			return;
		}
		_clickAnimationing = true;

		CityBuildingSlot slot = this.GetSlot( slotId );
        
			if( App.ProxyMgr.OuterCityProxy.IsSlotInMainCity((uint)slotId) && App.SceneMgr.IsInOuterCityScene ) {
			GameUtils.SwitchToCityScene(null, () => {
                App.EventMgr.Post(EventId.CityViewInteractiveFocusToSlot,(UInt32)slotId);
                App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot,slotId);
			});
		}
		else {
            OnBuildingClicked( (uint)slotId );
			ClickEffectAnim.Add( slot.gameObject, () => {
				_clickAnimationing = false;
			} );
		}
	}
    #endregion

    #region wall

    CityBuildingWall BuildingWall;
    /// <summary>
    /// Does nothing until BuildingPostProc has stored a wall component.
    /// </summary>
    public void SetWallCollapsed(bool collapsed, bool playEffect)
    {
        if (BuildingWall != null)
        {
            BuildingWall.SetDamaged(collapsed, playEffect);
        }
    }
    #endregion

    #region building Pretreater

    /// <summary>
    /// BuildingPostProc uses it only when it is set.
    /// </summary>
    CityBuildingPretreater buildingPretreater;

    void LoadBuildingPretreater()
    {
    }

    #endregion

    /// <summary>
    /// Orders slot ids for LoadBuildingListCor: slot 1 sorts before every other id and the rest
    /// ascend, so 5, 1, 3 become 1, 3, 5. It stores the core slot set it is given.
    /// </summary>
    protected class BuildingLoadSort : IComparer<UInt32>
    {
        private HashSet<UInt32> mCoreBuildingSlot;
        public BuildingLoadSort(HashSet<UInt32> coreBuildingSlot)
        {
            mCoreBuildingSlot = coreBuildingSlot;
        }

        public int Compare(UInt32 slotX, UInt32 slotY)
        {
            if (slotX == 1) return -1;

            if (slotY == 1) return 1;

            return slotX.CompareTo(slotY);
        }
    }

    /// <summary>
    /// The three building names treated as core; LoadBuildingListCor uncovers the city view when
    /// one of them loads.
    /// </summary>
    HashSet<string> mCoreBuildingNameSet;
    /// <summary>
    /// Blocks whose first listed building is a core name, filled in the constructor.
    /// </summary>
    HashSet<UInt32> mCoreBuildingSlot;
}
