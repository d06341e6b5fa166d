/*
 * Builds the action menu shown for another player, identified by the player id string passed to
 * OnOpen. OnOpen asks for the player's simple info, and the reply arrives as PlayerSimpleInfo.
 * OnPlayerSimpleInfoReceived keeps only the reply for this id, stores it in mPlayerInfo and passes
 * the button list to the view. Info and mail buttons are always offered; members of the same
 * alliance also get reinforce and transport, plus change title and kick when the local player
 * holds that permission and a higher title. Each button handler reads the stored mPlayerInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;

public class PlayerOperateMediator : Mediator<PlayerOperateDialog>
{
    /// <summary>
    /// One menu button: its click handler, the localisation key of its caption, and its icon sprite
    /// name.
    /// </summary>
    public class PlayerOperateFuncBtnInfo
    {
        public Action hdlOnBtnClicked;
        public string btnNameKey;
        public string btnSpriteName;
    }

    /// <summary>
    /// mPlayerId is set on open, and mPlayerInfo stays null until the matching reply arrives.
    /// </summary>
    RpPlayerInfo mPlayerInfo;
    string mPlayerId;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.PlayerSimpleInfo, OnPlayerSimpleInfoReceived);
    }

    public override void OnOpen(object param)
    {
        View.initBanner();
        mPlayerId = param as string;
        // View.SetData is called here with no arguments, and again with the button list and player
        // info once the reply comes in.
        App.ProxyMgr.PlayerInfoProxy.GetPlayerSimpleInfo(mPlayerId);
        View.SetData();
        base.OnOpen(param);
    }

    void OnPlayerSimpleInfoReceived(object param)
    {
        RpPlayerInfo playerInfo = param as RpPlayerInfo;

        // Replies for any other player id are ignored.
        if (playerInfo.playerId != mPlayerId)
            return;
        mPlayerInfo = playerInfo;

        #region creatFunctionBtn
        List<PlayerOperateFuncBtnInfo> btnInfos = new List<PlayerOperateFuncBtnInfo>();
        btnInfos.Add(createMemberInfo(MemberManagementType.MEMBER_MANAGEMENT_PLAYER_INFO));
        btnInfos.Add(createMemberInfo(MemberManagementType.MEMBER_MANAGEMENT_MAIL));
       
        if (App.ProxyMgr.AllianceProxy.IsSameAlliance(mPlayerInfo.allianceId)) //---是自己的联盟---
        {
            // Both title actions need the permission and a title that isTitleHigher ranks above
            // the target's.
            if (App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.change_rank)
                && AllianceProxy.isTitleHigher(App.ProxyMgr.PlayerProxy.player.allianceTitle,mPlayerInfo.allianceTitle))
            {
                btnInfos.Add(createMemberInfo(MemberManagementType.MEMBER_MANAGEMENT_CHANGE_TITLE));
            }
            if (App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.kick_off_alliance_member)
                && AllianceProxy.isTitleHigher(App.ProxyMgr.PlayerProxy.player.allianceTitle, mPlayerInfo.allianceTitle))
            {
                btnInfos.Add(createMemberInfo(MemberManagementType.MEMBER_MANAGEMENT_KICK_OUT));
            }

            // Reinforce and transport are offered to every member of the same alliance, whatever
            // their title.
            btnInfos.Add(createMemberInfo(proto_structs.MemberManagementType.MEMBER_MANAGEMENT_REINFORCE));
            btnInfos.Add(createMemberInfo(proto_structs.MemberManagementType.MEMBER_MANAGEMENT_TRANSPORT));
        }

        #endregion
        View.SetData(btnInfos,mPlayerInfo);
    }

    private PlayerOperateFuncBtnInfo createMemberInfo(MemberManagementType manageMent)
    {
        PlayerOperateFuncBtnInfo btnInfo = new PlayerOperateFuncBtnInfo();
        // A type not listed here returns a button with all fields null.
        switch (manageMent)
        {
            case MemberManagementType.MEMBER_MANAGEMENT_PLAYER_INFO:
                btnInfo.btnNameKey = "button.player_info";
                btnInfo.btnSpriteName = "manage_icon_alliance_info";
                btnInfo.hdlOnBtnClicked = onMemberInfoBtnClicked;
                break;

            case MemberManagementType.MEMBER_MANAGEMENT_REINFORCE:
                btnInfo.btnNameKey = "button.reinforcement";
                btnInfo.btnSpriteName = "manage_icon_alliance_reinforce";
                btnInfo.hdlOnBtnClicked = OnReinforceBtnClicked;
                break;

            case MemberManagementType.MEMBER_MANAGEMENT_TRANSPORT:
                btnInfo.btnNameKey = "button.transport";
                btnInfo.btnSpriteName = "manage_icon_alliance_transport";
                btnInfo.hdlOnBtnClicked = onTransportBtnClicked;
                break;

            case MemberManagementType.MEMBER_MANAGEMENT_MAIL:
                btnInfo.btnNameKey = "button.mail";
                btnInfo.btnSpriteName = "manage_icon_alliance_mail";
                btnInfo.hdlOnBtnClicked = onMailBtnClicked;
                break;

            case MemberManagementType.MEMBER_MANAGEMENT_CHANGE_TITLE:
                btnInfo.btnNameKey = "button.change_rank";
                btnInfo.btnSpriteName = "manage_icon_alliance_title";
                btnInfo.hdlOnBtnClicked = onChangeTitleBtnClicked;
                break;

            case MemberManagementType.MEMBER_MANAGEMENT_KICK_OUT:
                btnInfo.btnNameKey = "button.kick_off_alliance";
                btnInfo.btnSpriteName = "manage_icon_alliance_kick";
                btnInfo.hdlOnBtnClicked = onKickBtnClicked;
                break;
        }
        return btnInfo;
    }


    void onMemberInfoBtnClicked()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, mPlayerId, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }

    void OnReinforceBtnClicked()
    {
        // Either coordinate outside 0 to 512 shows the exile toast instead; for example, cityX 600
        // never moves the map.
        if ((int)mPlayerInfo.cityX > 512 || (int)mPlayerInfo.cityX < 0 ||
            (int)mPlayerInfo.cityY > 512 || (int)mPlayerInfo.cityY < 0)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("dialog.ally_exile"), -1, false);
        }
        else
        {
            // Closes this dialog and the event menu, then moves the map to the member's city.
            App.GUIMgr.CloseDialog(GUIDialogId.PlayerOperate, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
            App.GUIMgr.MainChrome.CloseEventMenu(null);

            Coord coord = new Coord((int)mPlayerInfo.cityX,(int)mPlayerInfo.cityY);
            App.ProxyMgr.MapProxy.MoveTo(coord,null);
        }
    }

    void onTransportBtnClicked()
    {
        if ((int)mPlayerInfo.cityX > 512 || (int)mPlayerInfo.cityX < 0 ||
            (int)mPlayerInfo.cityY > 512 || (int)mPlayerInfo.cityY < 0)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("dialog.ally_exile"), -1, false);
            return;
        }

        // The transport dialog opens only after this one has closed, and it receives mPlayerInfo,
        // which AllianceTransportMediator.OnOpen reads as its target.
        GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest();
        request.dialogId = GUIDialogId.PlayerOperate;
        request.afterClosed = () =>
        {
            App.GUIMgr.OpenDialog(GUIDialogId.AllianceTransport, mPlayerInfo, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        };
        App.GUIMgr.CloseDialog(request);
    }

    void onMailBtnClicked()
    {
        // Mail needs the reply, so a click before it arrives does nothing.
        if (mPlayerInfo != null)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.NewMail, mPlayerInfo, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
    }

    void onChangeTitleBtnClicked()
    {
        // Closes this dialog, then opens the title change dialog for the same player with the
        // WaitUntilAllClosed option.
        App.GUIMgr.CloseDialog(GUIDialogId.PlayerOperate, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        App.GUIMgr.OpenDialog(GUIDialogId.AllianceChangeTitle, mPlayerInfo, null, null, GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed);
    }

    void onKickBtnClicked()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("player_name", mPlayerInfo.playerName);
        string content = DI18n.T("popup.confirm_to_kick_off_alliance_member", data);

        // Runs only if the player confirms: the kick is sent, and on success this dialog closes
        // and the member list is told to refresh.
        Action onConfirm = () =>
        {
            SocketMgr.SuccessCallback kickOutCallback = () =>
            {
                var request = new GUIMgr.GUIDialogCloseRequest();
                request.dialogId = GUIDialogId.PlayerOperate;
                request.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
                App.GUIMgr.CloseDialog(request);

                App.EventMgr.Post(EventId.AllianceRefreshMemberList, null);

            };

            App.ProxyMgr.AllianceProxy.AllianceMemberManagement(
                    MemberManagementType.MEMBER_MANAGEMENT_KICK_OUT,
                    mPlayerInfo.playerId, AllianceTitle.ALLIANCE_TITLE_NONE, kickOutCallback);
        };
        // The confirm dialog receives the message text and the action as one pair.
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(content, onConfirm), null, null, GUIMgr.GUIDialogWaitOption.Inherited);

    }

}
