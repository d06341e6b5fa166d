/*
 * Unity view for the treasure-tile panel, showing the treasure's name, its attack count against
 * the configured round count, a disappear countdown, a mining progress bar and a march-time label.
 * SetData records the treasure and picks which bottom group, counter and progress bar are visible
 * from ownership, status and camp. OnHeatBeat, called by the mediator, recomputes the countdown
 * and the bar from server time. The march-time text comes from the mediator through
 * setMarchTimeHandler, and the share and bookmark clicks are forwarded to delegates that the
 * mediator sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapTreasureView : GUIView, ICityInfoView
{
    public TooltipBtn tipBtn;
    public CityInfoMenuItem menuItemTemp;
    public GameObject menuGo;

    public UISprite sprIcon;
    public UISprite sprProgressFront;

    public TreasureInfoItem treasureItem;
    public UILabel lbTreasureName;
    public UILabel lbMarchTime;
    public GameObject marchTimeLbBg;
    public GUIAnchor marchBgAnchor;

    public GameObject progressObj;
    public UIProgressBar progressBar;
    public UILabel lbprogress;

    public UILabel lbleftTreasureTimes;
    public UILabel lbleftPrefix;

    public TreasureTimeCounter disappearTimeItem1;
    public TreasureTimeCounter disappearTimeItem2;
    public GameObject bottomGroup1;
    public GameObject bottomGroup2;
    public UILabel lbRobTreasureTimes;

    public Color treasureTimesColor;
    public Color treasureNumColor;
    public Color colorNumberNotFull;
    public Color colorNumberMaxValue;
    public Color colorFullNumValue;

    /// <summary>
    /// Set by the mediator. UpdateMarchTime invokes it and does nothing while it is null.
    /// </summary>
    public System.Action setMarchTimeHandler;

    /// <summary>
    /// Stored by SetData and read on each heartbeat. OnHeatBeat returns early until it is set.
    /// </summary>
    private proto_structs.MapTreasure mapData;
    private proto_structs.TreasureInfo myTreasureInfo;

    /// <summary>
    /// The counter the heartbeat updates. It is null for another camp's mining treasure, so no
    /// countdown runs then.
    /// </summary>
    private TreasureTimeCounter currDisAppearTimeCounter;
    /// <summary>
    /// Config row loaded on the first heartbeat for mapData's tid and reused afterwards.
    /// </summary>
    private GDSKit.treasure treasureGds;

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
        yield break;
    }

    /// <summary>
    /// Anchors the march label under the city menu for one or two items. Example: item height 60
    /// and interval 10 with two items give a total height of 130, so the label sits at (118, -118).
    /// Any other count, zero included, hides the label and its background.
    /// </summary>
    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
        if (lbMarchTime == null)
        {
            return;
        }

        GUIAnchor selfAnchor = lbMarchTime.GetComponent<GUIAnchor>();
        selfAnchor.ParentAnchor = cityMenuAnchor;
        float itemHeight = menuItemTemp.GetComponent<GUIAnchor>().Height;

        if (menuCount == 1)
        {
            float totalHeight = itemHeight * menuCount + App.GUIMgr.MainChrome.cityInfoMenu.menuInterval * (menuCount - 1);

            selfAnchor.Position = new Vector2(118, 12 - totalHeight);
        }
        else if (menuCount == 2)
        {
            float totalHeight = itemHeight * menuCount + App.GUIMgr.MainChrome.cityInfoMenu.menuInterval * (menuCount - 1);

            selfAnchor.Position = new Vector2(118, 12 - totalHeight);
        }
        else
        {
            lbMarchTime.gameObject.SetActive(false);
            marchTimeLbBg.gameObject.SetActive(false);
        }
    }

    public void Init()
    {
        tipBtn.msg = DI18n.T("hints.treasure");
        lbleftPrefix.text = DI18n.T("dialog.treasure.tile_battle_times");
    }

    public void UpdateCityInfoMenu(List<CityInfoMenu.CityInfoMenuItemInfo> cityinfos)
    {
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(cityinfos);
    }

    /// <summary>
    /// An empty string hides the label. Otherwise the background is set 40 wider than the label and
    /// its layout is forced at once.
    /// </summary>
    public void SetMarchTime(string timeStr)
    {
        if (string.IsNullOrEmpty(timeStr))
        {
            lbMarchTime.gameObject.SetActive(false);
        }
        else
        {
            lbMarchTime.gameObject.SetActive(true);
            lbMarchTime.text = timeStr;

            marchBgAnchor.width = lbMarchTime.width + 40;
            marchBgAnchor.SetDirty();
            marchBgAnchor.UpdateToAnchor();
            marchBgAnchor.ForceUpdateLayouts();
        }
    }

    public void SetData(proto_structs.MapTreasure treasureData, proto_structs.TreasureInfo info = null)
    {
        if (treasureData == null)
        {
            return;
        }

        mapData = treasureData;
        myTreasureInfo = info;

        lbTreasureName.text = DI18n.T("treasure." + treasureData.tid.ToString() + ".name");
        lbleftTreasureTimes.gameObject.SetActive(true);
        treasureItem.SetData(treasureData, info);

        // robbed_round from the treasure's config is the denominator shown next to attackTimes.
        GDSKit.treasure gds = GDSKit.treasure.GetInstance(treasureData.tid);
        int normalTimes = gds.robbed_round;
        int leftTimes = treasureData.attackTimes;
        // With attackTimes 2 and robbed_round 5, "2" and "/5" get separate colors. When
        // attackTimes reaches or exceeds the round count, the whole "5/5" gets the full color.
        if (leftTimes < normalTimes)
        {
            lbleftTreasureTimes.text = string.Concat(new string[] { Utils.Color2NGUIPrefix(colorNumberNotFull) + leftTimes.ToString() + "[-]", Utils.Color2NGUIPrefix(colorNumberMaxValue), "/", normalTimes.ToString(), "[-]" });
        }
        else
        {
            lbleftTreasureTimes.text = Utils.Color2NGUIPrefix(colorFullNumValue) + leftTimes.ToString() + "/" + normalTimes.ToString() + "[-]";
        }

        // Hides progress for non-mining states first; the branches below set it again as needed.
        if (treasureData.status != proto_structs.TreasureStatus.TREASURE_MINING)
        {
            progressObj.SetActive(false);
        }

        // The player's mining treasure shows group 1 with progress and counter 1. In any other
        // status it shows group 2 with counter 2.
        if (info != null)//mine
        {
            if (treasureData.status == proto_structs.TreasureStatus.TREASURE_MINING)
            {
                progressObj.SetActive(true);
                bottomGroup1.SetActive(true);
                bottomGroup2.SetActive(false);
                currDisAppearTimeCounter = disappearTimeItem1;

                lbRobTreasureTimes.gameObject.SetActive(false);
                disappearTimeItem1.gameObject.SetActive(true);
            }
            else
            {
                progressObj.SetActive(false);
                bottomGroup1.SetActive(false);
                bottomGroup2.SetActive(true);
                currDisAppearTimeCounter = disappearTimeItem2;
            }
        }
        else
        {
            if (treasureData.status == proto_structs.TreasureStatus.TREASURE_MINING)
            {
                bottomGroup1.SetActive(true);
                bottomGroup2.SetActive(false);

                // The same camp sees progress and the countdown. Another camp sees the player's
                // remaining hijack count instead and gets no countdown.
                if (treasureData.playerCamp == App.ProxyMgr.PlayerProxy.player.campType)//same camp
                {
                    disappearTimeItem1.gameObject.SetActive(true);
                    lbRobTreasureTimes.gameObject.SetActive(false);
                    progressObj.SetActive(true);
                    currDisAppearTimeCounter = disappearTimeItem1;

                }
                else
                {
                    disappearTimeItem1.gameObject.SetActive(false);
                    lbRobTreasureTimes.gameObject.SetActive(true);
                    // The colored count is inserted into the localized template under the
                    // treasure_rob_times parameter.
                    string robTimes = Utils.Color2NGUIPrefix(treasureTimesColor) + App.ProxyMgr.TreasureProxy.GetLeftHijackTimes().ToString() + "[-]";

                    Dictionary<string, object> paramDic = new Dictionary<string, object>();
                    paramDic.Add("treasure_rob_times", robTimes);
                    lbRobTreasureTimes.text = Utils.Color2NGUIPrefix(treasureNumColor) + DI18n.T("dialog.treasure.rob_times_left", paramDic) + "[-]";

                    currDisAppearTimeCounter = null;

                    progressObj.SetActive(false);
                }
            }
            else
            {
                bottomGroup1.SetActive(false);
                bottomGroup2.SetActive(true);
                currDisAppearTimeCounter = disappearTimeItem2;

                progressObj.SetActive(false);
            }
        }

        // Ends by asking the mediator for the march text, so the handler must be assigned before
        // SetData.
        UpdateMarchTime();
    }

    public void UpdateMarchTime()
    {
        if (setMarchTimeHandler != null)
        {
            setMarchTimeHandler();
        }
    }

    public void OnHeatBeat(object param)
    {
        if (mapData == null)
        {
            return;
        }

        if (treasureGds == null)
        {
            treasureGds = GDSKit.treasure.GetInstance(mapData.tid);
        }

        if (currDisAppearTimeCounter != null)
        {
            // The remaining time is created plus disappear_time minus now, clamped at 0. Example:
            // created at 1000, disappear_time 3600 and now 1600 give 3000 seconds.
            long createTime = mapData.createdAt;
            long nowTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            long disappearTImeInterval = treasureGds.disappear_time;
            long targetTime = createTime + disappearTImeInterval;
            long interval = targetTime - nowTime;
            if (interval < 0) interval = 0;

            string timeStr = TimeFormatter.FormatH2M2S2Trim((int)interval);
            currDisAppearTimeCounter.UpdateTime(timeStr);
        }

        // The bar updates only for a mining treasure in the player's camp.
        if (mapData.status == proto_structs.TreasureStatus.TREASURE_MINING && mapData.playerCamp == App.ProxyMgr.PlayerProxy.player.campType)
        {
            long beginTime = mapData.takenAt;
            long totalDuaration = treasureGds.digging_time;
            long nowTime = (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            long passedTime = nowTime - beginTime;
            long restTime = beginTime + totalDuaration - nowTime;

            if (restTime < 0)
            {
                restTime = 0;
            }
            if (passedTime < 0)
            {
                passedTime = 0;
            }

            // Example: taken at 1000, digging_time 600 and now 1150 give 150 passed, fraction
            // 0.25, a bar value of 0.75 and 450 seconds left. The bar shrinks as digging proceeds,
            // and the fraction is capped at 1.
            float barValue = (float)((double)passedTime / totalDuaration);
            if (barValue > 1)
            {
                barValue = 1;
            }

            progressBar.value = 1 - barValue;

            string progressStr = TimeFormatter.FormatH2M2S2Trim((int)restTime);
            lbprogress.text = progressStr;
        }
    }

	/// <summary>
	/// Both delegates are assigned by the mediator. Each button method does nothing while its
	/// delegate is null.
	/// </summary>
	public System.Action hdlOnShareCoordClicked;
	public void OnBtnShareCoordClicked()
	{
		if(hdlOnShareCoordClicked != null) hdlOnShareCoordClicked();
	}

	public System.Action hdlOnBookMarkClicked;
	public void OnBookMarkClick()
	{
		if(hdlOnBookMarkClicked != null) hdlOnBookMarkClicked();
	}
}
