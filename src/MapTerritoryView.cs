//----------------------------------------------
/*
 * 领土信息
 */
//---------------------------------------------

using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;


/// <summary>
/// Map info panel for an alliance territory: SetData stores the territory and looks up its building
/// config, and HeartBeat then recomputes the time-based construction progress and endurance.
/// </summary>
public class MapTerritoryView : GUIView, ICityInfoView
{   
    public CityInfoMenuItem menuItemTemp;
    public GameObject menuGo;
    public UILabel lbMarchTime;
    public GUIAnchor marchTimeBgAnchor;
    public UILabel lbMassMarchTime;
    public GUIAnchor massMarchTimeBgAnchor;
    public UILabel lbName;
    public UILabel lbCoord;
    public UIButton btnShare;

    public UIProgressBar progressBar;
    public UILabel lbEndure;
    public UILabel lbProgress;
    public GameObject progressObj;
    public LoadTexture buildingIcon;

    public TooltipBtn tootip;
    public GameObject viewArmGroup;
    public GameObject viewArmPoolGroup;
    public GameObject viewArmBtn;
    public GameObject armPoolBtn;
    public UILabel lblArmyPool;
    public UILabel lblStationTeamCount;

    public UISprite sprOperation;
    public float operationSpriteSmallHeight;
    public float operationSpriteNormalHeight;

    public Color notFullnumColor1;
    public Color fullnumColor2;
    public Color maxNumColor;

    public Action hdlClickViewArmy;
    public Action hdlClickViewArmyPool;

    /// <summary>
    /// Both fields are null until SetData assigns them together; the Refresh methods read them.
    /// </summary>
    private proto_structs.AllianceTerritory terrData;
    private GDSKit.alliance_building buidingData;

    public Action shareHandler;
    public Action hdlBookMarkClicked;

    public UnityEngine.Object GetMenuItemTemplate()
    {
        return menuItemTemp;
    }

    public GameObject GetMenuGo()
    {
        return menuGo;
    }

    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        // This view has no sub-building info, so the coroutine ends at once.
        yield break;
    }

    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {

    }

    public void RefreshArmyInfo()
    {
        if (terrData != null)
        {
            SetStationArmy((int)terrData.reinCount);
        }
    }

    public void RefreshMenu(List<CityInfoMenu.CityInfoMenuItemInfo> menus)
    {
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menus);
    }

    public void SetMarchTime(string timeStr)
    {
        // A null or empty string hides the label; otherwise the background width is the label
        // width plus 40, e.g. 120 becomes 160.
        if (string.IsNullOrEmpty(timeStr))
        {
            lbMarchTime.gameObject.SetActive(false);
        }
        else
        {
            lbMarchTime.gameObject.SetActive(true);
            lbMarchTime.text = timeStr;

            float boundsSize = lbMarchTime.width + 40f;
            marchTimeBgAnchor.Width = boundsSize;
            marchTimeBgAnchor.SetDirty();
            marchTimeBgAnchor.UpdateToAnchor();
            marchTimeBgAnchor.ForceUpdateLayouts(false);
        }
    }

    public void SetStationArmy(int currArmyNum)
    {
        if (buidingData == null)
        {
            return;
        }
        int maxArmyNum = buidingData.garrison_limit;

    }

    public void SetData(proto_structs.AllianceTerritory terrData, string allianceTg)
    {
        this.terrData = terrData;
        // The config is looked up by territory type and supplies the limits used for progress,
        // endurance and garrison.
        buidingData = GDSKit.alliance_building.GetInstance(terrData.type);  

        //处理进度显示
        progressObj.SetActive(App.ProxyMgr.AllianceProxy.IsSameAlliance(terrData.aid) && !terrData.completed);
        lbCoord.text = "(" + terrData.x.ToString() + "," + terrData.y.ToString() + ")";
        lbName.text = "[" + allianceTg + "]" + AllianceTerritoryProxy.GetAllianceBuildingName(terrData.type);

        if (buidingData.alliance_building_type != 3) {
          // Non-stronghold types take their icon from the type number, e.g. type 5 gives
          // "icon_map_alliance_5".
          buildingIcon.spriteName = "icon_map_alliance_" + terrData.type;
        }
        // 主基地
        else {
          buildingIcon.spriteName = "icon_map_alliance_stronghold";
        }

        // These run after both fields are set, because each reads terrData and buidingData.
        RefreshProgress();
        RefreshEndsure();
        //设置按钮监听
        SetBtnEvent();
        RefreshUI();

    }

    //当前小于max时候，当前值用不满色，最大值用大满色
    private string GetNumStr(int num, int maxValue)
    {
        string str = string.Empty;
        if (num < maxValue)
        {
            // Below the maximum, the count and the "/max" part get different colours, e.g. 3 of 5;
            // at or above it, the whole "6/5" uses maxNumColor.
            str = Utils.Color2NGUIPrefix(notFullnumColor1) + num.ToString() + "[-]" + Utils.Color2NGUIPrefix(fullnumColor2) + "/" + maxValue.ToString() + "[-]";
        }
        else
        {
            str = Utils.Color2NGUIPrefix(maxNumColor) + num.ToString() + "/" + maxValue.ToString() + "[-]";
        }

        return str;
    }

    /// <summary>
    /// Shows progress only for an unfinished territory of the player's own alliance, and hides the
    /// bar once the proxy reports no time left.
    /// </summary>
    public void RefreshProgress()
    {
        if (terrData == null)
        {
            return;
        }

        if (terrData.completed)
        {
            return;
        }

        if (!App.ProxyMgr.AllianceProxy.IsSameAlliance(terrData.aid))
        {
            return;
        }

        float baseProgress = buidingData.cocon_limit;
        float progress = (float)terrData.construction;
        long timestamp = terrData.constructionUpdatedAt;
        float cocon_buff = terrData.conBuffIn10K;
        int restime = App.ProxyMgr.AllianceTerritoryProxy.GetCompleteBuildNeedTime(baseProgress, progress, timestamp, cocon_buff);
        if (restime <= 0)
        {
            Utils.SetActive(progressObj, false);
            return;
        }
        float completePercent = App.ProxyMgr.AllianceTerritoryProxy.GetCompletePercent(baseProgress, progress, timestamp, cocon_buff);
        // The bar value is the complement of the proxy's percent, and the label shows the
        // remaining time as trimmed h:m:s.
        progressBar.value = 1 - completePercent;
        lbProgress.text = TimeFormatter.FormatH2M2S2Trim(restime);
    }

    public void RefreshEndsure()
    {
        if (terrData == null)
        {
            return;
        }
        int baseValue = buidingData.endure_limit;
        int recoverPerHour = buidingData.endure_recover;
        // The proxy derives the current endurance from the stored value, its update time, the buff
        // and the hourly recovery, and shows it against endure_limit.
        int currEndsure = App.ProxyMgr.AllianceTerritoryProxy.GetCurrEndsure(baseValue, (int)terrData.endurance, terrData.enduranceUpdatedAt, terrData.enduBuffIn10K, recoverPerHour);
        lbEndure.text = GetNumStr(currEndsure, baseValue);
    }

    /// <summary>
    /// Both values depend on the current time, so they are recomputed on every beat.
    /// </summary>
    public void HeartBeat()
    {
        RefreshProgress();
        RefreshEndsure();
    }

    //分享按钮
    public void OnShareBtnClick()
    {
        if (shareHandler != null)
        {
            shareHandler();
        }
    }

    public void OnBookMarkClick()
    {
        if (hdlBookMarkClicked != null)
        {
            hdlBookMarkClicked();
        }
    }

    public void OnViewArmyClick(GameObject go)
    {
        if (hdlClickViewArmy != null)
        {
            hdlClickViewArmy();
        }
    }

    public void OnViewArmyPoolClick(GameObject go)
    {
        if (hdlClickViewArmyPool != null)
        {
            hdlClickViewArmyPool();
        }
    }

    private void SetBtnEvent()
    {
        // Assigning, rather than adding, the handlers keeps repeated SetData calls from stacking
        // listeners.
        UIEventListener.Get(viewArmBtn).onClick = OnViewArmyClick;
        UIEventListener.Get(armPoolBtn).onClick = OnViewArmyPoolClick;
    }

    private void RefreshUI()
    {
        bool isStrongHold = terrData == null ? false : App.ProxyMgr.AllianceTerritoryProxy.IsStrongHoldType(terrData.type);

        // Ownership requires a non-empty alliance id that equals the player's alliance id.
        bool isOwner = App.ProxyMgr.PlayerProxy.player.allianceId.Equals(terrData.aid) && !string.IsNullOrEmpty(terrData.aid);

        int garrisonlimit = buidingData.garrison_limit;
        int currnum = (int)terrData.reinCount;
        lblStationTeamCount.text = GetNumStr(currnum, garrisonlimit);

        viewArmGroup.SetActive(isOwner);

        bool isFinishConstruction = App.ProxyMgr.AllianceTerritoryProxy.IsFinishConstruction(terrData, buidingData);
        //只针对我方主基地有要塞派兵在这里处理
        if (isStrongHold)
        {
            // The army pool is shown only to the owner, and only once construction has finished.
            viewArmPoolGroup.SetActive(isOwner && isFinishConstruction);
            tootip.gameObject.SetActive(isOwner);
            tootip.msg = DI18n.T("hints.alliance_building.stronghold");

            int garrisonLimit = App.ProxyMgr.AllianceTerritoryProxy.GetStrongHoldGarrisonArmLimit();
            int totalArmy = App.ProxyMgr.AllianceTerritoryProxy.CountTotalStrongHoldArmyNum(terrData.stronghold);
            // Shows the total army across the stronghold against the stronghold garrison limit.
            lblArmyPool.text = GetNumStr(totalArmy, garrisonLimit);
        }
        else
        {
            viewArmPoolGroup.SetActive(false);
            tootip.gameObject.SetActive(false);
        }

        sprOperation.gameObject.SetActive(isOwner);
        if (isOwner)
        {
            // The operation sprite uses the normal height only for a finished stronghold, and the
            // small height otherwise.
            if (isStrongHold && isFinishConstruction)
            {
                sprOperation.height = (int)operationSpriteNormalHeight;
            }
            else
            {
                sprOperation.height = (int)operationSpriteSmallHeight;
            }
        }
    }
}
