/*
 * Fills the map info panel for a super resource tile and keeps it current.
 * SetData(MapSuperResource) stores the server data and looks up the tile record and its config. It
 * then fills the icon, name, coordinates, alliance banner, the resource amount, speed or
 * countdown, and the warning labels, in that order. SetResourceInfo also stores the team that
 * GetSelfMineTeam returns in myMineteam, and OnHeartBeat reads that state to advance the progress
 * bar and the recovery countdown. March time, sharing and bookmarking are passed to handler
 * delegates assigned from outside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;
using System.Collections;

public class MapSuperResourceView : GUIView, ICityInfoView
{
    public CityInfoMenuItem menuItemTemp;
    public GameObject menuGo;
    public UILabel lbMarchTime;
    public UILabel lbResourceName;
    public UISprite sprResourceIcon;
    public AllianceBanner allianceBanner;
    public UIProgressBar progressBar;
    public GameObject progressObj;
    public UILabel lbProgress;
    public TooltipBtn tipBtn;
    public UILabel lbCoord;
    public UILabel lbAllianceInfo;
    public UIButton btnShare;
    public GameObject bgBackgroud;
    public GameObject normalBackgroud;
    public GameObject allianceInfo;
    public GameObject resourceSpeedGroup;
    public GameObject resourceNumGroup;
    public SuperResourceInfoItem resourceGather;
    public SuperResourceInfoItem resourceSpeed;
    public SuperResourceInfoItem resourceNum;
    public GUIAnchor marchBgAnchor;
    public GameObject objDisableGroup; 
    public UILabel lbWarnTipsLable;
    public float warnTipsGap;
    /// <summary>
    /// Pool of warning labels: the first entry is lbWarnTipsLable itself, clones are appended when
    /// more messages are needed, entries are never removed, and any unused ones are hidden.
    /// </summary>
    private List<UILabel> warnTipsList = new List<UILabel>();

	proto_structs.MapSuperResource mapData;
	MapTileVO tileVo;
	GDSKit.super_resource_tile resourceConf;

	public System.Action setMarchTimeHandler;
    public System.Action shareHandler;
	/// <summary>
	/// UpdateProgress reads this flag together with myMineteam, so both must be set to the same
	/// state by SetResourceInfo.
	/// </summary>
	bool progressIsShow = false;
	/// <summary>
	/// Non-null only when the tile's alliance matches the player's, GetSelfMineTeam returned a team
	/// and resources remain.
	/// </summary>
	SuperResourceTileOwner myMineteam;
	SuperResourceInfoItem refreshInfoItem;
    /// <summary>
    /// Stored by SetSelectTeam; SetSpeed uses it to show a speed preview only while myMineteam is
    /// null.
    /// </summary>
    MarchTeam _mySelectTeam;

    public System.Action bookmarkHdler;

    public UnityEngine.Object GetMenuItemTemplate()
    {
        return menuItemTemp;
    }

    public GameObject GetMenuGo()
    {
        return menuGo;
    }

    /// <summary>
    /// Ends at once; this view has no sub-building info to load.
    /// </summary>
    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        yield break;
    }

    /// <summary>
    /// Places the march time label just below the open menu list, then refreshes its text through
    /// the handler.
    /// </summary>
    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
        if (lbMarchTime == null) return;

        GUIAnchor labelAnchor = lbMarchTime.GetComponent<GUIAnchor>();
        labelAnchor.ParentAnchor = cityMenuAnchor;
        float menuHeight = menuItemTemp.GetComponent<GUIAnchor>().Height;
        // Total height of the stacked menu items plus the gaps between them, e.g. item height 50,
        // 3 items, interval 10 gives 50*3 + 10*2 = 170, so the label sits at y = 12 - 170 = -158.
        float menusHeight = menuHeight * menuCount + App.GUIMgr.MainChrome.cityInfoMenu.menuInterval * (menuCount - 1);
        labelAnchor.Position = new Vector2(118f, 12f - menusHeight);

        RefreshMarchTime();
    }

    public void SetData(proto_structs.MapSuperResource mapData)
    {
        this.mapData = mapData;
        if (this.mapData == null)
            return;

        // resourceConf must be set here, before SetTileName, SetResourceInfo and SetSpeed read it;
        // it is keyed by the tile's resource level and the tile's camp1.
        this.tileVo = App.ProxyMgr.MapProxy.GetTile(new Coord((int)mapData.x, (int)mapData.y));
        resourceConf = GDSKit.super_resource_tile.GetInstance((int)mapData.resourceLevel, (int)tileVo.camp1);

        SetResourceIcon(this.mapData.resourceType);
        SetTileName();
        
        SetCoord(this.mapData.x, this.mapData.y);
        SetAllianceInfo(this.mapData.allianceName, this.mapData.allianceFlag, this.mapData.allianceTag);

        SetResourceInfo();

        SetWarnInfo();
    }

    /// <summary>
    /// Only swaps the tile and config, keyed by pveLevel rather than resourceLevel; mapData and the
    /// labels are left as they are.
    /// </summary>
    public void SetData(MapTileVO vo)
    {
        if (vo == null)
            return;
        tileVo = vo;
        resourceConf = GDSKit.super_resource_tile.GetInstance(tileVo.pveLevel, (int)tileVo.camp1);
    }

    public void Init()
    {
        this.tipBtn.msg = DI18n.T("hints.super_resource_tile");
    }

    public void SetMarchTime(string tmStr)
    {
        if (string.IsNullOrEmpty(tmStr))
        {
            lbMarchTime.gameObject.SetActive(false);
        }
        else
        {
            lbMarchTime.gameObject.SetActive(true);
            lbMarchTime.text = tmStr;
            // The background is sized to the label's width plus 40 before the anchor is laid out
            // again.
            this.marchBgAnchor.Width = this.lbMarchTime.width + 40;
            this.marchBgAnchor.SetDirty();
            this.marchBgAnchor.ForceUpdateLayouts();
            this.marchBgAnchor.UpdateToAnchor();
        }
    }

    public void RefreshAllMenus(List<CityInfoMenu.CityInfoMenuItemInfo> menus)
    {
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menus);
    }

    private void SetResourceIcon(ResourceType ty)
    {
        this.sprResourceIcon.spriteName = MapPrefabDef.GetResourceTileIcon(ty);
    }

    private void SetAllianceInfo(string allianceNmae, string allianceFlag, string allianceTag)
    {
        // If any of the name, flag or tag is empty, the tile is treated as unheld: the banner is
        // hidden and the plain background is shown.
        if (string.IsNullOrEmpty(allianceNmae) || string.IsNullOrEmpty(allianceFlag) || string.IsNullOrEmpty(allianceTag))
        {
            allianceBanner.gameObject.SetActive(false);
            this.lbAllianceInfo.text = string.Empty;
            bgBackgroud.SetActive(false);
            normalBackgroud.SetActive(true);
            return;
        }

        bgBackgroud.SetActive(true);
        normalBackgroud.SetActive(false);
        allianceBanner.gameObject.SetActive(true);
        allianceBanner.SetFlagStr(allianceFlag);
        // E.g. tag "ABC" and name "Foo" display as "[ABC]Foo".
        this.lbAllianceInfo.text = "[" + allianceTag + "]" + allianceNmae;
    }

    private void SetTileName()
    {
        if (resourceConf == null)
        {
            this.lbResourceName.text = string.Empty;
        }
        else
        {
            this.lbResourceName.text = DI18n.T("super_resource_tile." + this.resourceConf.super_resource_tile_name + ".name");
        }
    }

    private void SetCoord(uint x, uint y)
    {
        this.lbCoord.text = "(" + x.ToString() + "," + y.ToString() + ")";
    }

    /// <summary>
    /// Picks which group to show: resourceSpeedGroup pairs the amount with either the gather speed
    /// or a recovery countdown, while resourceNumGroup shows the amount alone.
    /// </summary>
    void SetResourceInfo()
    {
        if (mapData == null)
            return;

        string allianceId = mapData.allianceId;
        int remainNum = App.ProxyMgr.SuperResourceProxy.GetResourceRemaindNum(mapData);
        if (!App.ProxyMgr.AllianceProxy.IsSameAlliance(allianceId))
        {
            myMineteam = null;
            // Depleted tile held by others or by no one: a countdown is shown if a refresh time is
            // set, otherwise only the zero amount.
            if (remainNum <= 0)
            {
                if (mapData.refreshAt > 0)
                {
                    resourceSpeedGroup.SetActive(true);
                    resourceNumGroup.SetActive(false);
                    resourceGather.SetResourceNum((int)mapData.resourceType, remainNum);

                    // Seconds until refresh, e.g. refreshAt 1000 and server time 940 give 60; a
                    // time already past clamps to 0.
                    int recoverTime = (int)mapData.refreshAt - (int)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
                    if (recoverTime <= 0)
                        recoverTime = 0;
                    resourceSpeed.SetResourceRecoverTime(recoverTime);
                }
                else
                {
                    resourceSpeedGroup.SetActive(false);
                    resourceNumGroup.SetActive(true);
                    resourceNum.SetResourceNum((int)mapData.resourceType, remainNum);
                }
            }
            else
            {
                // An unheld tile with resources shows the base speed (myMineteam is null here); a
                // tile held by another alliance shows only its amount.
                if (string.IsNullOrEmpty(allianceId))
                {
                    resourceSpeedGroup.SetActive(true);
                    resourceNumGroup.SetActive(false);
                    resourceGather.SetResourceNum((int)mapData.resourceType, remainNum);
                    SetSpeed(this.resourceSpeed, myMineteam, resourceConf);
                }
                else
                {
                    resourceSpeedGroup.SetActive(false);
                    resourceNumGroup.SetActive(true);
                    resourceNum.SetResourceNum((int)mapData.resourceType, remainNum);
                }
            }
            progressObj.SetActive(false);
            progressIsShow = false;
        }
        else
        {
            // The viewer's alliance holds the tile: the progress bar appears only if the player
            // has a team mining it and resources remain.
            SuperResourceTileOwner mineTeam = App.ProxyMgr.SuperResourceProxy.GetSelfMineTeam(mapData);

            if (mineTeam != null && remainNum > 0)
            {
                progressObj.SetActive(true);
                progressIsShow = true;
                myMineteam = mineTeam;
            }
            else
            {
                progressObj.SetActive(false);
                progressIsShow = false;
                myMineteam = null;
            }

            resourceSpeedGroup.SetActive(true);
            resourceNumGroup.SetActive(false);
            resourceGather.SetResourceNum((int)mapData.resourceType, remainNum);
            if (remainNum > 0)
            {
                SetSpeed(this.resourceSpeed, myMineteam, resourceConf);
            }
            else
            {
                // Depleted with no refresh time: fall back to the amount-only group instead of a
                // countdown.
                if (mapData.refreshAt <= 0)
                {
                    resourceSpeedGroup.SetActive(false);
                    resourceNumGroup.SetActive(true);
                    resourceNum.SetResourceNum((int)mapData.resourceType, remainNum);
                }
                else
                {
                    int recoverTime = (int)mapData.refreshAt - (int)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
                    if (recoverTime <= 0)
                        recoverTime = 0;
                    resourceSpeed.SetResourceRecoverTime(recoverTime);
                }
            }
        }
    }

    /// <summary>
    /// The disabled overlay stays hidden only when the player's alliance holds the tile and the
    /// player meets the level needed; otherwise one message is listed for each unmet condition.
    /// </summary>
    public void SetWarnInfo()
    {
        if (this.mapData == null)
        {
            Utils.SetActive(this.objDisableGroup, false);
            return;
        }

        bool isOwner = App.ProxyMgr.AllianceProxy.HasAlliance() &&
            App.ProxyMgr.AllianceProxy.IsSameAlliance(this.mapData.allianceId);

        bool isEnableLevel = false;
        // The level requirement comes from the config entry for this resourceLevel and
        // resourceType.
        GDSKit.super_resource_tile gdsshare = GDSKit.super_resource_tile.GetInstance((int)this.mapData.resourceLevel, (int)this.mapData.resourceType);
        isEnableLevel = App.ProxyMgr.PlayerProxy.player.level >= gdsshare.need_playerlv;

        if (isEnableLevel && isOwner)
        {
            Utils.SetActive(this.objDisableGroup, false);
            return;
        }

        Utils.SetActive(this.objDisableGroup, true);
        List<string> warnMsgList = new List<string>();
        if (isOwner == false)
        {
            warnMsgList.Add(DI18n.T("dialog.super_resource_tile.not_occupied_yet"));
        }
        if (isEnableLevel == false)
        {
            var param = new Dictionary<string, object>();
            param.Add("player_level", gdsshare.need_playerlv.ToString());
            warnMsgList.Add(DI18n.T("dialog.resource_tile.level_limit", param));
        }
        if (warnTipsList.Count == 0)
        {
            warnTipsList.Add(this.lbWarnTipsLable);
        }
        // Clones only the shortfall, e.g. 2 messages with a pool of 1 adds one clone; a pool that
        // is already large enough adds none.
        for (int index = warnMsgList.Count - warnTipsList.Count; index > 0; index--)
        {
            UILabel lb = (UILabel)GameObject.Instantiate(this.lbWarnTipsLable);
            Utils.AddChildAndReset(this.objDisableGroup, lb.gameObject);
            warnTipsList.Add(lb);
        }
        Vector3 startPoint = this.lbWarnTipsLable.transform.localPosition;
        float x = startPoint.x;
        float y = startPoint.y;
        float offsetY = 0;
        // Stacks the labels downward from the template's position, each one lower by the previous
        // label's height plus warnTipsGap, e.g. heights of 20 and a gap of 5 put the second label
        // at y - 25.
        for (int index = 0; index < warnTipsList.Count; index++)
        {
            UILabel lb = warnTipsList[index];
            if (index < warnMsgList.Count)
            {
                Transform trans = lb.transform;
                trans.gameObject.SetActive(true);
                trans.localPosition = new Vector3(x, y - offsetY, 0);
                lb.text = warnMsgList[index];
                offsetY += lb.height;
                offsetY += this.warnTipsGap;
                continue;
            }
            warnTipsList[index].gameObject.SetActive(false);
        }
    }

    public void SetSelectTeam(MarchTeam mySelectTeam)
    {
        _mySelectTeam = mySelectTeam;
    }

    /// <summary>
    /// Recomputes the speed preview only when resources remain, the player has no mining team and a
    /// team is selected; it passes the null myMineteam so SetSpeed takes its preview path.
    /// </summary>
    public void RefreshTeamMineSpeed()
    {
        if (this.mapData == null)
            return;

        int remainNum = App.ProxyMgr.SuperResourceProxy.GetResourceRemaindNum(this.mapData);
        if (remainNum <= 0)
            return;

        if (myMineteam == null)
        {
            if (this._mySelectTeam != null)
            {
                SetSpeed(this.resourceSpeed, myMineteam, resourceConf);
            }
        }

    }

    /// <summary>
    /// Passes item the base collect_speed and, as a third value, the extra above it, which is 0
    /// when no team is involved.
    /// </summary>
    void SetSpeed(SuperResourceInfoItem item, SuperResourceTileOwner minePlayer, GDSKit.super_resource_tile tileConf)
    {
        if (this.mapData == null)
            return;

        bool useBuff = false;
        double bufferPercent;
        bool hasAlliance = App.ProxyMgr.AllianceProxy.HasAlliance();
        // The territory buff counts only when the player's alliance id equals the tile's alliance
        // id.
        if (hasAlliance)
            useBuff = App.ProxyMgr.PlayerProxy.player.allianceId.Equals(mapData.allianceId);

        bufferPercent = System.Convert.ToDouble(GDSKit.parameter.GetInstance("territory_gather_speed_buff").parameter_value);
        if (useBuff == false)
        {
            bufferPercent = 0;
        }

        if (minePlayer == null)
        {
            if (this._mySelectTeam == null)
            {
                //走正常逻辑
                item.SetReourceSpeed((int)this.mapData.resourceType, tileConf.collect_speed, 0);
            }
            else
            {
                // Preview for the selected team, e.g. gatherSpeedEffect 0.2, buff 0.1 and
                // collect_speed 100 give (0.2+0.1+1)*100 = 130, so 30 is passed as the extra.
                double speedPerMin = (this._mySelectTeam.gatherSpeedEffect + bufferPercent + 1) * tileConf.collect_speed;
                item.SetReourceSpeed((int)mapData.resourceType, tileConf.collect_speed, (int)speedPerMin - tileConf.collect_speed);
            }
        }
        else
        {
            // A team already mining uses its own gatherSpeedEffect scaled by 60 and rounded up,
            // e.g. 2.5 becomes 150, and the extra is 150 minus collect_speed.
            int totalSpeed = (int)System.Math.Ceiling(minePlayer.gatherSpeedEffect * 60);
            item.SetReourceSpeed((int)mapData.resourceType, tileConf.collect_speed, totalSpeed - tileConf.collect_speed);
        }
    }

    void RefreshResourceNum()
    {
        if (refreshInfoItem != null && mapData != null)
        {
            int remainNum = App.ProxyMgr.SuperResourceProxy.GetResourceRemaindNum(mapData);
            refreshInfoItem.SetResourceNum((int)mapData.resourceType, remainNum);
        }
    }

    /// <summary>
    /// Called periodically to update the live parts of the panel; both steps return early when
    /// there is nothing to show.
    /// </summary>
    public void OnHeartBeat()
    {
        UpdateProgress();
        UpdateRecoverTime();
    }

    void UpdateProgress()
    {
        if (!progressIsShow || myMineteam == null)
            return;

        // The bar shows the fraction still to gather, e.g. 30 of 120 displays "30/120" with the
        // bar at 1 - 0.25 = 0.75; canCollect of 0 or less clears the bar and the label instead of
        // dividing.
        int currentNum = App.ProxyMgr.SuperResourceProxy.CountPlayerGatherNum(myMineteam, resourceConf);
        int allNum = (int)myMineteam.canCollect;
        if (allNum <= 0)
        {
            progressBar.value = 0;
            lbProgress.text = string.Empty;
        }
        else
        {
            lbProgress.text = currentNum.ToString() + "/" + allNum.ToString();
            progressBar.value = 1 - (float)currentNum / (float)allNum;
        }
    }

    void UpdateRecoverTime()
    {
        if (mapData == null)
            return;

        int remainNum = App.ProxyMgr.SuperResourceProxy.GetResourceRemaindNum(mapData);
        // Uses the same condition as SetResourceInfo for showing the countdown, so only a depleted
        // tile with a refresh time is updated.
        if(remainNum <= 0 && mapData.refreshAt > 0)
        {
            int recoverTime = (int)mapData.refreshAt - (int)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            if (recoverTime <= 0)
                recoverTime = 0;
            resourceSpeed.SetResourceRecoverTime(recoverTime);
        }
    }

    public void RefreshMarchTime()
    {
		// The handler, not this view, supplies the march time string, normally through
		// SetMarchTime; with no handler nothing changes.
		if(this.setMarchTimeHandler != null)
		{
            this.setMarchTimeHandler();
		}
    }

    public void OnShareClick()
    {
        // Sharing and bookmarking (below) only call the delegates assigned to this view and do
        // nothing when they are unset.
        if (shareHandler != null)
            shareHandler();
    }

    public void OnBookMarkClick()
    {
        if (this.bookmarkHdler != null)
        {
            this.bookmarkHdler();
        }
    }
}
