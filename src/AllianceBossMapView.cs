/*
 * Shows the map info panel for an alliance boss stronghold. InitBase fills the fixed labels from
 * the boss id, alliance id and coordinate, and builds the attack and spectate menu. SetData later
 * stores the server's boss entry and stronghold, then rebuilds the menu, the HP bar, the disappear
 * countdown and the boss's spine model in that order. Clicks on attack, spectate, share and
 * bookmark are passed on to Action fields that the owner assigns. AfterOpening places the march
 * time and cannot-attack labels just below the city menu.
 */
using proto_structs;
using GDSKit;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllianceBossMapView : GUIView, ICityInfoView
{
    public UILabel lbAtkTime;
    public CityInfoMenuItem menuItemTemplate;
    public GameObject menuGo;
    public UIProgressBar progressBar;
    public UISprite sprProgress;
    public UILabel lbCanNotAttack;
    public GameObject spineRoot;
    public UIButton btnCoord;
    public UILabel lbCoord;
    public UILabel lbDisappearPrefix;
    public UILabel lbDisappear;
    public UILabel lbProgress;
    public UILabel lbBossName;
    public UISprite sprBossHead;
    public UILabel lbAllianceName;

    public Color greenProgressColor;
    public Color yellowProgressColor;
    public Color redProgressColor;

    private GameObject spineBoss;

    public Action attackHandler;
    public Action<Coord> watchBattleHandler;

    private RpBossSummonStrongHoldList mdata;
    private BossSummonStrongHold holdData;
    private Coord co;
    private string myAllianceId = string.Empty;
    private string myBossId = string.Empty;
    public UnityEngine.Object GetMenuItemTemplate()
    {
        return menuItemTemplate;
    }

    public GameObject GetMenuGo()
    {
        return menuGo;
    }

    /// <summary>
    /// There is nothing extra to load, so the coroutine ends on its first step.
    /// </summary>
    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        yield break;
    }
	
	public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
        // Only the march time label is re-parented to the city menu anchor, but both labels get
        // the same position.
        GUIAnchor guiAnchor = lbAtkTime.GetComponent<GUIAnchor>();
        GUIAnchor guiAnchor2 = lbCanNotAttack.GetComponent<GUIAnchor>();
        guiAnchor.ParentAnchor = cityMenuAnchor;
        
        var itemHeight = menuItemTemplate.GetComponent<GUIAnchor>().Height;
        // Menu height is the items plus the gaps between them; for example, item height 60, 2
        // items and an interval of 10 give 60*2 + 10*1 = 130, so the labels go to y = 12 - 130 =
        // -118.
        var myMenuHeight = itemHeight * menuCount + App.GUIMgr.MainChrome.cityInfoMenu.menuInterval * (menuCount - 1);

        Vector2 vector = new Vector2(118f, 12f-myMenuHeight);
        guiAnchor2.Position = vector;
        guiAnchor.Position = vector;
    }

    public void SetData(RpBossSummonStrongHoldList rp, BossSummonStrongHold hold)
    {
        // A null rp returns before anything is stored, so earlier data is kept. A null hold is
        // stored, and the refresh methods then treat the boss as not open.
        if (rp == null)
        {
            return;
        }
        mdata = rp;
        holdData = hold;

        // Menu, details and model each read the mdata and holdData that were just assigned.
        RefreshMenuItem();
        RefreshBossDetail();
        SetSpine();
    }

    public void InitBase(string bossId, string allianceId, Coord c)
    {
        myAllianceId = allianceId;
        myBossId = bossId;

        co = c;
        string alliancGuid = string.Empty;
        // The alliance label gets the tag and name only when the viewer is in the boss's alliance;
        // otherwise it stays empty until RefreshBossDetail fills it from server data.
        if (App.ProxyMgr.AllianceProxy.HasAlliance() && App.ProxyMgr.AllianceProxy.IsSameAlliance(allianceId))
        {
            var guid = App.ProxyMgr.AllianceProxy.allianceInfo;
            alliancGuid = string.Format("[{0}]  {1}", guid.tag, guid.name);
        }
        lbAllianceName.text = alliancGuid;
        lbBossName.text = DI18n.T("Boss." + bossId + ".name");
        lbCoord.text = "(" + c.x.ToString() + "," + c.y.ToString() + ")";
        lbDisappearPrefix.text = DI18n.T("boss.disappear_time");
        SetMenuItem();
    }

    /// <summary>
    /// Builds the first menu before any server data arrives: the attack entry gets the
    /// CheckAlliance result and an empty last argument, and the spectate entry is added only while
    /// a battle is running at this coordinate.
    /// </summary>
    private void SetMenuItem()
    {
        var metus = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        bool isSelfAlliance = CheckAlliance();
        metus.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttack, string.Empty, isSelfAlliance, null, string.Empty));
        if (App.ProxyMgr.MarchProxy.IsInBattle(co))
        {
            metus.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, OnWatchBattle, null, true, null, string.Empty));
        }
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(metus);
    }
    private void RefreshMenuItem()
    {
        // Without both data objects the menu is left as InitBase built it.
        if (mdata == null || holdData == null)
        {
            return;
        }
        bool isSelfAlliance = false;
        var metus = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        // Unlike CheckAlliance, this does not treat an empty myAllianceId as a separate case.
        if (App.ProxyMgr.AllianceProxy.HasAlliance() && App.ProxyMgr.AllianceProxy.IsSameAlliance(myAllianceId))
        {
            isSelfAlliance = true;
        }
        else
        {
            isSelfAlliance = false;
        }
        // For another alliance's boss, the attack entry carries a localized message saying it
        // cannot be attacked.
        string str = isSelfAlliance ? string.Empty : DI18n.T("dialog.alliance_boss_cant_attack");
        metus.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, OnAttack, string.Empty, isSelfAlliance, null, str));
        if (App.ProxyMgr.MarchProxy.IsInBattle(co))
        {
            metus.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.spectator", "icon_btn_spectator", null, OnWatchBattle, null, true, null, string.Empty));
        }
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(metus);
    }
    
    private void RefreshBossDetail()
    {
        // The boss counts as open only when both the list entry and the stronghold are set;
        // otherwise the bar is hidden and the text labels are cleared.
        var isBossOpen = mdata != null && holdData != null;
        progressBar.gameObject.SetActive(isBossOpen);
        if (isBossOpen)
        {
            // The head icon is changed only when a configuration exists for this monster id;
            // otherwise the previous sprite stays.
            Int32 key = Convert.ToInt32(holdData.monsterId);
            if (alliance_boss_configuration.HasInstance(key))
            {
                string icon, name;
                AllianceBossProxy.GetMonsterIconAndName(alliance_boss_configuration.GetInstance(key), out icon, out name);
                sprBossHead.spriteName = icon;
            }
        }
        if (!isBossOpen)
        {
            lbDisappear.text = string.Empty;
            lbProgress.text = string.Empty;
        }
        else
        {
            // This replaces the label set in InitBase with the server's tag and name, whatever
            // alliance the viewer is in.
            lbAllianceName.text = string.Format("[{0}]  {1}", mdata.allianceTag, mdata.allianceName);
            
            UInt32 currentHp = holdData.monsterHP;
            UInt32 maxHp = App.ProxyMgr.AllianceBossProxy.GetMonsterTeamHp(Convert.ToInt32(holdData.monsterId));
			// A max HP of 0 is shown as 0/1 with an empty fraction, so the division below never
			// divides by zero.
			if (maxHp == 0) {
				currentHp = 0;
				maxHp = 1;
			}
            // For example, 4500 of 10000 HP gives 0.45; a current HP above the max is clamped to
            // 1.
            float percent = (float) currentHp/maxHp;
            if (percent > 1)
            {
                percent = 1f;
            }
            lbProgress.text = currentHp.ToString() + "/" + maxHp.ToString();
            SetProgressBar(percent);
            SetDisAppearTime();
        }
    }

    void OnAttack()
    {
        if (attackHandler != null)
        {
            attackHandler();
        }
    }

    void OnWatchBattle()
    {
        if (watchBattleHandler != null)
        {
            watchBattleHandler(co);
        }
    }
    public void SetMarchTime(string tm)
    {
        // An empty or null time hides the label, but the prefixed text is still written.
        lbAtkTime.gameObject.SetActive(!string.IsNullOrEmpty(tm));
        lbAtkTime.text = DI18n.T("common.march_time") + tm;
    }

    /// <summary>
    /// Returns true only for a non-empty boss alliance id that matches the viewer's own alliance.
    /// </summary>
    public bool CheckAlliance()
    {
        if (string.IsNullOrEmpty(myAllianceId))
        {
            return false;
        }
        if (!App.ProxyMgr.AllianceProxy.HasAlliance() || !App.ProxyMgr.AllianceProxy.IsSameAlliance(myAllianceId))
        {
            return false;
        }
        return true;

    }

    /// <summary>
    /// The colour follows the fraction of HP left: above 0.7 is green, above 0.3 up to 0.7 is
    /// yellow, and 0.3 or less is red.
    /// </summary>
    public void SetProgressBar(float value)
    {
        if (value > 0.7f)
        {
            sprProgress.color = greenProgressColor;
        }
        else if (value <= 0.7f && value > 0.3f)
        {
            sprProgress.color = yellowProgressColor;
        }
        else if (value <= 0.3f)
        {
            sprProgress.color = redProgressColor;
        }

        // The bar is filled with the inverse, so 0.45 HP left shows a bar at 0.55 in yellow.
        progressBar.value = 1 - value;
    }

    public void SetDisAppearTime()
    {
        // With no entry or no boss config, the countdown is blank.
        if(mdata == null || !alliance_boss.HasInstance(mdata.allianceBossId))
        {
            lbDisappear.text = String.Empty;
            return;
        }
        long createtime = mdata.createAt;
        var conf = alliance_boss.GetInstance(mdata.allianceBossId);
        var duration = (UInt64)conf.alliance_boss_duration_time;
        // The end time is the creation time plus the configured duration, taken in the units of
        // CurrentServerTime; for example, created at 1000 with duration 3600 and now at 2000 shows
        // 2600 remaining. A past end time shows as zero.
        var endTime = duration + (UInt64) createtime;
        var currentTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        if (endTime > currentTime)
        {
            lbDisappear.text = TimeFormatter.FormatH2M2S2Trim((int)(endTime - currentTime));
        }
        else
        {
            lbDisappear.text = TimeFormatter.FormatH2M2S2Trim(0);
        }
    }
    
    /// <summary>
    /// Without mdata the old model is kept. With mdata but no stronghold, the old model is
    /// destroyed and none is loaded.
    /// </summary>
    private void SetSpine()
    {
        if (mdata == null)
        {
            return;
        }
        if (spineBoss != null)
        {
            GameObject.Destroy(spineBoss);
        }
        if (holdData == null)
        {
            return;
        }
        Int32 key = Convert.ToInt32(holdData.monsterId);
        var monsterConfig = alliance_boss_configuration.GetInstance(key);
        int maxLevel = 0;
        int maxIndex = 0;
        // Chooses the squad member with the highest general_level, and ties keep the earlier
        // entry; for example, levels [3, 7, 7] pick index 1. If no level is above 0, index 0 is
        // used.
        for (int i = 0; i < monsterConfig.squad.Length; i++)
        {
            var squadInfo = monsterConfig.squad[i];
            if (maxLevel < squadInfo.general_level)
            {
                maxLevel = squadInfo.general_level;
                maxIndex = i;
            }
        }

        var bossGeneralName = monsterConfig.squad[maxIndex].general_name;

        // An unknown general name leaves spineRoot empty.
        general_stats generateStats = general_stats.HasInstance(bossGeneralName) ? general_stats.GetInstance(bossGeneralName) : null;
        if (generateStats == null)
        {
            return;
        }
        string iconName = generateStats.general_icon;
        var prefabName = "spine_boss_" + iconName;
        // The prefab loads asynchronously, and spineBoss is set only in the callback, to the
        // loaded object or to null.
        Utils.AddPrefab(this, prefabName, spineRoot, Vector3.zero, delegate(GameObject obj) 
        {
            if (obj == null)
            {
                spineBoss = null;
            }
            else
            {
                spineBoss = obj;
            }
        }, true);
    }
    
    public Action hdlOnShareCoordClicked;
    public void OnBtnShareCoordClicked()
    {
        if(hdlOnShareCoordClicked != null)
            hdlOnShareCoordClicked();
    }

    public Action hdlOnBookMarkClicked;
    public void OnBookMarkClick()
    {
        if (hdlOnBookMarkClicked != null)
            hdlOnBookMarkClicked();
    }
}
