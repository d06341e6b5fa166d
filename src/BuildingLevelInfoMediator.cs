/*
 * Builds the per-level table that BuildingLevelInfoView shows for one building in the player's
 * city. OnRegister fills two dictionaries keyed by building name: column recipes, and custom table
 * builders. OnOpen then takes the slot, looks the building up through CityProxy and hands the
 * finished table to the view. A building with a custom builder is filled by that builder; any
 * other building goes to UpdateLevelInfo, which reads levels 1 to 25 from the matching GDSKit data
 * class by reflection and formats each configured field. OnRegister must run before OnOpen,
 * because CreateData reads both dictionaries.
 */
using System.Collections.Generic;
using System;
using GDSKit;
using System.Reflection;

public class BuildingLevelInfoMediator : Mediator<BuildingLevelInfoView>
{
    /// <summary>
    /// Chooses how UpdateLevelInfo turns a raw GDS field into cell text: Integar prints the value's
    /// own ToString unchanged, Percent divides by 100 and formats with Utils.ToFloatString, and
    /// Float divides by 1000 and prints three decimals.
    /// </summary>
    private enum LevelValueType
    {
        Integar,//小数点0位
        Percent,//百分比
        Float,//小数点3位
    }

    /// <summary>
    /// Column recipe for one building type. gdsName is the GDSKit class name resolved by
    /// reflection, and needUnLokc appends an unlock-tip column after the attributes. Each
    /// attrbuteList entry holds the public field name to read (Item1), the localization key for its
    /// column title (Item2) and its format (Item3), and list order is column order.
    /// </summary>
    private class BuildingCreateDataConfig
    {
        public string gdsName;
        public bool needUnLokc;
        public List<Tupple<string,string,LevelValueType>> attrbuteList = new List<Tupple<string, string, LevelValueType>>();
    }

    /// <summary>
    /// Building slot received in OnOpen; CreateData passes it to CityProxy.GetBuilding.
    /// </summary>
    uint mSolt;

    /// <summary>
    /// Column recipes keyed by the building's proto name (buildInfo.name), read by UpdateLevelInfo.
    /// </summary>
    Dictionary<string,BuildingCreateDataConfig> mConfigDir;
    /// <summary>
    /// Custom table builders keyed by the same building name; when a name is present here,
    /// CreateData uses it instead of mConfigDir.
    /// </summary>
    Dictionary<string, Action<BuildingLevelInfoView.BuildingLevelInfo, proto_structs.Building>> mSpecialFuncDir;

    public BuildingLevelInfoMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // Both dictionaries are built here, so they exist by the time OnOpen calls CreateData.
        InitFuncData();
        View.Init();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        // The parameter must be a boxed uint; unboxing any other type, including a boxed int,
        // throws InvalidCastException.
        mSolt = (uint)param;
        // CreateData returns null when the slot holds no building, and that null is passed to the
        // view as is.
        View.SetData(CreateData());
    }

    void InitFuncData()
    {
        // Fresh dictionaries on each call, so the Add calls below never meet earlier entries; a
        // key repeated inside this method would make Dictionary.Add throw ArgumentException.
        mConfigDir = new Dictionary<string, BuildingCreateDataConfig>();
        mSpecialFuncDir = new Dictionary<string, Action<BuildingLevelInfoView.BuildingLevelInfo, proto_structs.Building>>();

        //注册特殊类型建筑描述
        mSpecialFuncDir.Add("sentry", UpdateSentryLevelInfo);

        //主基地
        BuildingCreateDataConfig data = new BuildingCreateDataConfig();
        // Every gdsName below is "building_" followed by its dictionary key, e.g. key "wall"
        // resolves to type GDSKit.building_wall.
        data.gdsName = "building_fortress";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("receive_help_time", "common.receive_help_time", LevelValueType.Integar));
        mConfigDir.Add("fortress",data);

        //科技中心
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_researchcenter";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("research_speed", "common.research_speed", LevelValueType.Percent));
        mConfigDir.Add("researchcenter", data);

        //城墙
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_wall";
        // Wall gets four attribute columns, so its table has five columns including the level.
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("wall_health", "common.wall_health", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("tower_range", "common.tower_range", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("tower_attack", "common.tower_attack", LevelValueType.Integar));
        // tower_attack_speed uses Float, so a stored 1500 is shown as 1.500.
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("tower_attack_speed", "common.tower_attack_speed", LevelValueType.Float));
        mConfigDir.Add("wall",data);

        //军械库
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_officerquarter";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("unlock_equipment_level", "common.unlock_equipment_level", LevelValueType.Integar));
        mConfigDir.Add("officerquarter",data);

        //帅帐
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_hallofwar";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("squad_count", "common.squad_count", LevelValueType.Integar));
        mConfigDir.Add("hallofwar",data);

        //步兵营
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_infantrycamp";
        // needUnLokc gives this camp four columns: level, troop_capacity, train_capacity and the
        // unlock tip.
        data.needUnLokc = true;
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("troop_capacity", "common.troop_capacity", LevelValueType.Integar));
        // Across the four camp entries only the title key differs; each reads the same field name,
        // train_capacity, from its own GDS class.
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("train_capacity", "common.infantry_train_capacity", LevelValueType.Integar));
        mConfigDir.Add("infantrycamp",data);

        //枪兵营
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_pikemancamp";
        data.needUnLokc = true;
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("troop_capacity", "common.troop_capacity", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("train_capacity", "common.pikeman_train_capacity", LevelValueType.Integar));
        mConfigDir.Add("pikemancamp",data);

        //骑兵营
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_cavalrycamp";
        data.needUnLokc = true;
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("troop_capacity", "common.troop_capacity", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("train_capacity", "common.cavalry_train_capacity", LevelValueType.Integar));
        mConfigDir.Add("cavalrycamp",data);

        //弓兵营
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_archercamp";
        data.needUnLokc = true;
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("troop_capacity", "common.troop_capacity", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("train_capacity", "common.archer_train_capacity", LevelValueType.Integar));
        mConfigDir.Add("archercamp",data);

        //住所
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_home";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("silver_collectlimit", "common.silver_collectlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("silver_rate", "common.silver_rate", LevelValueType.Integar));
        mConfigDir.Add("home",data);

        //农田
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_farm";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("food_collectlimit", "common.food_collectlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("food_rate", "common.food_rate", LevelValueType.Integar));
        mConfigDir.Add("farm",data);

        //伐木场
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_loggingcamp";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("wood_collectlimit", "common.wood_collectlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("wood_rate", "common.wood_rate", LevelValueType.Integar));
        mConfigDir.Add("loggingcamp",data);

        //仓库
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_storehouse";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("own_foodlimit", "common.own_foodlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("own_silverlimit", "common.own_silverlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("own_woodlimit", "common.own_woodlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("protect_foodlimit", "common.protect_foodlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("protect_silverlimit", "common.protect_silverlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("protect_woodlimit", "common.protect_woodlimit", LevelValueType.Integar));
        mConfigDir.Add("storehouse",data);

        //瞭望塔
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_sentry";
        // This entry is keyed "sentry", which is also registered in mSpecialFuncDir, so CreateData
        // routes sentry buildings to UpdateSentryLevelInfo.
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("sentry_level", "common.sentry_level", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("warning_level", "common.warning_level", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("spy_level", "common.spy_level", LevelValueType.Integar));
        mConfigDir.Add("sentry",data);

        //市场
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_market";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("max_resource_transportation", "alliance.transport.max_resource", LevelValueType.Integar));
        // tax_rate uses Percent, so a stored 500 reaches Utils.ToFloatString as 5.
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("tax_rate", "alliance.transport.tax_rate", LevelValueType.Percent));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("squad_count", "common.squad_count", LevelValueType.Integar));
        mConfigDir.Add("market",data);

        //集结点
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_rallypoint";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("squad_count", "common.squad_count", LevelValueType.Integar));
        mConfigDir.Add("rallypoint", data);

        //远征第二行军中心
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_marchcenter";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("other_region_march_speed", "common.other_region_march_speed", LevelValueType.Percent));
        mConfigDir.Add("secondary_marchcenter", data);

        //远征第二抢劫中心
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_robcenter";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("city_pvp_load", "common.city_pvp_load", LevelValueType.Percent));
        mConfigDir.Add("secondary_robcenter", data);

        //远征第二步兵将军像
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_infantrygeneralstatue";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("infantry_general_leadership", "common.infantry_general_leadership", LevelValueType.Integar));
        mConfigDir.Add("secondary_infantrygeneralstatue", data);

        //远征第二枪兵将军像
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_pikemangeneralstatue";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("pikeman_general_leadership", "common.pikeman_general_leadership", LevelValueType.Integar));
        mConfigDir.Add("secondary_pikemangeneralstatue", data);

        //远征第二骑兵将军像
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_cavalrygeneralstatue";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("cavalry_general_leadership", "common.cavalry_general_leadership", LevelValueType.Integar));
        mConfigDir.Add("secondary_cavalrygeneralstatue", data);

        //远征第二远程兵将军像
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_archergeneralstatue";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("archer_general_leadership", "common.archer_general_leadership", LevelValueType.Integar));
        mConfigDir.Add("secondary_archergeneralstatue", data);

        //远征第二练兵场
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_trainingpitch";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("troop_capacity", "common.troop_capacity", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("train_speed", "common.train_speed", LevelValueType.Percent));
        mConfigDir.Add("secondary_trainingpitch", data);

        //远征第二生产将军像
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_productionstatue";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("food_per_rate", "common.food_per_rate", LevelValueType.Percent));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("wood_per_rate", "common.wood_per_rate", LevelValueType.Percent));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("silver_per_rate", "common.silver_per_rate", LevelValueType.Percent));
        mConfigDir.Add("secondary_productionstatue", data);

        //远征第二仓库
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_storeroom";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("own_foodlimit", "common.own_foodlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("own_woodlimit", "common.own_woodlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("own_silverlimit", "common.own_silverlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("protect_foodlimit", "common.protect_foodlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("protect_woodlimit", "common.protect_woodlimit", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("protect_silverlimit", "common.protect_silverlimit", LevelValueType.Integar));
        mConfigDir.Add("secondary_storeroom", data);

        //远征第二运输站点
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_transportfield";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("gather_per_rate", "common.gather_per_rate", LevelValueType.Percent));
        mConfigDir.Add("secondary_transportfield", data);
        
        //远征第二哨塔
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_turret";
        // Each field named here must exist as a public field on GDSKit.building_secondary_turret,
        // because UpdateLevelInfo reads it by name.
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("wall_health", "common.wall_health", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("increase_tower_range", "common.increase_tower_range", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("increase_tower_attack", "common.increase_tower_attack", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("descrease_tower_attack_speed", "common.descrease_tower_attack_speed", LevelValueType.Float));
        mConfigDir.Add("secondary_turret", data);

        //远征第二住所
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_home";
        // Column order follows list order, so silver_rate comes before silver_collectlimit here,
        // the reverse of the home entry.
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("silver_rate", "common.silver_rate", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("silver_collectlimit", "common.silver_collectlimit", LevelValueType.Integar));
        mConfigDir.Add("secondary_home", data);

        //远征第二伐木场
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_loggingcamp";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("wood_rate", "common.wood_rate", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("wood_collectlimit", "common.wood_collectlimit", LevelValueType.Integar));
        mConfigDir.Add("secondary_loggingcamp", data);

        //远征第二农田
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_secondary_farm";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("food_rate", "common.food_rate", LevelValueType.Integar));
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("food_collectlimit", "common.food_collectlimit", LevelValueType.Integar));
        mConfigDir.Add("secondary_farm", data);

        //集结中心
        data = new BuildingCreateDataConfig();
        data.gdsName = "building_mass_center";
        data.attrbuteList.Add(new Tupple<string, string, LevelValueType>("mass_squad_quantity", "common.mass_squad_quantity", LevelValueType.Integar));
        mConfigDir.Add("mass_center", data);
    }

    BuildingLevelInfoView.BuildingLevelInfo CreateData()
    {
        proto_structs.Building buildInfo = App.ProxyMgr.CityProxy.GetBuilding(mSolt);
        // No building in this slot: return before any name lookup, since every later step reads
        // buildInfo.name.
        if (buildInfo == null)
        {
            return null; 
        }

        BuildingLevelInfoView.BuildingLevelInfo buildLevelInfo = new BuildingLevelInfoView.BuildingLevelInfo();
        // Title comes from the localization key building.<name>.name, e.g. building.wall.name for
        // a wall.
        buildLevelInfo.buildingName = DI18n.T(string.Format("building.{0}.name", buildInfo.name));
        buildLevelInfo.curLevel = (int)buildInfo.level;

        // Custom builders take priority; any other name must have an mConfigDir entry, or
        // UpdateLevelInfo fails on it.
        if (mSpecialFuncDir.ContainsKey(buildInfo.name))
        {
            mSpecialFuncDir[buildInfo.name]. Invoke(buildLevelInfo, buildInfo);
        }
        else
        {
            UpdateLevelInfo(buildLevelInfo, buildInfo);
        }
        
        return buildLevelInfo;
    }

    private void UpdateLevelInfo(BuildingLevelInfoView.BuildingLevelInfo buildLevelInfo, proto_structs.Building buildInfo)
    {
        // The indexer on the next line throws KeyNotFoundException for a name with no recipe,
        // whatever Utils.Assert does.
        Utils.Assert(mConfigDir.ContainsKey(buildInfo.name), "Lack building config info");
        
        BuildingCreateDataConfig config = mConfigDir[buildInfo.name];
        
        
        // Header row: level first, one title per attribute in list order, then unlock if needed;
        // each data row below appends its cells in the same order so the columns line up.
        buildLevelInfo.titleInfo.Add(DI18n.T("common.level"));
        for (int index = 0; index < config.attrbuteList.Count; index++)
        {
            buildLevelInfo.titleInfo.Add(DI18n.T(config.attrbuteList[index].Item2));
        }
        if (config.needUnLokc)
        {
            buildLevelInfo.titleInfo.Add(DI18n.T("common.unlock"));
        }
         
        // Looks up the GDSKit class in the assembly of the method that called UpdateLevelInfo
        // (CreateData, in this class). GetType returns null if gdsName names no type there, and
        // InvokeMember below would then throw.
        Type t = Assembly.GetCallingAssembly().GetType("GDSKit." + config.gdsName);
        // Public static method binding with InvokeMethod, matching a static GetInstance(level)
        // factory; the target argument is null for that reason.
        BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod;
        // Always 25 rows, levels 1 through 25, whatever the building's current level.
        for (int level = 1; level <= 25; level++)
        {
            // Same as calling GDSKit.<gdsName>.GetInstance(level); the returned object is then
            // read field by field.
            object gdsData = t.InvokeMember("GetInstance", flag, null, null, new object[] { level });

            BuildingLevelInfoView.BuildingLevelItemInfo buildItemData = new BuildingLevelInfoView.BuildingLevelItemInfo();

            buildItemData.infoStrList.Add(level.ToString());
            
            for (int index = 0; index < config.attrbuteList.Count; index++)
            {
                // Item1 must name a public instance field of that class, since GetField returns
                // null otherwise; a null field value would also make the ToString calls below
                // throw.
                object result = t.GetField(config.attrbuteList[index].Item1).GetValue(gdsData);
                switch (config.attrbuteList[index].Item3)
                {
                    case LevelValueType.Integar:
                    {
                        // Raw value with no scaling: a stored 30 prints as 30.
                        buildItemData.infoStrList.Add(result.ToString());
                        break;
                    }
                    case LevelValueType.Percent:
                    {
                        float fValue = 0f;
                        // A failed parse leaves fValue at 0; a stored 250 becomes 2.5 before
                        // Utils.ToFloatString formats it.
                        float.TryParse(result.ToString(),out fValue);
                        buildItemData.infoStrList.Add(Utils.ToFloatString(fValue / 100f));
                        break;
                    }
                    case LevelValueType.Float:
                    {
                        float fValue = 0f;
                        float.TryParse(result.ToString(),out fValue);
                        // Divides by 1000 and keeps three decimals, so 1500 becomes 1.500 with the
                        // current culture's decimal separator.
                        buildItemData.infoStrList.Add((fValue / 1000).ToString("F3"));
                        break;
                    }
                }
            }

            if (config.needUnLokc)
            {
                // Only the first tip for this level is shown.
                List<UnlockTipVO> tipList = BuildingDetailUtils.GetUnlockTips(buildInfo.name, level);
                if (tipList != null && tipList.Count > 0)
                {
                    buildItemData.infoStrList.Add(tipList[0].Detail);
                }
                else
                {
                    // An empty cell keeps the row as long as the header when there is no tip.
                    buildItemData.infoStrList.Add(string.Empty);
                }
            }
            
            // Rows are appended in ascending level order.
            buildLevelInfo.buildInfoList.Add(buildItemData);
        }
    }

    /// <summary>
    /// Custom builder for sentry buildings. It makes three columns, and it fills the two value
    /// cells per level by giving BuildingDetailUtils.GetBuildingInfo a ${...} placeholder template,
    /// instead of reading fields by reflection.
    /// </summary>
    void UpdateSentryLevelInfo(BuildingLevelInfoView.BuildingLevelInfo buildLevelInfo, proto_structs.Building buildInfo)
    {
        buildLevelInfo.titleInfo.Add(DI18n.T("common.level"));
        buildLevelInfo.titleInfo.Add(DI18n.T("common.spy"));
        buildLevelInfo.titleInfo.Add(DI18n.T("common.warning"));
        
        // Same fixed range as UpdateLevelInfo: levels 1 through 25.
        for (int level = 1; level <= 25; level++)
        {
            building_sentry gdsData = building_sentry.GetInstance(level);
            
            BuildingLevelInfoView.BuildingLevelItemInfo buildItemData = new BuildingLevelInfoView.BuildingLevelItemInfo();
            
            buildItemData.infoStrList.Add(level.ToString());
            
            // Cell order matches the header above: spy_level goes under common.spy, then
            // warning_level under common.warning.
            buildItemData.infoStrList.Add(BuildingDetailUtils.GetBuildingInfo(buildInfo.name, level, "${spy_level}", false, false));
            buildItemData.infoStrList.Add(BuildingDetailUtils.GetBuildingInfo(buildInfo.name, level, "${warning_level}", false, false));
            
            buildLevelInfo.buildInfoList.Add(buildItemData);
        }       
    }
}
