/*
 * Drives the alliance-creation screen. OnOpen fills the labels, seeds a random flag shared with a
 * hidden banner subview, and disables the create button when gold or player level falls short.
 * onClickCreate checks sanction, name length, tag length and gold in that order before asking
 * AllianceProxy to create the alliance; server rejections come back through onValidateFailed. Both
 * the local checks and the server rejections report through updateValidCheckTips, whose three
 * array slots are name, tag and flag. The flag editor is the banner subview: showFlagPage swaps it
 * with createRoot, and the shared confirm and cancel events close it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;

public class AllianceCreateMediator : ShowHideMediator<AllianceCreateView>
{
    /// <summary>
    /// Names shorter than this are rejected in onClickCreate; for example "ab" (length 2) fails and
    /// "abc" passes.
    /// </summary>
    private const int MIN_NAME_LENGTH = 3;
    /// <summary>
    /// The tag must be exactly this length, not at most this length: "AB" and "ABCD" both fail the
    /// check in onClickCreate.
    /// </summary>
    private const int TAG_LENGTH_LIMIT = 3;

    /// <summary>
    /// Set only when the AddSubview callback in OnOpen runs; until then showFlagPage skips the
    /// banner and only toggles createRoot.
    /// </summary>
    private AllianceBannerMediator _allianceBannerMediator;
    /// <summary>
    /// The random flag made on open; it is given both to objFlag and to the banner subview so that
    /// both start from the same flag.
    /// </summary>
    private string initRandomString = string.Empty;

    public AllianceCreateMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.AllianceCreateSuccess, onCreateSuccess);
        AddListener(EventId.AllianceValidateFailed, onValidateFailed);
        AddListener(EventId.AllianceChangeFlagConfirm, onChangeFlagConfirm);
        AddListener(EventId.AllianceChangeFlagCancel, onChangeFlagCancel);

        UIEventListener.Get(View.btnCreate.gameObject).onClick += onClickCreate;
        UIEventListener.Get(View.btnChangeFlag.gameObject).onClick += onClickModifyFlag;

        // The name is reformatted only on submit, not on each keystroke.
        EventDelegate.Add(View.inpName.onSubmit, OnInputNameChange);
    }

    public void OnInputNameChange()
    {
        View.inpName.value = Utils.FormatInputFinalString(View.inpName.value);
    }

    public override void OnOpen(object param)
    {
        View.initBanner();

        View.lblNameDesc.text = DI18n.T("alliance.desc_to_input_alliance_name");
        View.lblTagDesc.text = DI18n.T("alliance.desc_to_input_alliance_abb");
        View.lblCreateButton.text = DI18n.T("button.create_alliance");
        View.inpName.defaultText = DI18n.T("alliance.guide_to_input_alliance_name");
        View.inpTag.defaultText = DI18n.T("alliance.guide_to_input_alliance_abb");
        View.lblChangeFlag.text = DI18n.T("button.edit_alliance_flag");

        // The same color is used for the text and the caret of both inputs.
        View.inpName.activeTextColor = new Color(1, 248f / 255, 202f / 255, 1);
        View.inpTag.activeTextColor = new Color(1, 248f / 255, 202f / 255, 1);
        View.inpName.caretColor = new Color(1, 248f / 255, 202f / 255, 1);
        View.inpTag.caretColor = new Color(1, 248f / 255, 202f / 255, 1);

        // Every validation indicator starts hidden on each open, so tips shown earlier do not
        // linger.
        View.sprValidName.gameObject.SetActive(false);
        View.sprValidTag.gameObject.SetActive(false);
        View.sprInvalidName.gameObject.SetActive(false);
        View.sprInvalidTag.gameObject.SetActive(false);
        View.lblValidNameTips.gameObject.SetActive(false);
        View.lblValidTagTips.gameObject.SetActive(false);
        View.sprValidFlag.gameObject.SetActive(false);
        View.lblValidFlagTips.gameObject.SetActive(false);

        initRandomString = View.objFlag.GetRandomizedFlagStr();
        View.objFlag.SetFlagStr(initRandomString);
        // The banner subview is created now but hidden at once in its callback; onClickModifyFlag
        // shows it later through showFlagPage.
        App.GUIMgr.AddSubview(View, View.gameObject, GUIViewId.AllianceBannerView, Vector3.zero, (view) =>
        {
            _allianceBannerMediator = view.gameObject.GetComponent<AllianceBannerMediator>();
            view.gameObject.SetActive(false);
        }, initRandomString, "create");

        // The level hint is shown only when the player's level is too low; its text carries the
        // required level read from the creat_alliance_need_level parameter.
        View.lblCreateLevelLimit.gameObject.SetActive(!App.ProxyMgr.AllianceProxy.isLevelEnoughToCreateAlliance());
        var levelParam = new Dictionary<string, object>();
        levelParam.Add("player_level", GDSKit.parameter.GetInstance("creat_alliance_need_level").parameter_value);
        View.lblCreateLevelLimit.text = DI18n.T("dialog.create_alliance.need_player_level", levelParam);

        View.lblNeedMoney.text = GDSKit.parameter.GetInstance("creat_alliance_need_gold").parameter_value;

        int requestVipLv;
        if( GDSKit.parameter.HasInstance( "create_alliance_need_vip_level"))
        {
            requestVipLv = int.Parse(GDSKit.parameter.GetInstance("create_alliance_need_vip_level").parameter_value);
        }
        else
        {
            requestVipLv = 2; // hard code here cause of no csv
        }
        int curVipLv = App.ProxyMgr.VIPProxy.VIPLevel();
        // At or above the required VIP level (for example required 2, player at 3) the gold cost,
        // its icon and the VIP tip are hidden; below it the tip shows the required level.
        if( curVipLv >= requestVipLv)
        {
            Utils.SetActive(View.objViPTips, false);
            Utils.SetActive(View.lblNeedMoney.gameObject, false);
            Utils.SetActive(View.sprMoneyIcon.gameObject, false);
        }
        else
        {
            View.lblVipLevel.text = requestVipLv.ToString();
            View.lblVipFreeTip.text = DI18n.T("dialog.create_alliance.create_alliance_need_vip_level");
        }

        // The button is disabled on open when gold or level is short. onClickCreate repeats only
        // the gold check, so a level shortfall depends on this disabled state.
        if (!App.ProxyMgr.AllianceProxy.isHaveEnoughMoneyCreateAlliance())
        {
            View.btnCreate.isEnabled = false;
            // 250/120/0 is the same color as the FA7800 tag used in the validation tips.
            View.lblNeedMoney.color = new Color(250f / 255, 120f / 255, 0f / 255f);
        }

        if (!App.ProxyMgr.AllianceProxy.isLevelEnoughToCreateAlliance())
        {
            View.btnCreate.isEnabled = false;
        }
    }


    /// <summary>
    /// Shows or hides each field's indicator by index: 0 name, 1 tag, 2 flag. A slot with showFlag
    /// false has all its parts hidden. With it true, name and tag show the valid or invalid sprite
    /// according to valid[i], plus the tip text. The flag slot differs: sprValidFlag and its tip
    /// appear only when valid[2] is false. Every caller passes valid as a fresh all-false array, so
    /// any slot that is shown displays as invalid.
    /// </summary>
    void updateValidCheckTips(bool[] showFlag, bool[] valid, string[] strTips)
    {
        // All three arrays must have exactly three entries, one per field.
        Utils.Assert(showFlag.Length == 3 && valid.Length == 3 && strTips.Length == 3);

        if (showFlag[0])
        {
            View.sprValidName.gameObject.SetActive(valid[0]);
            View.sprInvalidName.gameObject.SetActive(!valid[0]);
            View.lblValidNameTips.gameObject.SetActive(true);
            View.lblValidNameTips.text = strTips[0];
        }
        else
        {
            View.sprValidName.gameObject.SetActive(false);
            View.sprInvalidName.gameObject.SetActive(false);
            View.lblValidNameTips.gameObject.SetActive(false);
        }

        if (showFlag[1])
        {
            View.sprValidTag.gameObject.SetActive(valid[1]);
            View.sprInvalidTag.gameObject.SetActive(!valid[1]);
            View.lblValidTagTips.gameObject.SetActive(true);
            View.lblValidTagTips.text = strTips[1];
        }
        else
        {
            View.sprValidTag.gameObject.SetActive(false);
            View.sprInvalidTag.gameObject.SetActive(false);
            View.lblValidTagTips.gameObject.SetActive(false);
        }
        if (showFlag[2])
        {
            View.sprValidFlag.gameObject.SetActive(!valid[2]);
            View.lblValidFlagTips.gameObject.SetActive(!valid[2]);
            View.lblValidFlagTips.text = strTips[2];
        }
        else
        {
            View.sprValidFlag.gameObject.SetActive(false);
            View.lblValidFlagTips.gameObject.SetActive(false);
        }
    }

    private void onCreateSuccess(object obj)
    {
    }

    #region This option page

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure, so only one problem is reported
    /// at a time: sanction, name length, tag length, then gold. Only when all of them pass is the
    /// request sent with the name, the tag and the current flag string.
    /// </summary>
    private void onClickCreate(GameObject go)
    {
        // 战争状态惩罚
        var playerProxy = App.ProxyMgr.PlayerProxy;
        // A sanctioned player gets the sanction dialog, and none of the field checks run.
        if (playerProxy.IsInAllianceSanction())
        {
            App.GUIMgr.OpenDialog(GUIDialogId.AllianceSanction);
            return;
        }

        // A null or empty name counts as too short. Only the name slot is shown, which also hides
        // any tag or flag tip left from before.
        if (string.IsNullOrEmpty(View.inpName.value) || View.inpName.value.Length < MIN_NAME_LENGTH)
        {
            var showFlags = new bool[] { true, false, false };
            var valid = new bool[3];
            var tips = new string[] { string.Format("[FA7800]{0}", DI18n.T("alliance.error.alliance_name_length_too_short")), "", "" };
            updateValidCheckTips(showFlags, valid, tips);
        }
        else if (View.inpTag.value.Length != TAG_LENGTH_LIMIT)
        {
            bool[] showFlags = new bool[] { false, true, false };
            bool[] valid = new bool[3];
            string[] tips = new string[] { "", string.Format("[FA7800]{0}", DI18n.T("alliance.error.alliance_abb_length_too_short")), "" };
            updateValidCheckTips(showFlags, valid, tips);
        }
        else if (!App.ProxyMgr.AllianceProxy.isHaveEnoughMoneyCreateAlliance())
        {
            // Gold can change after opening, so it is checked again here, and the button is
            // disabled the same way as in OnOpen.
            View.btnCreate.isEnabled = false;
            View.lblNeedMoney.color = new Color(250f / 255, 120f / 255, 0f / 255f);
        }
        else
        {
            App.ProxyMgr.AllianceProxy.CreateAlliance(View.inpName.value, View.inpTag.value, View.objFlag.GetFlagStr());
        }
    }

    private void onClickModifyFlag(GameObject go)
    {
        showFlagPage(true);
    }

    /// <summary>
    /// When flag is true, shows the banner subview (if it exists) and hides createRoot; when false,
    /// does the reverse. The subview is kept and only hidden.
    /// </summary>
    private void showFlagPage(bool flag)
    {
        if (_allianceBannerMediator != null)
        {
            _allianceBannerMediator.gameObject.SetActive(flag);
        }
        View.createRoot.gameObject.SetActive(!flag);
    }

    #endregion

    /// <summary>
    /// AllianceInfoMediator also handles the flag confirm and cancel events, acting only when the
    /// player has an alliance. This mediator acts only when the player has none, so each event is
    /// handled by the screen that matches the player's state.
    /// </summary>
    private void onChangeFlagConfirm(object obj)
    {
        if (!string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId))
            return;
        showFlagPage(false);
        // Copies the flag picked in the banner editor into the preview and clears any
        // flag-duplicated tip.
        View.objFlag.SetFlagStr(_allianceBannerMediator.View.banner.GetFlagStr());
        View.sprValidFlag.gameObject.SetActive(false);
        View.lblValidFlagTips.gameObject.SetActive(false);
    }

    private void onChangeFlagCancel(object obj)
    {
        if (!string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId))
            return;
        showFlagPage(false);
    }

    /// <summary>
    /// Turns the server's error list into one tips update. Each recognized duplicate type marks its
    /// slot as shown and invalid with the message. Unknown types are ignored, a repeated type keeps
    /// the last message, and slots with no error are hidden, which clears earlier tips.
    /// </summary>
    private void onValidateFailed(object obj)
    {
        RpAllianceValidateFailed rp = obj as RpAllianceValidateFailed;
        if (rp != null)
        {
            bool[] showFlags = new bool[3];
            bool[] valid = new bool[3];
            string[] tips = new string[] { string.Empty, string.Empty, string.Empty };
            foreach (var v in rp.errorList)
            {
                if (v.type == AllianceValidateType.VALIDATE_ALLIANCE_NAME_DUPLICATED)
                {
                    showFlags[0] = true;
                    valid[0] = false;
                    tips[0] = String.Format("[FA7800]{0}", v.message);
                }
                else if (v.type == AllianceValidateType.VALIDATE_ALLIANCE_TAG_DUPLICATED)
                {
                    showFlags[1] = true;
                    valid[1] = false;
                    tips[1] = String.Format("[FA7800]{0}", v.message);
                }
                else if (v.type == AllianceValidateType.VALIDATE_ALLIANCE_FLAG_DUPLICATED)
                {
                    showFlags[2] = true;
                    valid[2] = false;
                    tips[2] = String.Format("[FA7800]{0}", v.message);
                }
            }
            updateValidCheckTips(showFlags, valid, tips);
        }
    }
}
