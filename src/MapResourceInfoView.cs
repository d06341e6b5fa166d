/*
 * Displays a selected resource tile: its coordinate, name and icons, its remaining resource and,
 * when owned, the owner's name, level, portrait, camp icon, alliance name and banner. SetInfo
 * switches between the owned and unowned layouts and hands the menu items to the shared city info
 * menu. The Set and Hide methods then refresh single parts. Click handlers only forward to
 * delegates that the mediator assigns. The banner prefab loads asynchronously in Start, so its
 * flag is applied by whichever of the load callback and SetInfo finishes second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class MapResourceInfoView : GUIView, ICityInfoView
{
    // CityInfoView
    public GameObject menuGo;
    public CityInfoMenuItem menuItemTemplate;

    // 行军时间
    public UILabel lblMarchTime;
    public GameObject marchTimeBg;
    public GUIAnchor marchBgAnchor;

    // 采集点坐标，采集点类型
    public UILabel lblCoord;
    public UILabel lblResourceName;

    // 采集点剩余资源
    public UILabel lblRemainValue;
    public UILabel lblFixRemainValue;

    //存资剩余时间
    public GameObject objRemainTime;
    public UILabel lblRemainTime;
    public UILabel lblFixRemainTime;

    //采集队伍里所有成员的战斗力和
    public UILabel lblPower;
    public GameObject objPower;
    public UILabel lblFixPower;

    // 占领者联盟名
    public UILabel lblGuildName;
    // 联盟小旗帜
    public GameObject bannerRoot;
    /// <summary>
    /// Null until the asynchronous banner load completes; it also decides whether OnDestroy unloads
    /// the prefab.
    /// </summary>
    AllianceBanner bannerComponent;

    // 占有者名字
    public UILabel lblPlayerName;
    // 占领者头像~显示在右下角的那个
    public UISprite sprPlayerIcon;
    // 占领者的阵营图标
    public UISprite sprPlayCampIcon;

    // 占有者信息
    public GameObject objPlayerInfo;
    public UILabel lblPlayerLevel;

    //资源地类型图标和文字显示
    public UISprite sprResourceIcon;
    public UISprite sprResourceTypeIcon;

    // 处理资源条
    public UIProgressBar pgbCurValue;
    public UILabel lblCurValue;

    // 采集速度
    public GameObject objGatherSpeed;
    public UISprite sprGatherSpeedTypeIcon;
    public UILabel lblFixGatherSpeed;
    public UILabel lblGatherSpeed;

    // 详情校对提示
    public TooltipBtn tooltip;

    public GameObject centerObj1;
    public GameObject centerObj2;

    
    private bool _hasPlayer;
    /// <summary>
    /// Owner id passed to hdlOnPlayerClicked; it is set only for owned tiles.
    /// </summary>
    private string _playerId;
    private RelationType _ePlayerType;
    private bool _isInBattle;
    /// <summary>
    /// Owner's alliance flag string, held so the banner can be set once it has loaded.
    /// </summary>
    private string _bannerFlag;
    

    public Action<string> hdlOnPlayerClicked = null;
    public Action hdlOnShareCoordClicked = null;
    public Action hdlOnBookMarkClicked = null;


    /// <summary>
    /// Sets fixed label texts and marks their anchors dirty so layouts pick up the new widths, then
    /// hooks the portrait click and starts the banner load.
    /// </summary>
    void Start()
    {
        lblFixRemainTime.text = DI18n.T("common.time_left");
        lblFixRemainValue.text = DI18n.T("dialog.collectable_resource");
        lblFixPower.text = DI18n.T("common.team_power");
        lblFixGatherSpeed.text = DI18n.T("dialog.gather_speed");
        tooltip.msg = DI18n.T("hints.resource_tile");
        lblFixRemainTime.GetComponent<GUIAnchor>().SetDirty();
        lblFixRemainValue.GetComponent<GUIAnchor>().SetDirty();
        lblFixPower.GetComponent<GUIAnchor>().SetDirty();
        lblFixGatherSpeed.GetComponent<GUIAnchor>().SetDirty();
        UIEventListener.Get(sprPlayerIcon.gameObject).onClick = this.OnPlayerClicked;

        App.ResMgr.LoadAsync<GameObject>(this, "AllianceBanner",
            (GameObject obj) =>
            {
                GameObject newObj = GameObject.Instantiate(obj) as GameObject;
                bannerComponent = newObj.GetComponent<AllianceBanner>();
                Utils.AddChildAndReset(bannerRoot, newObj);
                UpdateBannerInfo();
            });
    }

    /// <summary>
    /// Does nothing until both the banner component and a non-empty flag exist.
    /// </summary>
    private void UpdateBannerInfo()
    {
        if (bannerComponent == null || string.IsNullOrEmpty(_bannerFlag))
        {
            return;
        }
        bannerComponent.SetFlagStr(_bannerFlag);
    }

    /// <summary>
    /// 设置tile显示的信息
    /// </summary>
    /// <param name="mapResource">tile上的采集点数据，包含基础数据和玩家数据。</param>
    /// <param name="hasPlayer">tile是否有玩家数据</param>
    public void SetInfo(string coord, MapResource mapResource, bool hasPlayer, RelationType eType, bool isInBattle, List<CityInfoMenu.CityInfoMenuItemInfo> menuInfos)
    {
        this._hasPlayer = hasPlayer;
        this._ePlayerType = eType;
        this._isInBattle = isInBattle;

        // Icon sprites come from the table row's resource_field_type; the march time label starts
        // hidden until the mediator sets a time.
        GDSKit.resource_tile rtData = App.GDSMgr.Getresource_tile(MapProxy.getMapResourceKey(mapResource.resourceType), (int)mapResource.resourceLevel);
        
        lblResourceName.text = DI18n.T(MapProxy.GetMapResourceNameKey(mapResource.resourceType, mapResource.resourceLevel));
        lblMarchTime.gameObject.SetActive(false);
        this.lblCoord.text = coord;
        //设置显示的资源地类型
        sprResourceIcon.spriteName = MapPrefabDef.GetResourceTileIcon((ResourceType)rtData.resource_field_type);
        string spriteIconName = MapPrefabDef.GetResourceTypeIcon((ResourceType)rtData.resource_field_type);
        sprResourceTypeIcon.spriteName = spriteIconName;

        SetRemainValue(mapResource.resourceRemain);

        // The owned layout shows owner info and centerObj1. The progress bar and remaining time
        // appear only for the player's own tile, with the bar at 0.5 until SetCurValue runs. The
        // unowned layout shows centerObj2 and reuses the type icon for the gather speed row.
        if (this._hasPlayer)
        {
            _playerId = mapResource.owner.playerId;
            this.objPlayerInfo.gameObject.SetActive(true);

            this.lblPlayerName.text = mapResource.owner.playerName;
            this.lblPlayerName.GetComponent<GUIAnchor>().SetDirty();

            this.sprPlayerIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, mapResource.owner.playerIcon);
            this.sprPlayerIcon.gameObject.SetActive(true);

            this.sprPlayCampIcon.spriteName = PlayerInfoProxy.GetCampSmallIcon(mapResource.owner.playerCamp);

            this.lblPlayerLevel.text = mapResource.owner.playerLevel.ToString();
            this.lblPlayerLevel.GetComponent<GUIAnchor>().SetDirty();

            this.lblGuildName.gameObject.SetActive(true);
            this.lblGuildName.text = AllianceProxy.GetAllianceShowNameText(mapResource.owner.allianceName, mapResource.owner.allianceTag);
            _bannerFlag = mapResource.owner.allianceFlag;
            UpdateBannerInfo();
            this.lblGuildName.GetComponent<GUIAnchor>().SetDirty();
            this.objPower.SetActive(false);
            if (eType == RelationType.my)
            {
                this.pgbCurValue.gameObject.SetActive(true);
                this.objRemainTime.SetActive(true);
                pgbCurValue.value = 0.5f;
            }
            else
            {
                this.objRemainTime.SetActive(false);
                this.pgbCurValue.gameObject.SetActive(false);
            }
            this.centerObj1.gameObject.SetActive(true);
            this.centerObj2.gameObject.SetActive(false);
        }
        else
        {
            this.objPlayerInfo.gameObject.SetActive(false);
            this.lblGuildName.gameObject.SetActive(false);
            //设置采集速度时显示的资源地类型
            sprGatherSpeedTypeIcon.spriteName = spriteIconName;
            this.objRemainTime.SetActive(false);
            this.objPower.SetActive(false);
            this.pgbCurValue.gameObject.SetActive(false);
            this.centerObj2.gameObject.SetActive(true);
            this.centerObj1.gameObject.SetActive(false);
            this.sprPlayCampIcon.gameObject.SetActive(false);
        }
        this.lblCoord.GetComponent<GUIAnchor>().SetDirty();
        this.lblResourceName.GetComponent<GUIAnchor>().SetDirty();
        // Menu items go to the shared city info menu, not to this view's own objects.
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuInfos);
    }

    public void SetRemainTime(string remainTime)
    {
        this.lblRemainTime.text = remainTime;
        this.lblRemainTime.GetComponent<GUIAnchor>().SetDirty();
    }

    public void SetRemainValue(uint remainValue)
    {
        this.lblRemainValue.text = remainValue.ToString();
        this.lblRemainValue.GetComponent<GUIAnchor>().SetDirty();
    }

    /// <summary>
    /// Shows cur/max with full number formatting; the bar shows the fraction not yet gathered, so
    /// 300 of 1200 gives 0.75.
    /// </summary>
    public void SetCurValue(uint curValue, uint maxValue)
    {
        this.lblCurValue.text = UILabel.FormateNumberText(curValue.ToString(), UILabel.NumShowType.Full) + "/" + UILabel.FormateNumberText(maxValue.ToString(), UILabel.NumShowType.Full);
        this.pgbCurValue.value = 1f - (float)curValue / (float)maxValue;
        this.lblCurValue.GetComponent<GUIAnchor>().SetDirty();
    }

    #region ICityInfoView Members

    public UnityEngine.Object GetMenuItemTemplate()
    {
        return this.menuItemTemplate;
    }

    public GameObject GetMenuGo()
    {
        return this.menuGo;
    }

    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        yield break;
    }

    /// <summary>
    /// 窗口被打开后调用
    /// </summary>
    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
        // Anchors the march time label to the city menu and places it below the menu. Menu height
        // is item height × count plus the interval between items: height 60, 3 items and interval
        // 10 give 200, so the offset is (118, −188).
        if (lblMarchTime == null)
        {
            return;
        }
        GUIAnchor marchTimeAchor = lblMarchTime.GetComponent<GUIAnchor>();
        marchTimeAchor.ParentAnchor = cityMenuAnchor;

        float menuItemHeight = menuItemTemplate.GetComponent<GUIAnchor>().Height;
        float menuMenuHeight = menuItemHeight * menuCount + (App.GUIMgr.MainChrome.cityInfoMenu.menuInterval) * (menuCount - 1);
        Vector2 offset = new Vector2(118, 12 - menuMenuHeight);
        marchTimeAchor.Position = offset;
    }
    /// <summary>
    /// An empty string hides the label and background; otherwise the background is resized to the
    /// label width plus 40 and its layout updated at once.
    /// </summary>
    public void SetMarchTime(string time)
    {
        lblMarchTime.gameObject.SetActive(!string.IsNullOrEmpty(time));
        marchTimeBg.SetActive(!string.IsNullOrEmpty(time));
        lblMarchTime.text = DI18n.T("common.march_time") + " " + time;
        if (!string.IsNullOrEmpty(time))
        {
            marchBgAnchor.width = lblMarchTime.width + 40;
            marchBgAnchor.SetDirty();
            marchBgAnchor.UpdateToAnchor();
            marchBgAnchor.ForceUpdateLayouts(false);
        }
    }


    public void SetGatherSpeed(int originalSpeed, int addSpeed)
    {
        objGatherSpeed.SetActive(true);
        // The extra part is omitted when zero: 100 and 25 show 100+25 per minute, and 100 and 0
        // show 100 per minute.
        lblGatherSpeed.text = originalSpeed + (addSpeed == 0 ? string.Empty : "+" + addSpeed) + "/" + DI18n.T("common.minute");
    }

    public void HideMarchTime()
    {
        lblMarchTime.gameObject.SetActive(false);
    }

    public void HideGatherSpeed()
    {
        objGatherSpeed.SetActive(false);
    }

    /// <summary>
    /// Unloads the banner prefab only if it was loaded and instantiated.
    /// </summary>
    private void OnDestroy()
    {
        if (bannerComponent != null)
        {
            App.ResMgr.Unload("AllianceBanner", typeof(GameObject));
        }
    }

    /// <summary>
    /// Forwards the stored owner id; does nothing when the mediator assigned no handler.
    /// </summary>
    private void OnPlayerClicked(GameObject obj)
    {
        if (hdlOnPlayerClicked != null)
        {
            hdlOnPlayerClicked.Invoke(_playerId);
        }
    }

    public void OnBtnShareCoordClicked()
    {
        if (hdlOnShareCoordClicked != null)
        {
            hdlOnShareCoordClicked.Invoke();
        }
    }

    public void OnBookMarkClick()
    {
        if (hdlOnBookMarkClicked != null)
        {
            hdlOnBookMarkClicked.Invoke();
        }
    }
    #endregion

}
