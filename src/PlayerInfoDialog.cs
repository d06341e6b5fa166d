using System;
using proto_structs;
using UnityEngine;

/// <summary>
/// Player profile: head icon, name, level and alliance of the player shown, and their battle
/// record. For the player's own profile the icon, rename and nobility (glory) buttons are live;
/// the mediator assigns their handlers.
/// </summary>
public class PlayerInfoDialog : GUIDialog
{
    public UISprite sprIcon;
    public UILabel lblName;
    public UILabel lblLevel;
    public UILabel lblAlliance;
    public UILabel lblKillTroop;
    public UILabel lblLoseTroop;
    public UILabel lblAttackWin;
    public UILabel lblAttackLose;
    public UILabel lblDefenseWin;
    public UILabel lblDefenseLose;
    public UILabel lblSpyTimes;
    public UIButton btnRename;
    public UIButton btnEnterGlory;
    public UILabel lblGloryRank;
    public GameObject gloryNotice;

    public Action hdlOnBtnRenameClicked;
    public Action hdlOnPlayerIconClicked;
    public Action hdlOnEnterGloryClicked;

    bool _isSelf;

    void Awake()
    {
        UIEventListener.Get(btnRename.gameObject).onClick = go => { if (_isSelf && hdlOnBtnRenameClicked != null) hdlOnBtnRenameClicked(); };
        UIEventListener.Get(sprIcon.gameObject).onClick = go => { if (_isSelf && hdlOnPlayerIconClicked != null) hdlOnPlayerIconClicked(); };
        UIEventListener.Get(btnEnterGlory.gameObject).onClick = go => { if (_isSelf && hdlOnEnterGloryClicked != null) hdlOnEnterGloryClicked(); };
    }

    /// <summary>
    /// Null (before the server's answer) shows empty texts.
    /// </summary>
    public void SetData(RpPlayerDetailInfo info)
    {
        _isSelf = info != null && info.playerId == App.ProxyMgr.PlayerProxy.playerId;
        Utils.SetActive(btnRename.gameObject, _isSelf);
        Utils.SetActive(btnEnterGlory.gameObject, _isSelf);

        if (info == null)
        {
            sprIcon.spriteName = string.Empty;
            lblName.text = lblLevel.text = lblAlliance.text = string.Empty;
            lblKillTroop.text = lblLoseTroop.text = lblAttackWin.text = lblAttackLose.text = string.Empty;
            lblDefenseWin.text = lblDefenseLose.text = lblSpyTimes.text = string.Empty;
            Utils.SetActive(gloryNotice, false);
            return;
        }

        sprIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, info.playerIcon);
        lblName.text = info.playerName;
        lblLevel.text = info.playerLevel.ToString();
        lblAlliance.text = string.IsNullOrEmpty(info.allianceId) ? string.Empty : "[" + info.allianceTag + "]" + info.allianceName;
        lblKillTroop.text = info.killTroopCount.ToString();
        lblLoseTroop.text = info.loseTroopCount.ToString();
        lblAttackWin.text = info.attackWinTimes.ToString();
        lblAttackLose.text = info.attackLoseTimes.ToString();
        lblDefenseWin.text = info.defenseWinTimes.ToString();
        lblDefenseLose.text = info.defenseLoseTimes.ToString();
        lblSpyTimes.text = info.spyTimes.ToString();
        UpdateUnlockGloryUI();
    }

    /// <summary>
    /// Own profile only: the nobility rank name and the notice of a rank-up or unclaimed reward.
    /// </summary>
    public void UpdateUnlockGloryUI()
    {
        if (!_isSelf)
        {
            Utils.SetActive(gloryNotice, false);
            return;
        }
        lblGloryRank.text = (string)App.ProxyMgr.PlayerProxy.GetGloryDat("MyRankName");
        Utils.SetActive(gloryNotice, (bool)App.ProxyMgr.PlayerProxy.GetGloryDat("NeedNotify"));
    }
}
