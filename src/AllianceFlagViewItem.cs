/*
 * Drives one alliance flag row from a building config and its optional status. UpdateItem shows a
 * title and description when nothing is built; otherwise it shows the alliance banner,
 * coordinates, garrison count, incoming attack state, construction progress and endurance.
 * OnHeartBeat, called from outside, refreshes the time-based parts using fields cached by
 * UpdateItem, so UpdateItem must run first. The buttons start a build or focus the flag's tile on
 * the map, and clicking the item opens the info dialog.
 */
using UnityEngine;
using proto_structs;
using System;

public class AllianceFlagViewItem : MonoBehaviour {

    public GameObject new_build_ctrl;
    public UILabel new_build_label;
    public UILabel new_desc_label;

    public GameObject status_ctrl;
    public AllianceBanner banner;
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


    /// <summary>
    /// Set by UpdateItem; OnHeartBeat and the build and goto handlers dereference it without a null
    /// check.
    /// </summary>
    private AllianceTerritoryView.AllianceBuilding building;

    /// <summary>
    /// Stops UpdateEndurance recomputing once the limit is reached; cleared on each UpdateItem.
    /// </summary>
    private bool is_endurance_full = false;

    public delegate MarchInfo GetAttackMarch(uint x, uint y);
    /// <summary>
    /// Supplied by the owner to find the march heading for a tile; when null, attackinfo is not
    /// looked up.
    /// </summary>
    public GetAttackMarch hdlGetAttackMarch;
    /// <summary>
    /// Not cleared in UpdateItem, only overwritten when the delegate is set and a status exists.
    /// </summary>
    private MarchInfo attackinfo = null;

    /// <summary>
    /// UpdateAttackMarch refreshes the countdown only in the Marching phase.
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

        if (building.building_status == null) {
            Utils.SetActive(new_build_ctrl, true);
            Utils.SetActive(status_ctrl, false);
            // Localization keys are built from the building name, e.g.
            // "alliance_building.<name>.title" and ".desc".
            new_build_label.text = DI18n.T("alliance_building." + building.building_cfg.alliance_building_name + ".title");
            new_desc_label.text = DI18n.T("alliance_building." + building.building_cfg.alliance_building_name + ".desc");

        } else {
            if (hdlGetAttackMarch != null) {
                attackinfo = hdlGetAttackMarch((uint)building.building_status.x, (uint)building.building_status.y);
            }

            Utils.SetActive(new_build_ctrl, false);
            Utils.SetActive(status_ctrl, true);

            // The banner always uses the alliance's own flag string, not data from the building.
            banner.SetFlagStr(App.ProxyMgr.AllianceProxy.allianceInfo.flag);

            coord_label.text = "[u](" + building.building_status.x.ToString() + "," + building.building_status.y.ToString() + ")[/u]";
            int limit = building.building_cfg.garrison_limit;
            int num = (int)building.building_status.reinCount;
            // Example limit 10: num 4 shows "4" in numMinColor and "/10" in numMaxColor; num 10
            // tints all of "10/10" numMaxColor.
            if (num < limit) {
                army_num_label.text = Utils.Color2NGUIPrefix(numMinColor) + num.ToString() + "[-]" + Utils.Color2NGUIPrefix(numMaxColor) + "/" + limit.ToString() + "[-]";
            } else {
                army_num_label.text = Utils.Color2NGUIPrefix(numMaxColor) + num.ToString() + "/" + limit.ToString() + "[-]";
            }

            // Other marchStatus values fall through every branch and leave the panels unchanged.
            if (attackinfo == null) {
                attack_march_status = AttackMarchStatus.None;
                Utils.SetActive(warning_ctrl, false);
                Utils.SetActive(battle_ctrl, false);
            } else if (attackinfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING) {
                attack_march_status = AttackMarchStatus.Marching;
                Utils.SetActive(warning_ctrl, true);
                Utils.SetActive(battle_ctrl, false);
                // Fills the countdown immediately rather than waiting for the next heartbeat.
                UpdateAttackMarch();
            } else if (attackinfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE) {
                attack_march_status = AttackMarchStatus.Battle;
                Utils.SetActive(warning_ctrl, false);
                Utils.SetActive(battle_ctrl, true);
                battle_label.text = DI18n.T("dialog.alliance_building.under_attack");
            }

            // The build progress bar is shown only before completion; the durability bar is always
            // shown.
            if (building.building_status.completed) {
                Utils.SetActive(build_progress.gameObject, false);
                Utils.SetActive(durability_progerss.gameObject, true);
                UpdateEndurance();
            } else {
                Utils.SetActive(build_progress.gameObject, true);
                Utils.SetActive(durability_progerss.gameObject, true);
                UpdateBuildProgerss();
                UpdateEndurance();
            }
        }
    }

    /// <summary>
    /// Nothing is time-based for an unbuilt flag, so it returns early.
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
        int time = App.ProxyMgr.AllianceTerritoryProxy.GetCompleteBuildNeedTime(limit, construction, constructionUpdatedAt, conBuffIn10K);
        float percent = App.ProxyMgr.AllianceTerritoryProxy.GetCompletePercent(limit, construction, constructionUpdatedAt, conBuffIn10K);
        // The bar is set to 1 minus the proxy's percent, e.g. a percent of 0.6 gives 0.4.
        build_progress.value = 1 - percent;
        build_progress_label.text = TimeFormatter.FormatH2M2S2Trim(time);
    }

    private void UpdateEndurance() {
        if (is_endurance_full) {
            return;
        }
        int endureLimit = building.building_cfg.endure_limit;
        int enduranceRecoverPerHour = building.building_cfg.endure_recover;
        int endureCurrent = App.ProxyMgr.AllianceTerritoryProxy.GetCurrEndsure(endureLimit,
        (int)building.building_status.endurance, building.building_status.enduranceUpdatedAt, building.building_status.enduBuffIn10K, enduranceRecoverPerHour);

        // Example: current 800 of 1000 gives bar 0.2, label "800/1000" and ratio 0.8, which is
        // green.
        durability_progerss.value = 1 - (float)endureCurrent / (float)endureLimit;
        durability_progerss_label.text = endureCurrent.ToString() + "/" + endureLimit.ToString();
        SetEnduranceBarColor((float)endureCurrent / endureLimit);
        // Equality is checked exactly, so the flag is set only when the extrapolated value hits
        // the limit.
        if (endureCurrent == endureLimit) {
            is_endurance_full = true;
        }
    }

    private void SetEnduranceBarColor(float percentage) {
        // Above 0.7 is green, above 0.3 up to 0.7 is yellow, and 0.3 or below is red.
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
            // Seconds until arrival, clamped at 0 so a due march shows zero instead of a negative
            // time.
            int last_time = (int)(attackinfo.jobParams.endAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime);
            if (last_time < 0) {
                last_time = 0;
            }
            warning_label.text = "[fa7800]" + DI18n.T("dialog.alliance_building.attack_arrive") + "[-]" + TimeFormatter.FormatH2M2S2Trim(last_time);
        }
    }

    /// <summary>
    /// Both branches target the player's city coordinate: outside the map through a scene switch,
    /// inside it through a camera move and a start-build event carrying the name.
    /// </summary>
    public void OnBtnBuildClicked() {
        if (!App.SceneMgr.IsInMapScene) {
            SceneMap.EnterArg args = new SceneMap.EnterArg();
            args.action = SceneMap.EnterArg.Action.BuildTerritoryOnTile;
            args.territoryBuildName = building.building_cfg.alliance_building_name;
            args.coord = App.ProxyMgr.CityProxy.city.Coord();
            GameUtils.SwitchToMapScene(args);
        } else {
            Coord coord = App.ProxyMgr.CityProxy.city.Coord();
            MapView.Current.MoveTo(coord);
            Tupple<string, Coord> tupple = new Tupple<string, Coord>();
            tupple.Item1 = building.building_cfg.alliance_building_name;
            tupple.Item2 = coord;
            App.EventMgr.Post(EventId.AllianceTerritoryStartBuild, tupple);
        }
        App.GUIMgr.MainChrome.CloseEventMenu();
    }

    /// <summary>
    /// At Lod1 the map zooms to Lod0 first and highlights in the callback. Outside the map, the
    /// menu closes and the tile is highlighted only after the scene switch completes.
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
            GameUtils.SwitchToMapScene(args, null, delegate { App.GUIMgr.MainChrome.CloseEventMenu(); MapView.Current.ShowHighLight(coord); });
        }
    }

    public void OnItemClicked() {
        // Returns early before UpdateItem has assigned an entry, so the dialog never receives
        // null.
        if (building == null) {
            return;
        }
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceBuildingInfoDialog, building);
    }
}
