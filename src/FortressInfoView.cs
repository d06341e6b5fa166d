/*
 * Shows the info panel for a border fortress map tile: its name, occupying camp, occupation
 * progress, time left in the round, buff, and the menu buttons for stationing, attacking or
 * spectating. InitData sets the defaults and the occupation length. SetFortressInfo takes the
 * server's FrontierFortress, picks one of four layouts from whether the round has begun and
 * whether a non-neutral camp holds the fortress, and rebuilds the menu. OnHeartBeat later
 * refreshes only the time texts and the progress of the stored fortress. The ICityInfoView members
 * let the city menu host this view and place the march time label under its buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class FortressInfoView : GUIView, ICityInfoView {
    // tip
    public TooltipBtn tipBtn;
    // menu item
    public CityInfoMenuItem menuItemTemp;
    public GameObject menuGo;
    //安全区的图标及框
    public UISprite sprCamp;
    public UISprite sprIcon;
    public GameObject sprFrame;
    //被占领时的状态
    public GameObject occInfoObj;
    public GameObject notOccInfoObj;
    public UISprite sprProgressFront;
    public UIProgressBar progressBar;
    public UILabel lbOccCurrTime;
    public UILabel lbOccTotalTime;
    public UILabel lbOccCampInfo;
    public UILabel lbOccCampInfoTip;
    public UILabel lbOccRemindTime;
    public UILabel lbNotOccCampInfo;
    public UILabel lbNotOccCampInfoTip;
    public UILabel lbNotOccRemindTime;
    //buff 相关
    public UILabel lbBuffTitle;
    public UISprite sprBuffIcon;
    public UILabel lbBuffName;
    public UILabel lbBuffDesc;
    // march team time
    public UILabel lbMarchTime;
    public GameObject marchTimeLbBg;
    public GUIAnchor marchBgAnchor;

    public Color myCampProgressColor;
    public Color otherCampProgressColor;
    public Color myCampTexColor;
    public Color otherCampTexColor;
    public Color timePrefixColor;
    public Color timeStrColor;
    public Color notOccTexColor;
    public Color campNameColor;
    public Color normalBuffDescColor;
    public Color finishBuffDescColor;

    // delegates
    public Action defenseHandle;
    public Action spectatorHandle;
    public Action attackHandle;
    public System.Action hdlOnShareCoordClicked = null;
    public System.Action hdlBtnBookmarkClicked = null;

    //data
    private FrontierFortress fortressInfo = null;
    /// <summary>
    /// The map tile given to InitData; GetMarchFortressCount uses its coordinate to identify this
    /// fortress when counting squads.
    /// </summary>
    private MapTileVO vo = null;
    private string fortressId = string.Empty;
    /// <summary>
    /// -1 means the value has not been read yet; LevelLimit fills it on first use.
    /// </summary>
    private int levelLimit = -1;
    /// <summary>
    /// Cache for GetFortressName; once set, it is returned by every later call.
    /// </summary>
    private string _fortressName = string.Empty;
    /// <summary>
    /// Occupation length in seconds, 1200 by default. InitData replaces it from the
    /// "fortress_occupied_time" parameter, which is read as minutes.
    /// </summary>
    private ulong maxOccTime = 20 * 60;

    private bool isOccupied = false;

    /// <summary>
    /// The player level needed for the station or attack button. It is read once from the
    /// "fortress_level_limit" parameter and is 1 when that parameter is absent.
    /// </summary>
    private int LevelLimit {
        get {
            if (levelLimit < 0) {
                if (GDSKit.parameter.HasInstance("fortress_level_limit")) {
                    levelLimit = Convert.ToInt32(GDSKit.parameter.GetInstance("fortress_level_limit").parameter_value);
                } else {
                    levelLimit = 1;
                }
            }

            return levelLimit;
        }
    }

    /// <summary>
    /// Must run before SetFortressInfo, because it stores the tile whose id names the fortress and
    /// sets the maxOccTime that the progress bar divides by. The view starts in the unoccupied
    /// layout with the neutral icon.
    /// </summary>
    public void InitData(MapTileVO vo) {
        this.vo = vo;
        fortressId = this.vo.GetStrongholdGDS().tile_id;
        //set default info 

        occInfoObj.SetActive(false);
        notOccInfoObj.SetActive(true);
        sprIcon.gameObject.SetActive(true);
        sprFrame.SetActive(true);
        sprCamp.gameObject.SetActive(false);
        tipBtn.msg = DI18n.T("hints.border_fortress.tile");

        if (GDSKit.parameter.HasInstance("fortress_occupied_time")) {
            // The parameter is in minutes, so a value of 30 gives 1800 seconds.
            maxOccTime = Convert.ToUInt64(GDSKit.parameter.GetInstance("fortress_occupied_time").parameter_value) * 60;
        }

        lbOccTotalTime.text = TimeFormatter.FormatH2M2S2Trim((int)maxOccTime);

        // Installs a plain station and spectator menu; RefreshMenuItem replaces it once fortress
        // data arrives.
        SetMenuItems();

    }

    private void SetMenuItems() {
        List<CityInfoMenu.CityInfoMenuItemInfo> menuItemInfoList = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        menuItemInfoList.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.station", "icon_btn_defense", null, defenseHandle));
        menuItemInfoList.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, spectatorHandle));
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuItemInfoList);
    }

    private void SetProgressValue(float value) {
        progressBar.value = value;
    }

    /// <summary>
    /// 服务器召唤 为了实现实时显示
    /// </summary>
    public void OnHeartBeat(object param) {
        // Does nothing until SetFortressInfo has stored a fortress. The occupied branch only
        // rewrites texts and progress, relying on SetFortressInfo having already shown the
        // occupied panel. The neutral branch re-selects the unoccupied panel itself.
        if (fortressInfo != null) {
            if (fortressInfo.roundBegin) {
                if (fortressInfo.takenBy != CampType.CAMP_TYPE_NEUTRAL) {
                    //进度条
                    int remindTime = Math.Abs((int)(fortressInfo.roundTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime));
                    // Math.Abs keeps the shown time non-negative even after roundTime has passed:
                    // roundTime 1000 with server time 940 shows 60 seconds.
                    string remindTimeStr = TimeFormatter.FormatH2M2S2Trim(remindTime);
                    remindTimeStr = Utils.Color2NGUIPrefix(timeStrColor) + remindTimeStr;
                    // Time held is server time minus ffTakenAt, and the bar shows that over
                    // maxOccTime: 600 seconds held out of 1200 gives 0.5.
                    int occTime = Math.Abs((int)(App.ProxyMgr.ApplicationProxy.CurrentServerTime - fortressInfo.ffTakenAt));
                    progressBar.value = occTime / (float)maxOccTime;
                    lbOccCurrTime.text = TimeFormatter.FormatH2M2S2Trim(occTime);

                    string endIn = DI18n.T("border_fortress.tile.end_in");
                    endIn = Utils.Color2NGUIPrefix(timePrefixColor) + endIn;
                    lbOccRemindTime.text = endIn + remindTimeStr;

                } else {//处于 无占领者的独立状态
                    occInfoObj.SetActive(false);
                    notOccInfoObj.SetActive(true);

                    string endIn = DI18n.T("border_fortress.tile.end_in");
                    endIn = Utils.Color2NGUIPrefix(timePrefixColor) + endIn;
                    int remindTime = Math.Abs((int)(fortressInfo.roundTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime));
                    string remindTimeStr = TimeFormatter.FormatH2M2S2Trim(remindTime);
                    remindTimeStr = Utils.Color2NGUIPrefix(timeStrColor) + remindTimeStr;
                    lbNotOccRemindTime.text = endIn + remindTimeStr;
                }
            } else {//只显示roundTime
                // Before the round begins, roundTime is shown as a countdown to the start.
                int remindTime = Math.Abs((int)(fortressInfo.roundTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime));
                string remindTimeStr = TimeFormatter.FormatH2M2S2Trim(remindTime);
                remindTimeStr = Utils.Color2NGUIPrefix(timeStrColor) + remindTimeStr;

                string startIn = DI18n.T("border_fortress.tile.start_in");
                startIn = Utils.Color2NGUIPrefix(timePrefixColor) + startIn;

                lbNotOccRemindTime.text = startIn + remindTimeStr;
            }
        }
    }

    /// <summary>
    /// 设置buff的名字 描述 icon等等具体的buff信息
    /// </summary>
    /// <param name="fortressTitle">Fortress tile identifier.</param>
    private void SetBuffItem(string fortressTitle) {
        lbBuffTitle.text = DI18n.T("border_fortress.tile.buff.title");

        // Without a border_fortress_rule entry, only the title is set; the name, description and
        // icon keep their previous values.
        var GDS = GDSKit.border_fortress_rule.GetInstance(fortressTitle);
        if (GDS == null) {
            return;
        }
        // The table value is multiplied by 100 before substitution, so 0.15 is passed as 15.
        float buffValue = GDSKit.buff_table.GetInstance(GDS.buff_id).buff_value * 100;
        var param = new Dictionary<string, object>();
        param.Add("buff_value", buffValue);

        string desc = DI18n.T("border_fortress." + fortressTitle + ".buff.desc", param);

        lbBuffDesc.text = desc;
        lbBuffName.text = DI18n.T("border_fortress." + fortressTitle + ".buff.name");
        sprBuffIcon.spriteName = GDS.buff_icon;
    }

    /// <summary>
    /// 后端推送fortressInfo信息
    /// </summary>
    /// <param name="fortress">Fortress.</param>
    public void SetFortressInfo(FrontierFortress fortress) {
        // A null fortress leaves both the view and the stored fortressInfo unchanged.
        if (fortress == null) {
            return;
        }
        fortressInfo = fortress;
        // The player's camp decides whether an occupier is shown in the own-camp colours or the
        // other-camp colours.
        var ownerCamp = App.ProxyMgr.PlayerProxy.player.campType;

        //先根据是否roundBegin确定是否显示progress 然后根据是否有占领方确定是否
        if (fortress.roundBegin) {               
            lbBuffDesc.color = normalBuffDescColor;

            // Occupied during a round: the camp emblem replaces the neutral icon, the progress
            // panel shows, and its bar takes the camp colour.
            if (fortress.takenBy != CampType.CAMP_TYPE_NEUTRAL) {
                string txtColorPre = string.Empty;

                sprIcon.gameObject.SetActive(false);
                sprCamp.gameObject.SetActive(true);
                sprCamp.spriteName = GetCampSprName(fortress.takenBy);

                if (ownerCamp == fortress.takenBy) {
                    sprProgressFront.color = myCampProgressColor;
                    txtColorPre = Utils.Color2NGUIPrefix(myCampTexColor);
                } else {
                    sprProgressFront.color = otherCampProgressColor;
                    txtColorPre = Utils.Color2NGUIPrefix(otherCampTexColor);
                }


                occInfoObj.SetActive(true);
                notOccInfoObj.SetActive(false);
                //进度条
                int remindTime = Math.Abs((int)(fortress.roundTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime));
                string remindTimeStr = TimeFormatter.FormatH2M2S2Trim(remindTime);
                remindTimeStr = Utils.Color2NGUIPrefix(timeStrColor) + remindTimeStr;
                int occTime = Math.Abs((int)(App.ProxyMgr.ApplicationProxy.CurrentServerTime - fortress.ffTakenAt));
                progressBar.value = occTime / (float)maxOccTime;
                lbOccCurrTime.text = Utils.Color2NGUIPrefix(timeStrColor) + TimeFormatter.FormatH2M2S2Trim(occTime);

                string endIn = DI18n.T("border_fortress.tile.end_in");
                endIn = Utils.Color2NGUIPrefix(timePrefixColor) + endIn;
                lbOccRemindTime.text = endIn + remindTimeStr;

                var param = new Dictionary<string, object>();
                // The camp's display name is looked up by the camp's numeric value, as
                // "common.camp" followed by the number.
                param.Add("campName", DI18n.T("common.camp" + ((int)fortress.takenBy).ToString()));
                string campName = txtColorPre + DI18n.T("border_fortress.tile.occupied", param);

                lbOccCampInfo.text = GetFortressName(fortressId);
                lbOccCampInfoTip.text = campName;

            } else {//显示empty 没有campIcon 不显示进度条
                // Neutral during a round: the neutral icon shows, the progress panel is hidden,
                // and only the time to round end appears.
                sprIcon.gameObject.SetActive(true);
                sprCamp.gameObject.SetActive(false);
                occInfoObj.SetActive(false);
                notOccInfoObj.SetActive(true);

                lbNotOccCampInfo.text = GetFortressName(fortressId);
                lbNotOccCampInfoTip.text = Utils.Color2NGUIPrefix(notOccTexColor) + DI18n.T("border_fortress.tile.unoccupied");

                string endIn = DI18n.T("border_fortress.tile.end_in");
                endIn = Utils.Color2NGUIPrefix(timePrefixColor) + endIn;

                int remindTime = Math.Abs((int)(fortress.roundTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime));
                string remindTimeStr = TimeFormatter.FormatH2M2S2Trim(remindTime);
                remindTimeStr = Utils.Color2NGUIPrefix(timeStrColor) + remindTimeStr;


                lbNotOccRemindTime.text = endIn + remindTimeStr;
            }

        } else {//没有roundBegin时，不显示progress 且visible为false 则占领方不让显示 并且 只显示 roundEnd（start）time
            // Outside a round the progress panel is always hidden, and the countdown runs to the
            // next round start.
            occInfoObj.SetActive(false);
            notOccInfoObj.SetActive(true);

            // An occupier between rounds keeps its emblem and camp text, and the buff description
            // switches to finishBuffDescColor.
            if (fortress.takenBy != CampType.CAMP_TYPE_NEUTRAL) {

                var param = new Dictionary<string, object>();
                param.Add("campName", DI18n.T("common.camp" + ((int)fortress.takenBy).ToString()));
                string txtColorPre = string.Empty;
                if (ownerCamp == fortress.takenBy) {
                    txtColorPre = Utils.Color2NGUIPrefix(myCampTexColor);
                } else {
                    txtColorPre = Utils.Color2NGUIPrefix(otherCampTexColor);
                }

                string campName = txtColorPre + DI18n.T("border_fortress.tile.occupied", param);

                string fortressName = GetFortressName(fortressId);

                lbNotOccCampInfo.text = fortressName;
                lbNotOccCampInfoTip.text = campName;
                sprCamp.gameObject.SetActive(true);
                sprCamp.spriteName = GetCampSprName(fortress.takenBy);
                sprIcon.gameObject.SetActive(false);
                lbBuffDesc.color = finishBuffDescColor;
            } else {
                lbNotOccCampInfo.text = GetFortressName(fortressId);
                lbNotOccCampInfoTip.text = Utils.Color2NGUIPrefix(notOccTexColor) + DI18n.T("border_fortress.tile.unoccupied");
                sprCamp.gameObject.SetActive(false);
                sprIcon.gameObject.SetActive(true);
                lbBuffDesc.color = normalBuffDescColor;
            }

            int remindTime = Math.Abs((int)(fortress.roundTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime));
            string remindTimeStr = TimeFormatter.FormatH2M2S2Trim(remindTime);
            remindTimeStr = Utils.Color2NGUIPrefix(timeStrColor) + remindTimeStr;
            string startIn = DI18n.T("border_fortress.tile.start_in");
            startIn = Utils.Color2NGUIPrefix(timePrefixColor) + startIn;

            lbNotOccRemindTime.text = startIn + remindTimeStr;
        }

        if (fortress != null) {
            RefreshMenuItem(fortress);
        }
    }
        
    /// <summary>
    /// Shows the buff for a fortress tile id together with an unoccupied placeholder and no
    /// remaining time.
    /// </summary>
    public void SetFortressBaseInfo(string fortressTile) {
        SetBuffItem(fortressTile);
        occInfoObj.SetActive(false);
        notOccInfoObj.SetActive(true);
        lbNotOccCampInfo.text = DI18n.T("border_fortress.tile.unoccupied");
        lbNotOccRemindTime.text = string.Empty;
    }

    private void OnClickTip(GameObject go) {
        App.GUIMgr.OpenConfirmation(DI18n.T("hints.border_fortress.tile"));
    }

    public void OnBtnShareCoordClicked() {
        if (hdlOnShareCoordClicked != null)
            hdlOnShareCoordClicked();
    }

    public void OnBookMarkClick() {
        if (hdlBtnBookmarkClicked != null)
            hdlBtnBookmarkClicked();
    }

    /// <summary>
    /// 刷新菜单栏状态
    /// </summary>
    /// <param name="fortress">Fortress.</param>
    private void RefreshMenuItem(FrontierFortress fortress) {
        // Rebuilds the two menu entries from the fortress state and replaces the city menu's items
        // with them.
        List<CityInfoMenu.CityInfoMenuItemInfo> menuItemInfoList = new List<CityInfoMenu.CityInfoMenuItemInfo>();

        bool canAttackByLevel = (int)App.ProxyMgr.PlayerProxy.player.level >= LevelLimit;
        bool fortressBegin = fortress.roundBegin;

        //看看tile的状态
        var mapInfo = App.ProxyMgr.MapProxy.GetTile(fortress.ffPos.x, fortress.ffPos.y) as MapTileVO;
        // The player may act only on fortresses that BorderFortressProxy reports as belonging to
        // their camp, checked through the tile at ffPos. A missing or non-stronghold tile counts
        // as not theirs.
        bool isMyCampFortress = false;
        if (mapInfo != null) {
            if (mapInfo.type == MapTileType.Stronghold) {
                isMyCampFortress = BorderFortressProxy.IsMyCampFortress(mapInfo.GetStrongholdGDS().tile_id);
            }
        }

        string cityButtonName = "button.station";
        string icon = "icon_btn_defense";
        var workingCamp = App.ProxyMgr.PlayerProxy.player.campType;
        var toggleFunc = defenseHandle;
        // The first button becomes attack only when a camp other than the player's, and not
        // neutral, holds the fortress. An own-camp or neutral fortress gets station.
        if (fortress.takenBy != CampType.CAMP_TYPE_NEUTRAL
            && fortress.takenBy != workingCamp) {
            cityButtonName = "button.attack";
            icon = "icon_btn_attack";
            toggleFunc = attackHandle;
        }
        // Hint priority is the camp restriction first, then the level restriction, otherwise a
        // single space. When every condition for acting holds and squads are marching here, the
        // squad count replaces the hint.
        string hintMsg = " ";
        if (!isMyCampFortress) {
            hintMsg = DI18n.T("border_fortress.tile.camp_lim");
        } else if (!canAttackByLevel) {
            var param = new Dictionary<string, object>();
            param.Add("fortress_level_limit", LevelLimit.ToString());
            hintMsg = DI18n.T("border_fortress.warfare.level_lim", param);

        }

        if (fortressBegin && canAttackByLevel && isMyCampFortress) {
            int count = GetMarchFortressCount();
            if (count > 0) {
                var param = new Dictionary<string, object>();
                param.Add("my_squads_num", count);
                hintMsg = DI18n.T("border_fortress.tile.my_squads", param);
            }
        }

        // The flag passed after the handler is true only when the round has begun, the player
        // meets LevelLimit and the fortress belongs to their camp. The spectator entry gets only
        // roundBegin.
        CityInfoMenu.CityInfoMenuItemInfo menuItemDefense1 = new CityInfoMenu.CityInfoMenuItemInfo(
            cityButtonName,
            icon, null, toggleFunc,
            null, (canAttackByLevel && fortressBegin && isMyCampFortress),
            null, hintMsg);
        CityInfoMenu.CityInfoMenuItemInfo menuItemDefense2 = new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, spectatorHandle,
                                                                                                   null, fortressBegin, null, string.Empty);
        menuItemInfoList.Add(menuItemDefense1);
        menuItemInfoList.Add(menuItemDefense2);

        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuItemInfoList);
    }

    /// <summary>
    /// Counts the player's non-idle march teams whose march starts or ends at this view's tile
    /// coordinate. It returns 0 before InitData has set vo.
    /// </summary>
    private int GetMarchFortressCount() {
        //find in march squad

        var marchTeamList = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
        int count = 0;
        for (int i = 0; i < marchTeamList.Count; ++i) {
            var marchTeam = marchTeamList[i];
            var march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(marchTeam.marchTeamId);
            if (march != null) {
                if (IsFortressCoord(march.src) || IsFortressCoord(march.dst)) {
                    if (marchTeam.status != MarchTeamStatus.TEAM_IDLE) {
                        if (vo != null) {
                            if (march.src.Equals(vo.coord) || march.dst.Equals(vo.coord)) {
                                count++;
                            }
                        }
                    }
                }
            }
        }
        return count;
    }

    private string GetCampSprName(CampType camp) {
        // A camp value of 2 gives "login_camp2".
        return "login_camp" + ((int)camp).ToString();
    }

    private bool IsFortressCoord(Coord c) {
        var tile = App.ProxyMgr.MapProxy.GetTile(c);
        if (tile != null) {
            if (tile.type == MapTileType.Stronghold) {
                return true;
            }
        }
        return false;
    }

    #region ICityInfoView
    public UnityEngine.Object GetMenuItemTemplate() {
        return menuItemTemp;
    }

    public UnityEngine.GameObject GetMenuGo() {
        return menuGo;
    }

    /// <summary>
    /// Re-applies the stored fortress so that the layout, times and menu reflect the current server
    /// time and state.
    /// </summary>
    public void UpdateSelf() {
        if (fortressInfo != null) {
            SetFortressInfo(fortressInfo);
        }
    }

    public void SetMarchTime(string time) {
        // A null or empty time hides the label and its background, though the label text is still
        // set.
        lbMarchTime.gameObject.SetActive(!string.IsNullOrEmpty(time));
        marchTimeLbBg.SetActive(!string.IsNullOrEmpty(time));
        lbMarchTime.text = DI18n.T("common.march_time") + time;
        if (!string.IsNullOrEmpty(time)) {
            // The background is made 40 units wider than the label text.
            marchBgAnchor.width = lbMarchTime.width + 40;
            marchBgAnchor.SetDirty();
            marchBgAnchor.UpdateToAnchor();
            marchBgAnchor.ForceUpdateLayouts(false);
        }
    }

    /// <summary>
    /// There is no sub-view to load, so the coroutine ends at once.
    /// </summary>
    public IEnumerator LoadSubBuildingInfoViewCor() {
        yield break;
    }

    /// <summary>
    /// Places the march time label under the city menu. The offset is item height times (menuCount
    /// - 1) plus the menu interval times (menuCount - 2). With item height 80, interval 10 and 3
    /// items, the offset is 170 and the label sits at (118, -158).
    /// </summary>
    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount) {
        if (lbMarchTime == null)
            return;
        
        var anchor = lbMarchTime.GetComponent<GUIAnchor>();
        anchor.ParentAnchor = cityMenuAnchor;
        float itemHeight = menuItemTemp.GetComponent<GUIAnchor>().Height;
        float space = itemHeight * (menuCount - 1) + App.GUIMgr.MainChrome.cityInfoMenu.menuInterval * (menuCount - 2);
        var pos = new Vector2(118, 12 - space);
        anchor.Position = pos;
    }
    #endregion

    /// <summary>
    /// Builds the coloured name from the tile id on the first call and caches it. An empty id
    /// returns empty text without touching the cache.
    /// </summary>
    private string GetFortressName(string fortressTile) {
        if(string.IsNullOrEmpty(fortressTile)) {
            return string.Empty;
        }
        if(string.IsNullOrEmpty(_fortressName)) {
            _fortressName = DI18n.T("border_fortress." + fortressTile + ".name");
            _fortressName = Utils.Color2NGUIPrefix(campNameColor) + _fortressName;
        }
        return _fortressName;
    }

}
