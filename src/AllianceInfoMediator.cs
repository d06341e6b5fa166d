/*
 * Drives the alliance information screen for a player who belongs to an alliance. Each OnShow
 * clears the diary list, blanks the labels, and requests alliance info and the first diary page;
 * the replies arrive as events that redraw the stats and the report list. While the screen is
 * shown, the heartbeat refreshes the upgrade countdown and the gift button animation. The banner
 * editor is a subview created on demand and removed when closed, and saving it sends a change-flag
 * request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AllianceInfoMediator : ShowHideMediator<AllianceInfoView>
{
    /// <summary>
    /// Optional callback given the view id and a code at register, hide and show; it is called only
    /// when set.
    /// </summary>
    public Action<GUIViewId, int> hdlRefreshUnReadCount;

    private AllianceBannerMediator _bannerMediator;
    /// <summary>
    /// Starts true, so heartbeats that arrive before the first OnShow do nothing.
    /// </summary>
    private bool isHide = true;

    public AllianceInfoMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();

        if (hdlRefreshUnReadCount != null)
        {
            hdlRefreshUnReadCount(View.viewId, 12);
        }

        AddListener(EventId.AllianceInfoReceived, onAllianceInfoReceived);
        AddListener(EventId.AllianceDiaryList, onAllianceDiaryInfoReceived);
        AddListener(EventId.AllianceChangeFlagCancel, onCancelModifyFlag);
        AddListener(EventId.AllianceChangeFlagConfirm, onSaveModifyFlag);
        AddListener(EventId.HeartBeat, onHeartBeat);

        UIEventListener.Get(View.inpAnnouncementInner.gameObject).onClick += onEditAnnourcementInnerClick;

        UIEventListener.Get(View.btnModifyFlag.gameObject).onClick += onClickModifyFlag;
        // These two handlers are assigned with = rather than +=, which replaces any earlier click
        // handler on those objects.
        UIEventListener.Get(View.btnAllianceMail).onClick = OnClickAllianceMail;
        UIEventListener.Get(View.btnAllianceGift).onClick = OnClickAllianceGift;
        // Leaving the announcement input runs onEditAnnouncementCanceled, which redraws the view
        // from the stored info.
        EventDelegate.Add(View.inpAnnouncementInner.onDeSelected, onEditAnnouncementCanceled);

        View.initBanner();
        View.initReportlist();
    }

    public override void OnHide()
    {
        base.OnHide();
        isHide = true;

        if (hdlRefreshUnReadCount != null)
        {
            hdlRefreshUnReadCount(View.viewId, 19);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        isHide = false;
        
        // refreshUpgradeStatus returns at once while allianceInfo is still null, so on a first
        // show it does nothing until the info arrives.
        refreshUpgradeStatus();
        if (hdlRefreshUnReadCount != null)
        {
            hdlRefreshUnReadCount(View.viewId, 17);
        }

        // 必须在请求数据前进行清空
        App.ProxyMgr.AllianceProxy.diaryDataList.Clear();

        // Labels are blanked first so that earlier values are not shown while the new info is
        // pending; the replies arrive through AllianceInfoReceived and AllianceDiaryList.
        InitViewInfo();
        App.ProxyMgr.AllianceProxy.GetAllianceInfo();
        App.ProxyMgr.AllianceProxy.GetAllianceDiaryList(1);
    }

    /// <summary>
    /// Sets cancelInputFlag on the proxy, hides the input background and redraws. updateViewInfo
    /// writes info.announcement back into the input, which discards the unsent edit.
    /// </summary>
    private void onEditAnnouncementCanceled()
    {
        App.ProxyMgr.AllianceProxy.cancelInputFlag = true;
        View.sprAnnouncementInnerBackground.gameObject.SetActive(false);
        updateViewInfo();
    }

    private void onAllianceInfoReceived(object obj)
    {
        updateViewInfo();

        // In the map scene only, the map is told to refresh at the player's city coordinates so
        // that the new alliance data shows there.
        if (App.SceneMgr.IsInMapScene)
        {
            MapView.Current.OnMapDataUpdateEvent(App.ProxyMgr.CityProxy.city.Coord());
        }
    }

    private void onAllianceDiaryInfoReceived(object obj)
    {
        updateDiary();
    }

    private void onEditAnnourcementInnerClick(GameObject go)
    {
        // The background follows the input's selected state at the moment of the click.
        View.sprAnnouncementInnerBackground.gameObject.SetActive(View.inpAnnouncementInner.isSelected);
    }

    private void onClickModifyFlag(GameObject go)
    {
        showFlagPage(true);
    }

    /// <summary>
    /// These handlers share events with AllianceCreateMediator and act only when the player has an
    /// alliance.
    /// </summary>
    private void onCancelModifyFlag(object obj)
    {
        if (string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId))
            return;
        showFlagPage(false);
    }

    private void onSaveModifyFlag(object obj)
    {
        if (string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId))
            return;
        // Unity's object bool test is false when the banner mediator is null or destroyed, and in
        // that case nothing is sent.
        if (_bannerMediator)
        {
            AllianceManagementStruct param = new AllianceManagementStruct();
            param.flag = _bannerMediator.View.banner.GetFlagStr();
            // The page closes and the player's own territory updates only inside the callback
            // passed to AllianceManagement, not right after sending.
            App.ProxyMgr.AllianceProxy.AllianceManagement(proto_structs.AllianceManagementType.MANAGEMENT_CHANGE_FLAG, param, () =>
            {
                showFlagPage(false);
                App.ProxyMgr.MapProxy.territoryData.UpdateSelfTerritoryWhenChangeFlag();
            });
        }
    }

    private void onHeartBeat(object obj)
    {
        if(!isHide)
        {
            refreshUpgradeStatus();
            UpdateBtnAllianceGiftStatus();
        }
    }

    /// <summary>
    /// With flag true and no banner yet, the banner subview is built from the alliance's current
    /// flag and shown in its callback. With flag false and a banner present, the subview is removed
    /// and the reference cleared, so the next open builds it anew. Other cases only toggle
    /// infoViewRoot, which is always set to the opposite of flag.
    /// </summary>
    private void showFlagPage(bool flag)
    {
        if (flag && _bannerMediator == null)
        {
            var info = App.ProxyMgr.AllianceProxy.allianceInfo;
            App.GUIMgr.AddSubview(View, View.gameObject, GUIViewId.AllianceBannerView, Vector3.zero, (view) =>
            {
                _bannerMediator = view.gameObject.GetComponent<AllianceBannerMediator>();
                view.gameObject.SetActive(flag);
            }, info.flag, "info");
        }
        else if (!flag && _bannerMediator != null)
        {
            App.GUIMgr.RmvSubview(View, GUIViewId.AllianceBannerView);
            _bannerMediator = null;
        }
        else
        {
        }
        View.infoViewRoot.gameObject.SetActive(!flag);
    }

    /// <summary>
    /// Blanks the stat labels and hides the announcement input, the modify-flag button and the
    /// announcement label until updateViewInfo sets them from the received info.
    /// </summary>
    private void InitViewInfo()
    {
        View.lblName.text = string.Empty;
        View.lblAnnouncementInner.text = string.Empty;
        View.lblLevel.text = string.Empty;
        View.lblMemebers.text = string.Empty;
        View.lblGold.text = string.Empty;
        View.lblPower.text = string.Empty;
        View.lblCaptured.text = string.Empty;
        View.lblLanguage.text = string.Empty;
        View.lblAllianceGiftName.text = DI18n.T("button.alliance_gift");

        View.inpAnnouncementInner.gameObject.SetActive(false);
        View.btnModifyFlag.gameObject.SetActive(false);
        View.inpAnnouncementInner.value = string.Empty;
        View.lblAnnouncementInner.gameObject.SetActive(false);
    }

    private void updateViewInfo()
    {
        View.lblAnnounceTitle.text = DI18n.T("alliance.inside_announcement");
        View.lblStatsTitle.text = DI18n.T("alliance.stats");
        View.lblReportTitle.text = DI18n.T("alliance.event");
        View.lblLevelTitle.text = DI18n.T("alliance.level");
        View.lblMembersTitle.text = DI18n.T("alliance.member");
        View.lblGoldTitle.text = DI18n.T("alliance.fund");
        View.lblPowerTitle.text = DI18n.T("alliance.power");
        View.lblCapturedTitle.text = DI18n.T("alliance.flag_count");
        View.lblLanguagetitle.text = DI18n.T("dialog.alliance.language");

        var info = App.ProxyMgr.AllianceProxy.allianceInfo;

        // Looks up the table row for the alliance's level to get its member limit.
        var allianceTable = GDSKit.alliance.GetInstance((int)info.level);
        View.lblName.text = string.Format("[{0}]  {1}", info.tag, info.name);
        View.lblAnnouncementInner.text = info.announcement;
        View.inpAnnouncementInner.defaultText = DI18n.T("alliance.initial_inside_announcement");
        View.lblLevel.text = info.level.ToString();
        View.lbAllianceMail.text = DI18n.T("button.alliance_mail");

        string membersString = string.Empty;
        View.lblMemebers.color = Color.white;
        // Below the limit, the count and the limit get separate colors; for example 12 of 50 gives
        // "[c4b596]12[-][f0c067]/50[-]". At or over the limit, the whole "50/50" is wrapped in
        // [fa7800].
        if (info.memberCount < allianceTable.quantity_limit)
        {
            string memberString = "[c4b596]" + info.memberCount.ToString() + "[-]";
            string limitCountString = "[f0c067]" + "/" + allianceTable.quantity_limit.ToString() + "[-]";
            membersString = string.Format("{0}{1}", memberString, limitCountString);
        }
        else
        {
            string memberString = string.Format("{0}/{1}", info.memberCount, allianceTable.quantity_limit);
            memberString = "[fa7800]" + memberString + "[-]";
            membersString = memberString;
        }

        View.lblMemebers.text = membersString;

        View.lblGold.text = info.gold.ToString();
        View.lblPower.text = info.power.ToString();
        View.lblCaptured.text = info.placedFlag.ToString();
        // Builds the language key from the lowercased lang value under dialog.setting.translate.
        View.lblLanguage.text = DI18n.T(string.Format("dialog.setting.translate.{0}", info.lang.ToString().ToLower()));
        View.SetBanner(info.flag);

        View.sprAnnouncementInnerBackground.gameObject.SetActive(View.inpAnnouncementInner.isSelected);
        // Members with the edit_inside_announcement permission see the editable input, and others
        // see the read-only label; the modify-flag button needs change_flag.
        View.inpAnnouncementInner.gameObject.SetActive(App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.edit_inside_announcement));
        View.btnModifyFlag.gameObject.SetActive(App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.change_flag));
        View.inpAnnouncementInner.value = info.announcement;
        View.lblAnnouncementInner.gameObject.SetActive(!App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.edit_inside_announcement));
        refreshUpgradeStatus();
    }

    private void updateDiary()
    {
        View.SetReportsData(App.ProxyMgr.AllianceProxy.diaryDataList);
    }

    /// <summary>
    /// While upgrading, the level label, its title and the upgrade button are hidden, and the
    /// upgrading title shows the next level (level 4 reads 5) with the time left as upgradeAt minus
    /// the current server time. Otherwise the level is shown, and the upgrade button appears when
    /// CanDoUpgradeIgnoreCost is true.
    /// </summary>
    private void refreshUpgradeStatus()
    {
        var proxy = App.ProxyMgr.AllianceProxy;
        if (proxy.allianceInfo == null)
        {
            return;
        }

        if (proxy.IsUpgrading())
        {
            Utils.SetActiveBatch(false, new GameObject[] { View.btnUpgrade.gameObject, View.lblLevel.gameObject, View.lblLevelTitle.gameObject });
            Utils.SetActiveBatch(true, new GameObject[] { View.lblUpgradingTitle.gameObject, View.lblUpgradingTime.gameObject });
            var param = new Dictionary<string, object>();
            param.Add("alliance_level", "[F0C067]" + (proxy.allianceInfo.level + 1) + "[-]");
            View.lblUpgradingTitle.text = DI18n.T("dialog.alliance_upgrade.ing", param);
            ulong curTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            View.lblUpgradingTime.text = TimeFormatter.FormatH2M2S2Trim((int)(proxy.allianceInfo.upgradeAt - curTime)).TrimEnd(' ');
        }
        else
        {
            Utils.SetActiveBatch(true, new GameObject[] { View.lblLevel.gameObject, View.lblLevelTitle.gameObject }); 
            Utils.SetActiveBatch(false, new GameObject[] { View.lblUpgradingTitle.gameObject, View.lblUpgradingTime.gameObject });
            View.lblLevel.text = proxy.allianceInfo.level.ToString();
            View.lblLevelTitle.text = DI18n.T("alliance.level");
            Utils.SetActive(View.btnUpgrade.gameObject, proxy.CanDoUpgradeIgnoreCost());
        }
        
    }

    private void OnClickAllianceMail(GameObject go)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.NewMail, App.ProxyMgr.AllianceProxy.allianceInfo, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }

    private void OnClickAllianceGift(GameObject go)
    {
        App.EventMgr.PostLuaEvent("showAllianceGiftsLayout");
    }

    /// <summary>
    /// Runs on each heartbeat while the screen is visible. The gift animator is turned off once the
    /// claim end time is before server time and turned on while it is after; at exact equality it
    /// keeps its state.
    /// </summary>
    private void UpdateBtnAllianceGiftStatus()
    {
        ulong curTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        if (View.allianceGiftAnimatior.enabled && (ulong)App.ProxyMgr.AllianceProxy.allianceGiftCanClaimEndTime < curTime)
        {
            View.allianceGiftAnimatior.enabled = false;
        }
        if (!View.allianceGiftAnimatior.enabled && (ulong)App.ProxyMgr.AllianceProxy.allianceGiftCanClaimEndTime > curTime)
        {
            View.allianceGiftAnimatior.enabled = true;
        }
    }


}
