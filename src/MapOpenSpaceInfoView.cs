/*
 * Shows the info popup for an empty map tile: a localized area name, the coordinate text, and an
 * action menu built from the player's camp, level and alliance rights. SetData stores the tile and
 * rebuilds the menu. The menu is pushed to the shared cityInfoMenu on MainChrome, not to a menu
 * owned by this view. Menu entries and buttons call public System.Action fields that the mediator
 * assigns; the view only invokes them, and the share and bookmark buttons skip the call when no
 * handler is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Its ICityInfoView loading coroutine ends at once and AfterOpening does nothing, so the view only
/// hands out its menu template and menu root.
/// </summary>
public class MapOpenSpaceInfoView : GUIView, ICityInfoView
{
    public GameObject menuGo;

    public UILabel spaceName;
    public UILabel coord;

    public CityInfoMenuItem menuItemTemplate;

    public System.Action hdlBookmarkHandler;

    public System.Action hdlRelocateClicked;

    public System.Action hdlBuildTerritoryBuild;
    public System.Action hdlBuildTerritoryFlag;

    MapTileVO vo;

    public Object GetMenuItemTemplate()
    {
        return menuItemTemplate;
    }

    public GameObject GetMenuGo()
    {
        return menuGo;
    }

    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        yield break;
    }

    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {

    }

    /// <summary>
    /// Builds up to three entries: relocate, alliance building and alliance flag. An entry that
    /// fails its check is either left out or added disabled with a translated reason.
    /// </summary>
    private void SetMenuItem()
    {
        List<CityInfoMenu.CityInfoMenuItemInfo> menuItemInfos = new List<CityInfoMenu.CityInfoMenuItemInfo>();

        if (vo != null && GameUtils.IsAnchorableTile(vo))
        {
            bool isEnable = true;
            string limitReason = string.Empty;
            uint level = App.ProxyMgr.PlayerProxy.player.level;
            int campType = (int)App.ProxyMgr.PlayerProxy.player.campType;
            // Relocation to another camp's tile is refused unless that tile is neutral.
            if (!vo.IsSameCamp(campType) && !vo.IsSameCamp(proto_structs.CampType.CAMP_TYPE_NEUTRAL))
            {
                isEnable = false;
                limitReason = DI18n.T("dialog.move_city.other_camp");
            }
            else
            {
                int limitLevel = 0;
                int tileLevel = vo.level;
                // The high-area check runs after the neutral one and overwrites limitLevel, so a
                // level-1 tile always uses the move_to_high_area level. A tile of the player's own
                // camp whose level is not 1 keeps a limit of 0 and is never level-blocked. For
                // example, with unlock levels 10 and 15, a level-12 player can move to a neutral
                // tile of level 2 but not to one of level 1.
                if (vo.IsSameCamp(proto_structs.CampType.CAMP_TYPE_NEUTRAL))
                {
                    limitLevel = App.GDSMgr.Getfunction_unlock("move_to_neutral_area").player_level;
                }
                if (tileLevel == 1)
                {
                    limitLevel = App.GDSMgr.Getfunction_unlock("move_to_high_area").player_level;
                }
                if (level < limitLevel)
                {
                    isEnable = false;
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    param.Add("player_level", limitLevel);
                    limitReason = DI18n.T("dialog.move_city.level_limit", param);
                }
            }
            menuItemInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.relocate", "icon_btn_teleport", null, hdlRelocateClicked, "MoveCityButton", isEnable, null, limitReason));
        }

        // alliance territory
        if (App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            // build build territory
            if (App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.build_territory_build))
            {
                menuItemInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.alliance_building", "icon_btn_alliance_build", null,
                    hdlBuildTerritoryBuild, null, true, null, string.Empty));
            }
            // build flag
            if (App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.build_territory_flag))
            {
                // The flag entry stays enabled only while the alliance's current flag count is
                // below flag_count for its alliance level. At or above that count, the entry is
                // shown disabled with no handler and a reach-max reason.
                if (App.ProxyMgr.AllianceTerritoryProxy.GetAllianceFlagCount() < GDSKit.alliance.GetInstance((int)App.ProxyMgr.AllianceProxy.allianceInfo.level).flag_count)
                {
                    menuItemInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.alliance_flag", "icon_btn_alliance_flag", null,
                        hdlBuildTerritoryFlag, null, true, null, string.Empty));
                }
                else
                {
                    menuItemInfos.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.alliance_flag", "icon_btn_alliance_flag", null,
                        null, null, false, null, DI18n.T("dialog.alliance_flag.reach_max")));
                }
            }
        }

        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuItemInfos);
    }

    public void SetData(MapTileVO vo)
    {
        this.vo = vo;
        SetMenuItem();

        coord.text = vo.coord.ToString();

        // Neutral tiles take the center name; otherwise the camp picks a direction name, and a
        // camp value outside the four cases leaves the label text as it was.
        if (vo.IsNeutral())
        {
            spaceName.text = DI18n.T("common.center_tile_name");
        }
        else
        {
            switch (vo.campType)
            {
                case proto_structs.CampType.CAMP_TYPE_N:
                    spaceName.text = DI18n.T("common.north_tile_name");
                    break;
                case proto_structs.CampType.CAMP_TYPE_W:
                    spaceName.text = DI18n.T("common.west_tile_name");
                    break;
                case proto_structs.CampType.CAMP_TYPE_S:
                    spaceName.text = DI18n.T("common.south_tile_name");
                    break;
                case proto_structs.CampType.CAMP_TYPE_E:
                    spaceName.text = DI18n.T("common.east_tile_name");
                    break;
            }
        }
    }

    /// <summary>
    /// Assigned by the mediator; OnBtnShareCoordClicked forwards the button press to it.
    /// </summary>
    public System.Action hdlOnShareCoordClicked;

    public void OnBtnShareCoordClicked()
    {
        if (hdlOnShareCoordClicked != null)
        {
            hdlOnShareCoordClicked();
        }
    }

    public System.Action hdlBookMarkClick;

    public void OnBtnBookMarkClick()
    {
        if (hdlBookMarkClick != null)
        {
            hdlBookMarkClick();
        }
    }
}
