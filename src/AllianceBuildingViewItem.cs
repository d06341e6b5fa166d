/*
 * Drives one row of the alliance territory list from a building config plus its optional server
 * status. UpdateItem picks the new-build panel when there is no status, with a build button and
 * fund cost or a reason building is blocked. Otherwise it picks the status panel with coordinates,
 * garrison counts, incoming attack state, construction progress and endurance. OnHeartBeat, called
 * from outside, then refreshes only the time-driven parts from state cached by UpdateItem, so
 * UpdateItem must run first. The buttons either move the map camera or switch to the map scene to
 * start building or focus the tile, and the icon opens an info dialog.
 */
using UnityEngine;
using proto_structs;
using System;
using System.Collections.Generic;

public class AllianceBuildingViewItem : MonoBehaviour {

    public UILabel building_name;
    public LoadTexture building_tex;

    public GameObject new_build_ctrl;
    public GameObject build_btn;
    public GameObject cost_icon;
    public UILabel build_label;
    public UILabel cost_label;
    public UILabel no_competence_label;

    public GameObject status_ctrl;
    public UILabel coord_label;
    public UILabel army_num_label;
    public GameObject warning_ctrl;
    public UILabel warning_label;
    public GameObject battle_ctrl;
    public UILabel battle_label;
    public UIProgressBar build_progress;
    public UILabel build_progress_label;
    public UIProgressBar durability_progerss;
    public UILabel durability_progerss_label;
    public UISprite durability_bar;
    public Color numMinColor;
    public Color numMaxColor;
    public GameObject battle_fill;
    public GameObject attack_bg;

    public GameObject armyPoolObj;
    public UILabel lbArmyPool;

    /// <summary>
    /// Entry cached by UpdateItem; OnHeartBeat and the click handlers dereference it, so calling
    /// them before UpdateItem throws.
    /// </summary>
    private AllianceTerritoryView.AllianceBuilding building;
    /// <summary>
    /// Set once endurance reaches its limit so UpdateEndurance stops recomputing; UpdateItem clears
    /// it.
    /// </summary>
    private bool is_endurance_full = false;

    public delegate MarchInfo GetAttackMarch(uint x, uint y);
    /// <summary>
    /// Supplied by the owner to find the march attacking a tile; if left null no attack state is
    /// ever shown.
    /// </summary>
    public GetAttackMarch hdlGetAttackMarch;
    private MarchInfo attackinfo = null;

    /// <summary>
    /// Cached march phase; UpdateAttackMarch only does work while it is Marching.
    /// </summary>
    private AttackMarchStatus attack_march_status = AttackMarchStatus.None;
    private enum AttackMarchStatus {
        None,
        Marching,
        Battle
    }

    public void UpdateItem(AllianceTerritoryView.AllianceBuilding _building) {
        building = _building;
        is_endurance_full = false;
        attackinfo = null;

        // Computed once and used only for the army pool label and its visibility.
        var isStrongHold = App.ProxyMgr.AllianceTerritoryProxy.IsStrongHoldType(_building.building_cfg.alliance_building_name);

        building_name.text = DI18n.T("alliance_building." + building.building_cfg.alliance_building_name + ".title");
        // Every type 3 building shares the stronghold texture; other types use a texture named
        // after the building.
        if (_building.building_cfg.alliance_building_type != 3) {
            building_tex.spriteName = "icon_alliance_" + building.building_cfg.alliance_building_name;
        } else {
            building_tex.spriteName = "icon_alliance_stronghold";
        }

        // Hidden by default and shown only when building is not allowed, carrying the reason.
        Utils.SetActive(no_competence_label.gameObject, false);

        if (building.building_status == null) {
            Utils.SetActive(new_build_ctrl, true);
            Utils.SetActive(status_ctrl, false);
            Utils.SetActive(battle_fill, false);
            Utils.SetActive(attack_bg, false);

            int need_level = _building.building_cfg.level_need;
            int alliance_level = (int)App.ProxyMgr.AllianceProxy.allianceInfo.level;
            // Example: level_need 5 with alliance level 4 gives level_ok false and a message
            // asking for alliance level 5.
            bool level_ok = need_level <= alliance_level;

            bool leader2 = App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.build_territory_build);

            bool can_build = false;
            string no_competence_msg = string.Empty;

            // For the main hall the level message is chosen before the permission message. For
            // strongholds a finished main hall is checked first, then level, then permission. Any
            // other building type keeps can_build false with an empty message.
            if (App.ProxyMgr.AllianceTerritoryProxy.IsMainHall(_building.building_cfg.alliance_building_name)) {
                can_build = leader2 && level_ok;
                if(!level_ok) {
                    Dictionary<string,object> arg = new Dictionary<string, object>();
                    arg.Add("alliance_level", need_level.ToString());
                    no_competence_msg = DI18n.T("dialog.alliance_building.need_alliance_level", arg);
                } else if(!leader2) {
                    no_competence_msg = DI18n.T("dialog.alliance_flag.leader2_build");
                }
            } else if (App.ProxyMgr.AllianceTerritoryProxy.IsStrongHoldType(_building.building_cfg.alliance_building_name)) {
                var main_hall = App.ProxyMgr.AllianceTerritoryProxy.GetTerritoryStatusByType("main_hall");
                var need_main_hall = main_hall != null && App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(main_hall, GDSKit.alliance_building.GetInstance("main_hall"));
                can_build = need_main_hall && level_ok && leader2;
                if(!need_main_hall) {
                    no_competence_msg = DI18n.T("dialog.alliance_building.need_main_hall");
                } else if(!level_ok) {
                    Dictionary<string,object> arg = new Dictionary<string, object>();
                    arg.Add("alliance_level", need_level.ToString());
                    no_competence_msg = DI18n.T("dialog.alliance_building.need_alliance_level", arg);
                } else if(!leader2) {
                    no_competence_msg = DI18n.T("dialog.alliance_flag.leader2_build");
                }
            }
            if (can_build) {
                Utils.SetActive(build_btn, true);
                Utils.SetActive(cost_icon, true);
                build_label.text = DI18n.T("button.build");
                cost_label.text = building.building_cfg.need_fund.ToString();
            } else {
                Utils.SetActive(no_competence_label.gameObject, true);
                Utils.SetActive(build_btn, false);
                Utils.SetActive(cost_icon, false);
                no_competence_label.text = no_competence_msg;
            }
        } else {
            if (hdlGetAttackMarch != null) {
                // Status coordinates are cast to uint to match the delegate signature.
                attackinfo = hdlGetAttackMarch((uint)building.building_status.x, (uint)building.building_status.y);
            }

            Utils.SetActive(new_build_ctrl, false);
            Utils.SetActive(status_ctrl, true);

            // NGUI underline markup around the coordinates, e.g. x 12, y 34 gives
            // "[u](12,34)[/u]".
            coord_label.text = "[u](" + building.building_status.x.ToString() + "," + building.building_status.y.ToString() + ")[/u]";
            int limit = building.building_cfg.garrison_limit;
            int num = (int)building.building_status.reinCount;
            // Example limit 5: num 3 shows "3" in numMinColor and "/5" in numMaxColor. num 5 or
            // more shows the whole "5/5" in numMaxColor.
            if (num < limit) {
                army_num_label.text = Utils.Color2NGUIPrefix(numMinColor) + num.ToString() + "[-]" + Utils.Color2NGUIPrefix(numMaxColor) + "/" + limit.ToString() + "[-]";
            } else {
                army_num_label.text = Utils.Color2NGUIPrefix(numMaxColor) + num.ToString() + "/" + limit.ToString() + "[-]";
            }

            if(isStrongHold) {
                // Stronghold army pool: armies summed over the stronghold against a single
                // proxy-wide limit, coloured the same way as the garrison count.
                int current = App.ProxyMgr.AllianceTerritoryProxy.CountTotalStrongHoldArmyNum(_building.building_status.stronghold);
                int maxLimit = App.ProxyMgr.AllianceTerritoryProxy.GetStrongHoldGarrisonArmLimit();
                if (current < maxLimit) {
                    lbArmyPool.text = Utils.Color2NGUIPrefix(numMinColor) + current.ToString() + "[-]" + Utils.Color2NGUIPrefix(numMaxColor) + "/" + maxLimit.ToString() + "[-]";
                } else {
                    lbArmyPool.text = Utils.Color2NGUIPrefix(numMaxColor) + current.ToString() + "/" + maxLimit.ToString() + "[-]";
                }
            }

            // Only None, Marching and Battle are handled; any other marchStatus leaves the attack
            // panels and the cached phase as they were.
            if (attackinfo == null) {
                attack_march_status = AttackMarchStatus.None;
                Utils.SetActive(warning_ctrl, false);
                Utils.SetActive(battle_ctrl, false);
                Utils.SetActive(battle_fill, false);
                Utils.SetActive(attack_bg, false);
            } else if (attackinfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING) {
                attack_march_status = AttackMarchStatus.Marching;
                Utils.SetActive(warning_ctrl, true);
                Utils.SetActive(battle_ctrl, false);
                Utils.SetActive(battle_fill, false);
                Utils.SetActive(attack_bg, false);
                // Called at once so the countdown is visible before the first heartbeat.
                UpdateAttackMarch();
            } else if (attackinfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE) {
                attack_march_status = AttackMarchStatus.Battle;
                Utils.SetActive(warning_ctrl, false);
                Utils.SetActive(battle_ctrl, true);
                Utils.SetActive(battle_fill, true);
                Utils.SetActive(attack_bg, true);
                battle_label.text = DI18n.T("dialog.alliance_building.under_attack");
            }

            // A completed building shows only the durability bar plus the army pool for
            // strongholds. One under construction shows both bars and never the army pool.
            if (building.building_status.completed) {
                Utils.SetActive(build_progress.gameObject, false);
                Utils.SetActive(durability_progerss.gameObject, true);
                Utils.SetActive(armyPoolObj, isStrongHold);
                UpdateEndurance();
            } else {
                Utils.SetActive(build_progress.gameObject, true);
                Utils.SetActive(durability_progerss.gameObject, true);
                UpdateBuildProgerss();
                UpdateEndurance();
                Utils.SetActive(armyPoolObj, false);
            }
        }
    }

    /// <summary>
    /// Per-tick refresh. Rows without a status have nothing time-based, and build progress is
    /// recomputed only until completion.
    /// </summary>
    public void OnHeartBeat() {
        if (building.building_status == null) {
            return;
        }
        if (!building.building_status.completed) {
            UpdateBuildProgerss();
        }
        UpdateEndurance();
        UpdateAttackMarch();
    }

    private void UpdateBuildProgerss() {
        float limit = building.building_cfg.cocon_limit;
        float construction = building.building_status.construction;
        long constructionUpdatedAt = building.building_status.constructionUpdatedAt;
        float conBuffIn10K = building.building_status.conBuffIn10K;
        // The proxy derives remaining time and percent from the construction snapshot, its update
        // time and the buff value, so the bar moves without new server data.
        int time = App.ProxyMgr.AllianceTerritoryProxy.GetCompleteBuildNeedTime(limit, construction, constructionUpdatedAt, conBuffIn10K);
        float percent = App.ProxyMgr.AllianceTerritoryProxy.GetCompletePercent(limit, construction, constructionUpdatedAt, conBuffIn10K);
        // The bar is filled with 1 minus the proxy's percent, e.g. 0.25 gives 0.75.
        build_progress.value = 1 - percent;
        build_progress_label.text = TimeFormatter.FormatH2M2S2Trim(time);
    }

    private void UpdateEndurance() {
        if (is_endurance_full) {
            return;
        }
        int endureLimit = building.building_cfg.endure_limit;
        int enduranceRecoverPerHour = building.building_cfg.endure_recover;
        // Current endurance is extrapolated from the stored value, its update time, the buff and
        // the hourly recovery from config.
        int endureCurrent = App.ProxyMgr.AllianceTerritoryProxy.GetCurrEndsure(endureLimit,
        (int)building.building_status.endurance, building.building_status.enduranceUpdatedAt, building.building_status.enduBuffIn10K, enduranceRecoverPerHour);

        // Example: current 300, limit 1000 gives bar 0.7, label "300/1000" and colour ratio 0.3,
        // which is red.
        durability_progerss.value = 1 - (float)endureCurrent / (float)endureLimit;
        durability_progerss_label.text = endureCurrent.ToString() + "/" + endureLimit.ToString();
        SetEnduranceBarColor((float)endureCurrent / endureLimit);
        // After this, drops in endurance reach the bar only through the next UpdateItem, which
        // clears the flag.
        if (endureCurrent == endureLimit) {
            is_endurance_full = true;
        }
    }

    private void SetEnduranceBarColor(float percentage) {
        // Ratio above 0.7 is green, above 0.3 up to 0.7 is yellow, and 0.3 or below is red; a NaN
        // ratio matches no branch and keeps the old colour.
        if (percentage > 0.7f) {
            durability_bar.color = Utils.GetProgressGreenColor();
        } else if (percentage > 0.3f && percentage <= 0.7f) {
            durability_bar.color = Utils.GetProgressYellowColor();
        } else if (percentage <= 0.3f) {
            durability_bar.color = Utils.GetProgressRedColor();
        }
    }

    private void UpdateAttackMarch() {
        if (attack_march_status == AttackMarchStatus.Marching) {
            // Seconds left is the march end time minus server time, clamped at 0 once the march is
            // due; e.g. endAt 1000 at time 940 gives 60.
            int last_time = (int)(attackinfo.jobParams.endAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime);
            if (last_time < 0) {
                last_time = 0;
            }
            // Only the localized prefix is tinted; the time text keeps the label colour.
            warning_label.text = "[fa7800]" + DI18n.T("dialog.alliance_building.attack_arrive") + "[-]" + TimeFormatter.FormatH2M2S2Trim(last_time);
        }
    }

    /// <summary>
    /// Outside the map, the map scene is entered with a build action for this building, centred on
    /// the player's city. Inside the map, the camera moves to the proxy's build position and a
    /// start-build event carries the name and coordinate. Both paths close the event menu.
    /// </summary>
    public void OnBtnBuildClicked() {
        if (!App.SceneMgr.IsInMapScene) {
            SceneMap.EnterArg args = new SceneMap.EnterArg();
            args.action = SceneMap.EnterArg.Action.BuildTerritoryOnTile;
            args.territoryBuildName = building.building_cfg.alliance_building_name;
            args.coord =  App.ProxyMgr.CityProxy.city.Coord();
            GameUtils.SwitchToMapScene(args);
        } else {
            Coord coord = App.ProxyMgr.AllianceTerritoryProxy.buildBuildingPos;
            MapView.Current.MoveTo(coord);
            Tupple<string, Coord> tupple = new Tupple<string, Coord>();
            tupple.Item1 = building.building_cfg.alliance_building_name;
            tupple.Item2 = coord;
            App.EventMgr.Post(EventId.AllianceTerritoryStartBuild, tupple);
        }
        App.GUIMgr.MainChrome.CloseEventMenu();
    }

    /// <summary>
    /// Requires a status entry for its coordinates. At Lod1 the map first switches to Lod0, closing
    /// the menu and highlighting in the callback. Outside the map the menu closes before the scene
    /// switch and the highlight runs after loading.
    /// </summary>
    public void OnBtnGotoClicked() {
        Coord coord = new Coord((int)building.building_status.x, (int)building.building_status.y);
        if (App.SceneMgr.IsInMapScene) {
            if (MapView.Current.State == MapView.LodState.Lod1) {
                MapView.Current.SwithToLod0ByCoord(coord, () => {
                    App.GUIMgr.MainChrome.CloseEventMenu();
                    MapView.Current.ShowHighLight(coord);
                });
            } else {
                MapView.Current.MoveTo(coord);
                App.GUIMgr.MainChrome.CloseEventMenu();
                MapView.Current.ShowHighLight(coord);
            }
        } else {
            SceneMap.EnterArg args = new SceneMap.EnterArg();
            args.action = SceneMap.EnterArg.Action.FocusOnTile;
            args.coord = coord;
            App.GUIMgr.MainChrome.CloseEventMenu();
            GameUtils.SwitchToMapScene(args, null, () => {
                MapView.Current.ShowHighLight(coord);
            });
        }
    }

    public void OnIconClick() {
        // Opens the info dialog with the whole cached entry, config and status together.
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceBuildingInfoDialog, building);
    }
}
