/*
 * Drives the alliance management panel: the auto-join toggle, the required-level input, the
 * disband button and its countdown, the language label and the outside announcement. Init clones
 * the auto-join item from settingTemplate and fills the fixed texts, so it has to run before
 * SetSettingData, which calls methods on that item. SetSettingData and RefreshView read the
 * current alliance from AllianceProxy and show or enable controls according to the player's title
 * and purview. User edits go out through the hdl callbacks set by the owner, with two exceptions:
 * the announcement, which is sent straight to AllianceProxy, and the language change, which opens
 * a dialog.
 */
using System;
using UnityEngine;
using GDSKit;


public partial class AllianceManagementView : GUIView
{
    /// <summary>
    /// Created in Init from settingTemplate and null until then, so SetSettingData depends on Init
    /// having run.
    /// </summary>
    AllianceSettingItem mAutoJoin = null;

    public UILabel lblSetting;
    public UILabel lblAppliacations;
    public UILabel lblFixReqLevel;
    public UILabel lblReqLevel;

    public UIInput inputReqLevel;
    public GUIAnchor anchReqLevelInput;
    public UIGrid gridJoin;
    public AllianceSettingItem settingTemplate;
    public UILabel lblDisband;
    public UILabel lblRemainTime;
    public UILabel lblCancel;
    public UILabel lblChangeLanguage;
    public UIButton btnDisband;
    public UIButton btnCancel;
    public UILabel lblCurrentLanguage;

    public AllianceApplicationListView appliactionListView;

    // Announcement
    public UILabel lblAnnouncementTitle;
    public UILabel lblAnnouncementOut;
    public UIInput inpAnnouncementOut;
    public UISprite sprAnnouncementOutBackground;

    /// <summary>
    /// Owner callbacks; each handler method checks for null before calling, so an unset callback
    /// makes its action a no-op.
    /// </summary>
    public Action<uint> hdlChangeReqLevel;
    public Action<bool> hdlJoinConditionChange;
    public Action hdlBtnDisbandClicked;
    public Action hdlBtnCancelClicked;

    //
    // Public methods
    //
    public void Init()
    {
        // 设置
        lblSetting.text = DI18n.T("alliance.manage_setting");
        lblSetting.GetComponent<GUIAnchor>().SetDirty();
        // 查看入盟申请
        lblAppliacations.text = DI18n.T("alliance.application");
        // 入盟要求
        lblFixReqLevel.text = DI18n.T("alliance.management.require_level");
        lblFixReqLevel.GetComponent<GUIAnchor>().SetDirty();
        anchReqLevelInput.SetDirty();
        // Placeholder of 1 until SetSettingData writes the alliance's required level.
        lblReqLevel.text = "1";
        lblReqLevel.GetComponent<GUIAnchor>().SetDirty();

        // The clone is parented into gridJoin below. Its value changes go to
        // onJoinConditionChange, which forwards them to hdlJoinConditionChange.
        mAutoJoin = (UnityEngine.Object.Instantiate(settingTemplate.gameObject) as GameObject).GetComponent<AllianceSettingItem>();
        mAutoJoin.setValue("alliance.management.auto_join");
        mAutoJoin.hdlValueChange = onJoinConditionChange;

        //解散联盟
        lblCancel.text = DI18n.T("Cancle");
        lblCancel.GetComponent<GUIAnchor>().SetDirty();
        lblDisband.text = DI18n.T("button.dismiss_alliance");
        lblDisband.GetComponent<GUIAnchor>().SetDirty();
        lblChangeLanguage.text = DI18n.T("button.alliance_language");
        lblChangeLanguage.GetComponent<GUIAnchor>().SetDirty();
        lblCurrentLanguage.text = DI18n.T("dialog.setting.translate." +
                        App.ProxyMgr.AllianceProxy.allianceInfo.lang.ToString().ToLower());

        Utils.AddChildAndReset(gridJoin.gameObject, mAutoJoin.gameObject);
        Utils.SetActive(mAutoJoin.gameObject, true);

        // Repositions after the child is added so the grid lays out the new item.
        gridJoin.Reposition();

        // Announcement
        lblAnnouncementTitle.text = DI18n.T("alliance.outside_announcement");
        lblAnnouncementOut.text = string.Empty;
        // Both announcement views start hidden. The label is then shown only to players without
        // the edit purview, while RefreshView shows the input to players who have it.
        lblAnnouncementOut.gameObject.SetActive(false);
        inpAnnouncementOut.gameObject.SetActive(false);
        inpAnnouncementOut.value = string.Empty;

        // Init announcement contents
        proto_structs.AllianceInfo info = App.ProxyMgr.AllianceProxy.allianceInfo;
        lblAnnouncementOut.text = info.desc;
        lblAnnouncementOut.gameObject.SetActive(!App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.edit_outside_announcement));
    }

    public void RefreshView()
    {
        // Refills the language and announcement from the proxy on each call. The highlight
        // background follows whether the input has focus, and the input value is reset to the
        // stored desc, which replaces any unsent text.
        proto_structs.AllianceInfo info = App.ProxyMgr.AllianceProxy.allianceInfo;
        lblCurrentLanguage.text = DI18n.T("dialog.setting.translate." +
                App.ProxyMgr.AllianceProxy.allianceInfo.lang.ToString().ToLower());
        // Refreah announcement contents
        lblAnnouncementOut.text = info.desc;
        inpAnnouncementOut.defaultText = DI18n.T("alliance.initial_outside_announcement");
        // 设置区分按钮颜色
        sprAnnouncementOutBackground.gameObject.SetActive(inpAnnouncementOut.isSelected);

        // 设置文本栏目的显示
        inpAnnouncementOut.gameObject.SetActive(App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.edit_outside_announcement));

        inpAnnouncementOut.value = info.desc;
    }

    public void SetSettingData(proto_structs.AllianceInfo allianceInfo)
    {
        // With no alliance info, only the level label is cleared; the toggle, buttons and
        // countdown keep their current state.
        if (allianceInfo == null)
        {
            lblReqLevel.text = string.Empty;
            return;
        }
        mAutoJoin.setSelect(allianceInfo.openEnrollment);
        lblReqLevel.text = allianceInfo.requiredLevel.ToString();
        lblReqLevel.GetComponent<GUIAnchor>().SetDirty();
        // The input mirrors the label, so editing starts from the stored level.
        inputReqLevel.value = lblReqLevel.text;

        // 解散按钮
        proto_structs.AllianceTitle title = App.ProxyMgr.PlayerProxy.player.allianceTitle;
        // Only the leader sees the disband button; the cancel button is hidden for every title.
        if (title == proto_structs.AllianceTitle.ALLIANCE_TITLE_LEADER)
        {
            Utils.SetActive(btnCancel.gameObject, false);
            Utils.SetActive(btnDisband.gameObject, true);
        }
        else
        {
            Utils.SetActive(btnCancel.gameObject, false);
            Utils.SetActive(btnDisband.gameObject, false);
        }

        // The toggle and the level input respond only for players with the matching purview; other
        // players see the values but cannot change them.
        mAutoJoin.setClickAble(App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.join_set));
        inputReqLevel.enabled = App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.require_level_set);

        RefreshDisbandTime(allianceInfo);

        Utils.SetActive(lblRemainTime.gameObject, false);
    }

    /// <summary>
    /// Clamps the typed level into 1..100 as it changes. Empty text is left alone; text that does
    /// not parse as int, or a value below 1, becomes 1; a value above 100 becomes 100. For example,
    /// 0 becomes 1, 250 becomes 100 and 42 is kept. A number too large for int fails the parse and
    /// also becomes 1.
    /// </summary>
    public void onReqLevelChange()
    {
        if (string.IsNullOrEmpty(inputReqLevel.value))
        {
            return;
        }
        int data = 0;
        if (!int.TryParse(inputReqLevel.value, out data))
        {
            inputReqLevel.value = "1";
            return;
        }
        if (data < 1)
        {
            inputReqLevel.value = "1";
        }
        if (data > 100)
        {
            inputReqLevel.value = 100u.ToString();
        }
    }
    public void onReqLevelCommit()
    {
        if (hdlChangeReqLevel != null)
        {
            // Sends the number typed into inputReqLevel; text that is not a number is not sent.
            uint level;
            if (uint.TryParse(inputReqLevel.value, out level))
            {
                hdlChangeReqLevel(level);
            }
        }
    }

    /// <summary>
    /// Refuses with a notice while alliance territory exists. Otherwise it asks twice, with the
    /// first text chosen by IsAbsolvedFromSanction, and only the second confirmation calls
    /// hdlBtnDisbandClicked.
    /// </summary>
    public void onBtnDisbandClicked()
    {
        if (App.ProxyMgr.AllianceTerritoryProxy.IsExistAllianceTerritory())
        {
            App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, DI18n.T("popup.dismiss_alliance_fail.need_destroy_alliance_buildings"));
            return;
        }

        string notice = App.ProxyMgr.PlayerProxy.IsAbsolvedFromSanction()
            ? DI18n.T("popup.confirm_to_dismiss_alliance_3")
            : DI18n.T("popup.confirm_to_dismiss_alliance_1");
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, 
                              new Tupple<string, Action>(notice,
                                     () =>
                                     {
                                         // The second confirmation is opened with
                                         // WaitForEndOfQueue, so it waits for the end of the
                                         // dialog queue.
                                         App.GUIMgr.OpenDialog( GUIDialogId.DoubleConfirm,
                                                               new Tupple<string, Action>(
                                                                   DI18n.T("popup.confirm_to_dismiss_alliance_2"),
                                                                   () =>
                                                                   {
                                                                       if (hdlBtnDisbandClicked != null)
                                                                           hdlBtnDisbandClicked();
                                                                   }),
                                                               null, null, GUIMgr.GUIDialogWaitOption.WaitForEndOfQueue
                                         );
                                     })
        );
    }
    public void onBtnCancelClicked()
    {
        if (hdlBtnCancelClicked != null)
        {
            hdlBtnCancelClicked();
        }
    }



    public void RefreshDisbandTime(proto_structs.AllianceInfo allianceInfo)
    {
        // 解散倒计时: shown only while a disband is pending (dismissAt still ahead of server time).
        ulong now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        bool pending = allianceInfo.dismissAt > now;
        Utils.SetActive(lblRemainTime.gameObject, pending);
        // The difference is taken only when the disband is pending, so the ulong subtraction
        // cannot wrap. For example, dismissAt 1000 and now 400 give 600, which FormatH2M2S2Trim
        // formats.
        lblRemainTime.text = pending ? TimeFormatter.FormatH2M2S2Trim(allianceInfo.dismissAt - now) : string.Empty;
    }

    private void onJoinConditionChange(bool autoJoin)
    {
        if (hdlJoinConditionChange != null)
        {
            hdlJoinConditionChange(autoJoin);
        }
    }

    /// <summary>
    /// Only opens the language dialog; lblCurrentLanguage changes the next time RefreshView runs.
    /// </summary>
    public void OnBtnChangeLanguageClicked()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.AnnianceChangeLanguage);
    }

    //
    // Announcement
    public void onAnnouncementOutSubmit()
    {
        // 设置区分按钮颜色
        sprAnnouncementOutBackground.gameObject.SetActive(false);
        // Clears focus and the highlight before sending. Newlines are replaced by spaces so the
        // announcement goes up as one line, and desc is the only field set on the struct.
        inpAnnouncementOut.isSelected = false;

        AllianceManagementStruct data = new AllianceManagementStruct();
        data.desc = inpAnnouncementOut.value.Replace("\n", " ");
        App.ProxyMgr.AllianceProxy.AllianceManagement(proto_structs.AllianceManagementType.MANAGEMENT_CHANGE_DESC, data);
    }
}
