/*
 * Appoints a member, passed in as player info on open, to an alliance title. The title slots come
 * from the proxy's titleCount map. They are rebuilt into items once on open and again whenever a
 * title-count event arrives, and they are shown together with the target's title and the current
 * player's title. Confirming sends a change-title member-management request; on success the dialog
 * closes and a member-list refresh event is posted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EventKit;
using proto_structs;

//任命联盟的职位界面
public class AllianceChangeTitleMediator : Mediator<AlliancechangeTitleDialog>
{
    private RpPlayerInfo mPlayerInfo;

    List<AllianceMember> memberList;

    public AllianceChangeTitleMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();
        View.hdlConfirmBtnClicked = this.onBtnComfirmClicked;
        AddListener(EventId.AllianceTitleCount, onAllianceTitleInfoReceived);
        // Taken once at register, so later opens reuse this list reference.
        memberList = App.ProxyMgr.AllianceProxy.allianceMemberList;        
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        mPlayerInfo = param as RpPlayerInfo;
        // Called with null because the items are drawn from proxy state that is already held.
        onAllianceTitleInfoReceived(null);
    }

    private void onAllianceTitleInfoReceived(object param)
    {
        List<AllianceTitleItemInfo> members = new List<AllianceTitleItemInfo>();
        foreach (KeyValuePair<AllianceTitle, uint> item in App.ProxyMgr.AllianceProxy.titleCount)
        {
            AllianceTitleItemInfo data = new AllianceTitleItemInfo(item.Key, item.Value);
            members.Add(data);
        }
        View.SetData(members, mPlayerInfo.allianceTitle, App.ProxyMgr.PlayerProxy.player.allianceTitle);
    }


    #region BUTTON响应

    /// <summary>
    /// 确认任命
    /// </summary>
    private void onBtnComfirmClicked(AllianceTitle title)
    {
        // 如果是转移盟主
        if (title == AllianceTitle.ALLIANCE_TITLE_LEADER) 
        {
            // Transferring leadership to a member who has been inactive for 3 days or more asks
            // for a second confirmation first; e.g. 3 days 2 hours since last activity gives
            // span.Days 3 and asks, while 2 days 23 hours gives 2 and sends directly.
            for (int i = 0; i < memberList.Count; ++i)
            {
                if (memberList[i].playerId == mPlayerInfo.playerId)
                {
                    TimeSpan span = TimeSpan.FromSeconds(App.ProxyMgr.ApplicationProxy.SecondsSince(memberList[i].lastActiveAt));
                    if (span.Days >= 3)
                    {
                        string confirmTitle = DI18n.T("popup.alliance.member.leader_transfer.confirm");
                        Action confirmHandler = () => { OnFinalCheckAction(title); };
                        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(confirmTitle, confirmHandler), null, null, GUIMgr.GUIDialogWaitOption.Inherited);
                        return;
                    }
                }
            }
        }

        // Other titles, active targets and targets not found in the list go straight to the
        // request.
        OnFinalCheckAction(title);
    }

    private void OnFinalCheckAction(AllianceTitle title) 
    {
        SocketMgr.SuccessCallback callBack = () =>
        {
            App.GUIMgr.CloseDialog(GUIDialogId.AllianceChangeTitle);
            App.EventMgr.Post(EventId.AllianceRefreshMemberList, null);
        };
        App.ProxyMgr.AllianceProxy.AllianceMemberManagement(MemberManagementType.MEMBER_MANAGEMENT_CHANGE_TITLE, mPlayerInfo.playerId, title, callBack);
    }
    #endregion
}
