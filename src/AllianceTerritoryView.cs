/*
 * Drives a four-tab alliance territory panel: buildings, flags, super resource tiles and territory
 * status with rank rewards. InitView must run first: it sets the tab labels, gathers enemy marches
 * and installs the pooled row handlers on each ListView or GridView, and only then sets is_inited
 * so that later refreshes may reload lists. Building, flag and super resource data are pushed in
 * from outside through UpdateAllData and UpdateSuperResourceList, and rank details through
 * UpdateTerritoryStatusDynamicData. A list only reloads at once when its tab is on; otherwise
 * OnBtnToggleClicked reloads it when that tab is chosen. The attack_marchs list is shared state:
 * rows get GetAttackMarchInfo as hdlGetAttackMarch, and the flag sort also reads it to find which
 * tiles are under attack.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GDSKit;
using proto_structs;

public class AllianceTerritoryView : GUIView
{
    /// <summary>
    /// Config name of the flag entry in alliance_building; it splits flags from the other buildings
    /// and also keys the flag's territory score.
    /// </summary>
    private const string AllianceFlagName = "flag";
    /// <summary>
    /// Row height used by both the building list and the super resource list.
    /// </summary>
    private const float ListItemHeight1 = 250f;
    private const float ListItemHeight2 = 70f;

    /// <summary>
    /// Enemy territory and mining marches that are in battle or on the way, rebuilt by
    /// UpdateAttackerMarches and searched by target tile in GetAttackMarchInfo.
    /// </summary>
    private List<MarchInfo> attack_marchs = new List<MarchInfo>();
    /// <summary>
    /// Stays false until InitView has installed every list handler, so earlier refreshes only
    /// update data and never reload a list.
    /// </summary>
    private bool is_inited;

    /// <summary>
    /// Pairs a config row with its server status; the add-flag placeholder cell has a config but no
    /// status.
    /// </summary>
    public class AllianceBuilding
    {
        public alliance_building building_cfg;
        public proto_structs.AllianceTerritory building_status;
    }
    /// <summary>
    /// Inactive building rows handed back by the list, reused before any new instance is made.
    /// </summary>
    private Queue<GameObject> building_item_poll = new Queue<GameObject>();
    /// <summary>
    /// Building rows now bound to data; filled by updateItemDataHandler, shrunk by
    /// returnItemHandler, walked by OnHeartBeat.
    /// </summary>
    private List<AllianceBuildingViewItem> building_items = new List<AllianceBuildingViewItem>();
    /// <summary>
    /// One entry per non-flag building config, in config order.
    /// </summary>
    private List<AllianceBuilding> building_data = new List<AllianceBuilding>();
    public UIToggle building_toggle;
    public UIToggle flag_toggle;
    public UIToggle superresource_toggle;
    public UIToggle territorystatus_toggle;
    public UILabel building_check;
    public UILabel building_uncheck;
    public UILabel flag_check;
    public UILabel flag_uncheck;
    public UILabel superresource_check;
    public UILabel superresource_uncheck;
    public UILabel territorystatus_check;
    public UILabel territorystatus_uncheck;
    public ListView building_list;
    public GameObject building_item_temp;
    public UILabel building_num_label;

    /// <summary>
    /// Inactive flag cells kept for reuse by the grid.
    /// </summary>
    private Queue<GameObject> flag_item_poll = new Queue<GameObject>();
    /// <summary>
    /// Flag cells now bound to data, used by OnHeartBeat.
    /// </summary>
    private List<AllianceFlagViewItem> flag_items = new List<AllianceFlagViewItem>();
    private List<AllianceBuilding> flag_data = new List<AllianceBuilding>();
    public GridView flag_grid;
    public GameObject flag_item_temp;
    public UILabel flag_num_label;
    public UILabel add_flag_tip;
    /// <summary>
    /// True when the alliance owns as many flags as its level allows; the grid then drops the extra
    /// add-flag cell.
    /// </summary>
    private bool is_flag_num_reach_limit;

    /// <summary>
    /// One row of the status list: Status rows show area, score and rank, Buff rows show a
    /// percentage bonus.
    /// </summary>
    public class TerritoryStatusListData
    {
        public TerritoryStatusListDataType data_type;
        public string desc;
        public string value;
    }
    public enum TerritoryStatusListDataType
    {
        Status,
        Buff
    }
    private Queue<GameObject> status_item_poll = new Queue<GameObject>();
    /// <summary>
    /// Rebuilt in full on each UpdateTerritoryStatusDynamicData call, nine rows in a fixed order.
    /// </summary>
    private List<TerritoryStatusListData> status_list_data = new List<TerritoryStatusListData>();
    public ListView super_resource_list;
    public GameObject super_resource_item_temp;
    public GameObject noResourceObj;
    public UILabel lbNoSuperResource;
    public UpgradeHintFlag claimHint;

    public ListView status_list;
    public UILabel status_title;
    public UILabel gift_title;
    public GameObject last_rank_content;
    public UILabel no_last_rank_label;
    public UILabel score_label;
    public UILabel rank_label;
    /// <summary>
    /// Reward icon parents: rank rewards use slots from index 0, officer rewards from index 3
    /// onward.
    /// </summary>
    public List<GameObject> item_solt;
    public UIButton get_btn;
    public UILabel get_label;
    public UILabel gift_group_title1;
    public UILabel gift_group_title2;
    public UILabel no_office_gift_tip;
    /// <summary>
    /// Rank reward icons, made on first need and then hidden or reused on later updates.
    /// </summary>
    private List<DropItem> territory_gift_item = new List<DropItem>();
    /// <summary>
    /// Officer reward icons, made and reused in the same way as the rank reward icons.
    /// </summary>
    private List<DropItem> office_gift_item = new List<DropItem>();
    public GameObject status_item_tmp;
    public GameObject item_tmp;

    /// <summary>
    /// Latest super resource tiles from the server; the list view reads its count and entries.
    /// </summary>
    private List<proto_structs.MapSuperResource> superResourceList = new List<proto_structs.MapSuperResource>();

    private Queue<GameObject> super_resource_pool = new Queue<GameObject>();

    /// <summary>
    /// Super resource rows now bound, kept free of duplicates, walked by OnHeartBeat.
    /// </summary>
    private List<AllianceSuperResourceItem> super_resource_items = new List<AllianceSuperResourceItem>();

    public void InitView()
    {
        building_check.text = DI18n.T("button.alliance_building");
        building_uncheck.text = DI18n.T("button.alliance_building");
        flag_check.text = DI18n.T("button.alliance_flag");
        flag_uncheck.text = DI18n.T("button.alliance_flag");
        superresource_check.text = DI18n.T("button.super_resource_tile");
        superresource_uncheck.text = DI18n.T("button.super_resource_tile");
        territorystatus_check.text = DI18n.T("button.territory_status");
        territorystatus_uncheck.text = DI18n.T("button.territory_status");

        // Runs while is_inited is still false, so it only fills attack_marchs and reloads nothing.
        UpdateAttackerMarches();

        InitBuildingListView();
        InitFlagGridView();
        InitTerritoryStatusListView();
        InitSuperResourceListView();
        // Set last, so no list is reloaded before its handlers exist.
        is_inited = true;
    }

    /// <summary>
    /// Refills attack_marchs from the proxy's visible attacker marches and then reloads the visible
    /// tab that shows march state. A null result leaves the list empty and skips the reload.
    /// </summary>
    public void UpdateAttackerMarches()
    {
        attack_marchs.Clear();
        var marches = App.ProxyMgr.MarchProxy.VisibleAttackersMarches();
        if (marches == null)
        {
            return;
        }
        foreach (MarchVO marchVO in marches.Values)
        {
            // Only territory marches and mining marches count as threats here.
            if (marchVO.MarchInfo.marchType == MarchType.ALLIANCE_TERRITORY_MARCH || marchVO.MarchInfo.marchType == MarchType.MINING_MARCH)
            {
                // Returning or other states are ignored; only marches in battle or still marching
                // are kept.
                if (marchVO.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE || marchVO.MarchInfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING)
                {
                    string allianceId = marchVO.MarchInfo.playerInfo.rpPlayerInfo.allianceId;
                    // A march counts as hostile when it has no alliance or belongs to another
                    // alliance; marches from the player's own alliance are left out.
                    if (string.IsNullOrEmpty(allianceId) || allianceId != App.ProxyMgr.AllianceProxy.allianceInfo.id)
                    {
                        attack_marchs.Add(marchVO.MarchInfo);
                    }
                }
            }
        }

        // Before InitView finishes the lists have no handlers, so only the data is refreshed.
        if (!is_inited)
        {
            return;
        }

        // The status tab is not reloaded, since it shows no march data.
        if (building_toggle.value)
        {
            building_list.ReloadData();
        }
        else if (flag_toggle.value)
        {
            // sort flag data for updating march queue time content
            SortFlagData();
            flag_grid.ReloadData();
        }else if(superresource_toggle.value)
        {
            super_resource_list.ReloadData();
        }
    }

    /// <summary>
    /// Linear scan that returns the first hostile march whose target equals the tile, or null.
    /// Example: a march to (120, 45) is returned for GetAttackMarchInfo(120, 45) and null for (120,
    /// 46).
    /// </summary>
    public MarchInfo GetAttackMarchInfo(uint x, uint y)
    {
        for (int i = 0; i < attack_marchs.Count; i++)
        {
            MarchInfo marchInfo = attack_marchs[i];
            if (marchInfo.to.x == x && marchInfo.to.y == y)
            {
                return marchInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds both building and flag data; super resources and status data have their own update
    /// methods.
    /// </summary>
    public void UpdateAllData()
    {
        UpdateAllianceBuildingData();
        UpdateAllianceFlagData();
    }

    public void UpdateAllianceBuildingData()
    {
        // building_items is cleared too, because a reload binds every visible row again and adds
        // it anew.
        building_data.Clear();
        building_items.Clear();
        // Takes every building config except the flag entry, which the flag tab lists on its own.
        List<alliance_building> building_building_list = alliance_building.Find(delegate (alliance_building obj)
        {
            return obj.alliance_building_name != AllianceFlagName;
        });
        for (int i = 0; i < building_building_list.Count; i++)
        {
            AllianceBuilding building = new AllianceBuilding();
            building.building_cfg = building_building_list[i];
            
            // Status is looked up by building name, so each config row is matched with its server
            // territory entry.
            building.building_status = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStatusByType(building_building_list[i].alliance_building_name);

            building_data.Add(building);
        }

        // Reload and scroll reset happen only on the visible tab; a hidden tab picks up the new
        // data when it is toggled on.
        if (building_toggle.value)
        {
            building_list.ReloadData();
            building_list.ResetPosition();
        }

        // Label shows built count over config count minus one, the minus one dropping the flag
        // entry. Example: six config rows with three built reads 3/5. The bracketed hex codes set
        // label text colour and [-] ends a colour.
        building_num_label.text = "[C4B596]" + DI18n.T("button.alliance_building") + "  [C4B596]" + App.ProxyMgr.AllianceTerritoryProxy.GetAllianceBuildingCount() + "[F0C067]/" + (alliance_building.GetCount() - 1) + "[-]";
    }

    /// <summary>
    /// Rebuilds flag_data from the proxy's flag list, sets the limit flag that shapes the grid, and
    /// updates the count label and the next-level tip.
    /// </summary>
    public void UpdateAllianceFlagData()
    {
        flag_data.Clear();
        flag_items.Clear();
        alliance_building alliance_flag = alliance_building.GetInstance(AllianceFlagName);
        List<proto_structs.AllianceTerritory> flag_building_list = App.ProxyMgr.AllianceTerritoryProxy.GetAllFlagStatus();
        // A null list is treated as no flags, so the limit is not reached and the add cell shows.
        if (flag_building_list == null)
        {
            is_flag_num_reach_limit = false;
        }
        else
        {
            // Limit comes from the alliance config at the current level. Example: level 3 allows 5
            // flags and 5 are owned, so the limit is reached and the grid shows only the 5 flags.
            if (flag_building_list.Count >= GDSKit.alliance.GetInstance((int)App.ProxyMgr.AllianceProxy.allianceInfo.level).flag_count)
            {
                is_flag_num_reach_limit = true;
            }
            else
            {
                is_flag_num_reach_limit = false;
            }
            for (int i = 0; i < flag_building_list.Count; i++)
            {
               proto_structs.AllianceTerritory info = flag_building_list[i];
               AllianceBuilding building = new AllianceBuilding();
               // Every flag shares the one flag config, so SortFlagData can take the endurance cap
               // from either side.
               building.building_cfg = alliance_flag;
               building.building_status = info;
               flag_data.Add(building);
            }
            // Sorted only when there are flags; the sort also depends on attack_marchs, so
            // refreshing marches first keeps the order current.
            SortFlagData();
        }
        if (flag_toggle.value)
        {
            flag_grid.ReloadData();
            flag_grid.ResetPosition();
        }

        int alliance_level = (int)App.ProxyMgr.AllianceProxy.allianceInfo.level;
        flag_num_label.text = "[C4B596]" + DI18n.T("button.alliance_flag") + "  [C4B596]" + App.ProxyMgr.AllianceTerritoryProxy.GetAllianceFlagCount() + "[F0C067]/" + GDSKit.alliance.GetInstance(alliance_level).flag_count + "[-]";

        // When a higher alliance level exists, the tip shows how many more flags it allows.
        // Example: 5 at this level and 7 at the next gives 2; at the top level the tip is hidden.
        if (GDSKit.alliance.HasInstance(alliance_level + 1))
        {
            Utils.SetActive(add_flag_tip.gameObject, true);
            int increase_num = GDSKit.alliance.GetInstance(alliance_level + 1).flag_count - GDSKit.alliance.GetInstance(alliance_level).flag_count;
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("alliance_flag_amount", increase_num.ToString());
            add_flag_tip.text = DI18n.T("dialog.alliance_flag.count.increase", param);
        }
        else
        {
            Utils.SetActive(add_flag_tip.gameObject, false);
        }
    }

    /// <summary>
    /// Orders flags by urgency: tiles under attack come first, then flags below full endurance,
    /// then unfinished before finished, then higher index first.
    /// </summary>
    private void SortFlagData()
    {
        flag_data.Sort(delegate (AllianceBuilding build_a, AllianceBuilding build_b)
        {
            proto_structs.AllianceTerritory a = build_a.building_status;
            proto_structs.AllianceTerritory b = build_b.building_status;
            MarchInfo a_attack = GetAttackMarchInfo(a.x, a.y);
            MarchInfo b_attack = GetAttackMarchInfo(b.x, b.y);
            // Both under attack: two battles sort by earlier start, two approaching marches by
            // earlier arrival, and a battle comes before a march.
            if (a_attack != null && b_attack != null)
            {
                if (a_attack.marchStatus == proto_structs.MarchStatus.MARCH_STATUS_BATTLE && b_attack.marchStatus == proto_structs.MarchStatus.MARCH_STATUS_BATTLE)
                {
                    if (a_attack.jobParams.startAt < b_attack.jobParams.startAt)
                    {
                        return -1;
                    }
                    else if (a_attack.jobParams.startAt > b_attack.jobParams.startAt)
                    {
                        return 1;
                    }
                    return 0;
                }
                if (a_attack.marchStatus == proto_structs.MarchStatus.MARCH_STATUS_MARCHING && b_attack.marchStatus == proto_structs.MarchStatus.MARCH_STATUS_MARCHING)
                {
                    if (a_attack.jobParams.endAt < b_attack.jobParams.endAt)
                    {
                        return -1;
                    }
                    else if (a_attack.jobParams.endAt > b_attack.jobParams.endAt)
                    {
                        return 1;
                    }
                    return 0;
                }
                // Mixed states reach here, so the battle side sorts first.
                if (a_attack.marchStatus == proto_structs.MarchStatus.MARCH_STATUS_BATTLE)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                // Only one under attack: that one goes first. When neither is attacked, both ifs
                // fail and the endurance checks below decide.
                if (a_attack == null && b_attack != null)
                {
                    return 1;
                }
                else if (b_attack == null && a_attack != null)
                {
                    return -1;
                }
            }
           
            // Both entries use the flag config, so one endurance cap serves both sides.
            int cfg_endure = build_a.building_cfg.endure_limit;
            // The proxy gets the stored endurance, its update time, the buff and the config cover
            // value, and returns the current endurance that is compared against the cap.
            int a_endure = App.ProxyMgr.AllianceTerritoryProxy.GetCurrEndsure(cfg_endure, (int)build_a.building_status.endurance, build_a.building_status.enduranceUpdatedAt, build_a.building_status.enduBuffIn10K, build_a.building_cfg.cover);
            int b_endure = App.ProxyMgr.AllianceTerritoryProxy.GetCurrEndsure(cfg_endure, (int)build_b.building_status.endurance, build_b.building_status.enduranceUpdatedAt, build_b.building_status.enduBuffIn10K, build_b.building_cfg.cover);
            // Same group means both damaged or both full; only then do completion and index break
            // the tie.
            if ((a_endure != cfg_endure && b_endure != cfg_endure) || (a_endure == cfg_endure && b_endure == cfg_endure))
            {
                if (a.completed && b.completed)
                {
                    // Higher index sorts first. Example: a.index 4 and b.index 2 give 2 - 4 = -2,
                    // so a is placed first.
                    return (int)(b.index - a.index);
                }
                else if (!a.completed && !b.completed)
                {
                    return (int)(b.index - a.index);
                }
                else if (!a.completed)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else if (a_endure != cfg_endure)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        });
    }

    /// <summary>
    /// Sets the two section titles; called each time the status tab is chosen.
    /// </summary>
    public void UpdateTerritoryStatusStaticData()
    {
        status_title.text = DI18n.T("dialog.territory_buff");
        gift_title.text = DI18n.T("dialog.territory_award");
    }

    /// <summary>
    /// Fills the status rows, claim button, last-season result and both reward groups from one rank
    /// info message, then reloads the status list.
    /// </summary>
    public void UpdateTerritoryStatusDynamicData(RpAllianceTerritoryRankInfo info)
    {
        status_list_data.Clear();
        TerritoryStatusListData d1 = new TerritoryStatusListData();
        d1.data_type = TerritoryStatusListDataType.Status;
        d1.desc = DI18n.T("dialog.territory_area");
        // A rank of 0 counts as unranked, so area, score and rank all show "--".
        d1.value = info.rank == 0 ? "--" : info.area.ToString();
        status_list_data.Add(d1);

        TerritoryStatusListData d2 = new TerritoryStatusListData();
        d2.data_type = TerritoryStatusListDataType.Status;
        d2.desc = DI18n.T("dialog.territory_score");
        d2.value = info.rank == 0 ? "--" : info.score.ToString();
        status_list_data.Add(d2);

        TerritoryStatusListData d3 = new TerritoryStatusListData();
        d3.data_type = TerritoryStatusListDataType.Status;
        d3.desc = DI18n.T("dialog.territory_score_rank");
        d3.value = info.rank == 0 ? "--" : info.rank.ToString();
        status_list_data.Add(d3);

        TerritoryStatusListData d4 = new TerritoryStatusListData();
        d4.data_type = TerritoryStatusListDataType.Buff;
        d4.desc = DI18n.T("dialog.territory_production_rate_food");
        // Buff rows read fractions from the parameter table and show them as percents. Example: a
        // value of 0.15 reads 15%.
        d4.value = (Convert.ToDouble(parameter.GetInstance("territory_food_product_buff").parameter_value) * 100) + "%";
        status_list_data.Add(d4);

        TerritoryStatusListData d5 = new TerritoryStatusListData();
        d5.data_type = TerritoryStatusListDataType.Buff;
        d5.desc = DI18n.T("dialog.territory_production_rate_wood");
        d5.value = (Convert.ToDouble(parameter.GetInstance("territory_wood_product_buff").parameter_value) * 100) + "%";
        status_list_data.Add(d5);

        TerritoryStatusListData d6 = new TerritoryStatusListData();
        d6.data_type = TerritoryStatusListDataType.Buff;
        d6.desc = DI18n.T("dialog.territory_production_rate_silver");
        d6.value = (Convert.ToDouble(parameter.GetInstance("territory_silver_product_buff").parameter_value) * 100) + "%";
        status_list_data.Add(d6);

        TerritoryStatusListData d7 = new TerritoryStatusListData();
        d7.data_type = TerritoryStatusListDataType.Buff;
        d7.desc = DI18n.T("dialog.territory_gather_rate");
        d7.value = (Convert.ToDouble(parameter.GetInstance("territory_gather_speed_buff").parameter_value) * 100) + "%";
        status_list_data.Add(d7);

        TerritoryStatusListData d8 = new TerritoryStatusListData();
        d8.data_type = TerritoryStatusListDataType.Buff;
        d8.desc = DI18n.T("dialog.territory_attack");
        d8.value = (Convert.ToDouble(parameter.GetInstance("territory_attack_pve_buff").parameter_value) * 100) + "%";
        status_list_data.Add(d8);

        TerritoryStatusListData d9 = new TerritoryStatusListData();
        d9.data_type = TerritoryStatusListDataType.Buff;
        d9.desc = DI18n.T("dialog.territory_life");
        d9.value = (Convert.ToDouble(parameter.GetInstance("territory_hp_pve_buff").parameter_value) * 100) + "%";
        status_list_data.Add(d9);

        // The claim button is off once the reward has been claimed.
        if (info.claimed)
        {
            get_btn.isEnabled = false;
            get_label.text = DI18n.T("button.claimed");
        }
        else
        {
            get_btn.isEnabled = true;
            get_label.text = DI18n.T("button.claim");
        }
        // A last rank of 0 means no finished season, so the init message replaces the score and
        // rank block.
        if (info.lastRank == 0)
        {
            Utils.SetActive(last_rank_content, false);
            Utils.SetActive(no_last_rank_label.gameObject, true);
            no_last_rank_label.text = DI18n.T("dialog.territory_init");
        }else
        {
            Utils.SetActive(last_rank_content, true);
            Utils.SetActive(no_last_rank_label.gameObject, false);
            score_label.text = "[C4B596]" + DI18n.T("dialog.territory_final_score") + "[-] [F0C067]" + info.lastScore.ToString() + "[-]";
            rank_label.text = "[C4B596]" + DI18n.T("dialog.territory_final_score_rank") + "[-] [F0C067]" + info.lastRank.ToString() + "[-]";
        }

        gift_group_title1.text = DI18n.T("dialog.territory_award_menber");
        // Picks the reward rows whose rank range holds last season's rank; only the first match is
        // used.
        List<territory_score_reward> datas = territory_score_reward.Find(delegate (territory_score_reward d) {
            if (d.rank_begin <= info.lastRank && d.rank_end >= info.lastRank)
            {
                return true;
            }
            return false;
        });
        // for close the dropitem history display
        for (int n = 0; n < territory_gift_item.Count; n++)
        {
            Utils.SetActive(territory_gift_item[n].gameObject, false);
        }
        territory_score_reward data;
        if (datas != null && datas.Count > 0)
        {
            data = datas[0];
            for (int i = 0; i < data.rank_reward.Length; i++)
            {
                // Icons are made only when more are needed than exist; extras stay hidden by the
                // loop above.
                if (territory_gift_item.Count <= i)
                {
                    GameObject go = GameObject.Instantiate(item_tmp) as GameObject;
                    territory_gift_item.Add(go.GetComponent<DropItem>());
                    Utils.AddChildAndReset(item_solt[i], go);
                }
                Utils.SetActive(territory_gift_item[i].gameObject, true);
                Reward r = new Reward();
                // Table reward entries are turned into Reward values for DropItemVO, which shows
                // the count under the icon.
                r.type = (ItemType)data.rank_reward[i].type;
                r.name = data.rank_reward[i].name;
                r.num = (uint)data.rank_reward[i].count;
                DropItemVO vo = DropItemVO.CreatDropItemVO(r, DropItemVO.DropStyle.CountBelowIcon, true);
                territory_gift_item[i].SetData(vo);
            }
        }

        gift_group_title2.text = DI18n.T("dialog.territory_award_cadre");
        // for close the dropitem history display
        for (int n = 0; n < office_gift_item.Count; n++)
        {
            Utils.SetActive(office_gift_item[n].gameObject, false);
        }
        AllianceTitle member_title = info.title;
        // Only leader, vice leader and officer titles get officer rewards; other members see the
        // not-enough tip.
        if (member_title != AllianceTitle.ALLIANCE_TITLE_LEADER && member_title != AllianceTitle.ALLIANCE_TITLE_VICE_LEADER && member_title != AllianceTitle.ALLIANCE_TITLE_OFFICER)
        {
            Utils.SetActive(no_office_gift_tip.gameObject, true);
            no_office_gift_tip.text = DI18n.T("dialog.territory_award_cadre_level_not_enough");
        }
        else
        {
            if (datas != null && datas.Count > 0)
            {
                data = datas[0];
                List<Reward> reward_data = new List<Reward>();
                // Each title reads its own reward array from the same table row.
                if (member_title == AllianceTitle.ALLIANCE_TITLE_LEADER)
                {
                    for (int i = 0; i < data.leader_rank_reward.Length; i++)
                    {
                        Reward r = new Reward();
                        r.type = (ItemType)data.leader_rank_reward[i].type;
                        r.name = data.leader_rank_reward[i].name;
                        r.num = (uint)data.leader_rank_reward[i].count;
                        reward_data.Add(r);
                    }
                }
                else if (member_title == AllianceTitle.ALLIANCE_TITLE_VICE_LEADER)
                {
                    for (int i = 0; i < data.assistant_leader_rank_reward.Length; i++)
                    {
                        Reward r = new Reward();
                        r.type = (ItemType)data.assistant_leader_rank_reward[i].type;
                        r.name = data.assistant_leader_rank_reward[i].name;
                        r.num = (uint)data.assistant_leader_rank_reward[i].count;
                        reward_data.Add(r);
                    }
                }
                else if (member_title == AllianceTitle.ALLIANCE_TITLE_OFFICER)
                {
                    for (int i = 0; i < data.elite_reward.Length; i++)
                    {
                        Reward r = new Reward();
                        r.type = (ItemType)data.elite_reward[i].type;
                        r.name = data.elite_reward[i].name;
                        r.num = (uint)data.elite_reward[i].count;
                        reward_data.Add(r);
                    }
                }
                // An empty reward array for the title also shows the not-enough tip.
                if (reward_data.Count == 0)
                {
                    Utils.SetActive(no_office_gift_tip.gameObject, true);
                    no_office_gift_tip.text = DI18n.T("dialog.territory_award_cadre_level_not_enough");
                }
                else
                {
                    for (int i = 0; i < reward_data.Count; i++)
                    {
                        if (office_gift_item.Count <= i)
                        {
                            GameObject go = GameObject.Instantiate(item_tmp) as GameObject;
                            office_gift_item.Add(go.GetComponent<DropItem>());
                            // Officer icons go into item_solt from index 3, after the rank reward
                            // slots.
                            Utils.AddChildAndReset(item_solt[i + 3], go);
                        }
                        Utils.SetActive(office_gift_item[i].gameObject, true);
                        DropItemVO vo = DropItemVO.CreatDropItemVO(reward_data[i], DropItemVO.DropStyle.CountBelowIcon, true);
                        office_gift_item[i].SetData(vo);
                    }
                }
            }
            
        }

        // Reloaded after status_list_data is rebuilt, so the list count matches the nine new rows.
        status_list.ReloadData();
        status_list.ResetPosition();
    }

    /// <summary>
    /// Forwards the heartbeat only to rows of the visible tab, so hidden tabs do no work; the
    /// status tab has no timed rows.
    /// </summary>
    public void OnHeartBeat()
    {
        if (building_toggle.value)
        {
            for (int i = 0; i < building_items.Count; i++)
            {
                AllianceBuildingViewItem item = building_items[i];
                item.OnHeartBeat();
            }
        }
        else if (flag_toggle.value)
        {
            for (int i = 0; i < flag_items.Count; i++)
            {
                AllianceFlagViewItem item = flag_items[i];
                item.OnHeartBeat();
            }
        }
        else if (superresource_toggle.value)
        {
            for (int i = 0; i < super_resource_items.Count; i++)
            {
                AllianceSuperResourceItem item = super_resource_items[i];
                item.OnHeartBeat();
            }
        }
    }

    /// <summary>
    /// Installs pooled row handlers: rows come from the pool or a new instance, are bound and
    /// tracked in building_items, and on return are hidden, dropped from tracking and queued.
    /// </summary>
    private void InitBuildingListView()
    {
        building_list.getItemHandler = delegate (int index)
        {
            GameObject item = null;
            if (building_item_poll.Count > 0)
            {
                item = building_item_poll.Dequeue();
            }
            else
            {
                item = GameObject.Instantiate(building_item_temp) as GameObject;
            }
            Utils.SetActive(item, true);
            return item;
        };
        building_list.getItemCountHandler = delegate ()
        {
            return building_data.Count;
        };
        building_list.getItemHeightHandler = delegate (int index)
        {
            return ListItemHeight1;
        };
        building_list.updateItemDataHandler = delegate (GameObject item, int index)
        {
            AllianceBuildingViewItem building_item = item.GetComponent<AllianceBuildingViewItem>();
            // Tracked here so OnHeartBeat reaches every visible row; returnItemHandler takes it
            // back out.
            building_items.Add(building_item);
            // Each row gets the shared lookup so it can show an attack on its own tile.
            building_item.hdlGetAttackMarch = GetAttackMarchInfo;
            building_item.UpdateItem(building_data[index]);
        };
        building_list.returnItemHandler = delegate (GameObject item, int index)
        {
            Utils.SetActive(item, false);
            building_items.Remove(item.GetComponent<AllianceBuildingViewItem>());
            building_item_poll.Enqueue(item);
        };
    }

    /// <summary>
    /// Grid version of the pooled handlers, with a leading add-flag cell while under the flag
    /// limit.
    /// </summary>
    private void InitFlagGridView()
    {
        flag_grid.getItemHandler = delegate (int row, int col)
        {
            GameObject item;
            if (flag_item_poll.Count > 0)
            {
                item = flag_item_poll.Dequeue();
            }
            else
            {
                item = GameObject.Instantiate(flag_item_temp) as GameObject;
            }
            Utils.SetActive(item, true);
            return item;
        };
        // Below the limit one extra cell is added. Example: 3 flags and room for more gives 4
        // cells.
        flag_grid.getItemCountHandler = delegate ()
        {
            if (is_flag_num_reach_limit)
            {
                return flag_data.Count;
            }
            else
            {
                return flag_data.Count + 1;
            }
        };
        flag_grid.returnItemHandler = delegate (GameObject item, int row, int col)
        {
            flag_items.Remove(item.GetComponent<AllianceFlagViewItem>());
            Utils.SetActive(item, false);
            flag_item_poll.Enqueue(item);
        };
        flag_grid.updateItemDataHandler = delegate (GameObject item, int row, int col)
        {
            // Grid position becomes one flat index, which maps to flag_data below.
            int index = flag_grid.RowColToIndex(row, col);
            AllianceFlagViewItem flag_item = item.GetComponent<AllianceFlagViewItem>();
            flag_items.Add(flag_item);
            flag_item.hdlGetAttackMarch = GetAttackMarchInfo;
            // Cell 0 is the add-flag placeholder: flag config, no status.
            if(!is_flag_num_reach_limit && index == 0)
            {
                AllianceBuilding building = new AllianceBuilding();
                building.building_cfg = alliance_building.GetInstance(AllianceFlagName);
                flag_item.UpdateItem(building);
            }
            else if (is_flag_num_reach_limit)
            {
                flag_item.UpdateItem(flag_data[index]);
            }
            else
            {
                // Below the limit the data index is shifted by one for the placeholder. Example:
                // cell 2 shows flag_data[1].
                flag_item.UpdateItem(flag_data[index-1]);
            }
        };
    }
    /// <summary>
    /// Wires the claim hint to the proxy's unclaimed check and installs pooled handlers for the
    /// fixed-height status rows.
    /// </summary>
    private void InitTerritoryStatusListView()
    {
        Utils.SetActive(claimHint.gameObject, true);
        claimHint.hdlActive = delegate ()
        {
            return App.ProxyMgr.AllianceTerritoryProxy.IsTerritoryRankRewardNotClaimed();
        };

        status_list.getItemHandler = delegate (int index)
        {
            GameObject item = null;
            if (status_item_poll.Count > 0)
            {
                item = status_item_poll.Dequeue();
            }
            else
            {
                item = GameObject.Instantiate(status_item_tmp) as GameObject;
            }
            Utils.SetActive(item, true);
            return item;
        };
        status_list.getItemCountHandler = delegate ()
        {
            return status_list_data.Count;
        };
        status_list.getItemHeightHandler = delegate (int index)
        {
            return ListItemHeight2;
        };
        status_list.updateItemDataHandler = delegate (GameObject item, int index)
        {
            AllianceTerritoryStatusItem status_item = item.GetComponent<AllianceTerritoryStatusItem>();
            status_item.UpdateItem(status_list_data[index]);
        };
        status_list.returnItemHandler = delegate (GameObject item, int index)
        {
            Utils.SetActive(item, false);
            status_item_poll.Enqueue(item);
        };
    }

    /// <summary>
    /// Pooled handlers for super resource rows; unlike the other lists these rows are tracked with
    /// Contains checks, so a row bound twice is held only once.
    /// </summary>
    private void InitSuperResourceListView()
    {
        super_resource_list.getItemHandler = delegate (int index)
        {
            GameObject obj = null;
            if (super_resource_pool.Count > 0)
            {
                obj = super_resource_pool.Dequeue();
            }
            else
            {
                obj = GameObject.Instantiate(super_resource_item_temp) as GameObject;
            }
            obj.SetActive(true);
            return obj;
        };

        super_resource_list.getItemHeightHandler = delegate (int index)
        {
            return ListItemHeight1;
        };
        super_resource_list.getItemCountHandler = delegate ()
        {
            return superResourceList.Count;
        };

        super_resource_list.updateItemDataHandler = delegate (GameObject item, int index)
        {
            AllianceSuperResourceItem itemComp = item.GetComponent<AllianceSuperResourceItem>();
            // give the attack march to item
            itemComp.hdlGetAttackMarch = GetAttackMarchInfo;
            itemComp.UpdateItem(superResourceList[index]);

            // A row may be bound again without being returned, so the check stops duplicate
            // heartbeat calls.
            if (!super_resource_items.Contains(itemComp))
            {
                super_resource_items.Add(itemComp);
            }
        };

        super_resource_list.returnItemHandler = delegate (GameObject item, int index)
        {
            item.SetActive(false);
            super_resource_pool.Enqueue(item);

            AllianceSuperResourceItem itemComp = item.GetComponent<AllianceSuperResourceItem>();
            if (super_resource_items.Contains(itemComp))
            {
                super_resource_items.Remove(itemComp);
            }
        };

        // Placeholder text shown by noResourceObj when the list is empty.
        lbNoSuperResource.text = DI18n.T("dialog.super_resource_tile.list_empty");
    }

    /// <summary>
    /// Replaces the stored tiles with the server list and shows the empty placeholder when none
    /// remain. A null message is ignored and the old list stays.
    /// </summary>
    public void UpdateSuperResourceList(RpSuperResourceList resourceList)
    {
        if (resourceList == null)
        {
            return;
        }

        superResourceList.Clear();
        superResourceList.AddRange(resourceList.allianceSuperResources);


        noResourceObj.SetActive(superResourceList.Count <= 0);

        if (superresource_toggle.value)
        {
            // Cleared before reload since every visible row is bound again and re-added.
            super_resource_items.Clear();
            super_resource_list.ReloadData();
            super_resource_list.ResetPosition();
        }
    }

    /// <summary>
    /// Reloads the tab just chosen; the status tab instead sets its titles and asks the proxy for
    /// rank info. Ignored before InitView finishes.
    /// </summary>
    public void OnBtnToggleClicked()
    {
        if (!is_inited)
        {
            return;
        }
        if (building_toggle.value)
        {
            building_list.ReloadData();
            building_list.ResetPosition();
        }
        else if (flag_toggle.value)
        {
            flag_grid.ReloadData();
            flag_grid.ResetPosition();
        }
        else if (territorystatus_toggle.value)
        {
            UpdateTerritoryStatusStaticData();
            App.ProxyMgr.AllianceTerritoryProxy.RequestAllianceTerritoryRankInfo();
        }else if(superresource_toggle.value)
        {
            super_resource_list.ReloadData();
            super_resource_list.ResetPosition();
        }
        // On every tab switch, whichever tab is chosen, the proxy's buildBuildingPos is reset to
        // the player's city coordinate.
        App.ProxyMgr.AllianceTerritoryProxy.buildBuildingPos = App.ProxyMgr.CityProxy.city.Coord();
    }

    public void OnBtnBuildingInfoClicked()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, DI18n.T("hints.alliance_building"));
    }

    public void OnBtnFlagInfoClicked()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, DI18n.T("hints.alliance_flag"));
    }

    /// <summary>
    /// Fills the territory hint with score values from the score table: newbie, advanced and
    /// neutral land, super mines of levels 1 to 7, the flag and the main hall, the last stored
    /// under the alliance_mainbuilding key.
    /// </summary>
    public void OnBtnTerritoryStatusInfoClicked()
    {
        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("newbie_land", alliance_territory_score.GetInstance("newbie_land").territory_building_score);
        args.Add("advanced_land", alliance_territory_score.GetInstance("advanced_land").territory_building_score);
        args.Add("neutrality_land", alliance_territory_score.GetInstance("neutrality_land").territory_building_score);
        args.Add("super_mine_level7", alliance_territory_score.GetInstance("super_mine_level7").territory_building_score);
        args.Add("super_mine_level6", alliance_territory_score.GetInstance("super_mine_level6").territory_building_score);
        args.Add("super_mine_level5", alliance_territory_score.GetInstance("super_mine_level5").territory_building_score);
        args.Add("super_mine_level4", alliance_territory_score.GetInstance("super_mine_level4").territory_building_score);
        args.Add("super_mine_level3", alliance_territory_score.GetInstance("super_mine_level3").territory_building_score);
        args.Add("super_mine_level2", alliance_territory_score.GetInstance("super_mine_level2").territory_building_score);
        args.Add("super_mine_level1", alliance_territory_score.GetInstance("super_mine_level1").territory_building_score);
        args.Add("alliance_flag", alliance_territory_score.GetInstance(AllianceFlagName).territory_building_score);
        args.Add("alliance_mainbuilding", alliance_territory_score.GetInstance("main_hall").territory_building_score);
        App.GUIMgr.OpenDialog(GUIDialogId.CommonInfoTip, DI18n.T("hints.territory", args));
    }

    /// <summary>
    /// Only sends the claim request; the button state is set by UpdateTerritoryStatusDynamicData
    /// from info.claimed.
    /// </summary>
    public void OnBtnTerritoryRewardsClicked()
    {
        App.ProxyMgr.AllianceTerritoryProxy.RequestClaimeAllianceTerritoryRankRewards();
    }
}
