/*
 * At registration each slot of the nav menu is bound to its index as team position and wired to
 * the handlers here. Team events refresh each slot's lock and team data, and the heartbeat
 * refreshes their job bars. A RaiseMarchTeamNavMenu request is held in _request until
 * LowerMarchTeamNavMenu clears it. While it is held, only idle or empty slots are selectable and
 * no slot can be cancelled. Mail events refresh the unread badges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

/// <summary>
/// Drives the bottom console: fills the march team slots from MarchTeamProxy and handles their
/// fans (squad, position, speed up, recall), keeps the unread counts on the mail and report
/// buttons, and serves the team pick that map info panels ask for with RaiseMarchTeamNavMenu.
/// </summary>
public class ConsoleMenuMediator : Mediator<ConsoleMenu>
{
    /// <summary>
    /// Sent with RaiseMarchTeamNavMenu by a panel that needs a march team: the slot to preselect
    /// (-1 for none) and the work to run when the pick is over (LowerMarchTeamNavMenu).
    /// </summary>
    public class RaiseMarchTeamNavMenuRequest
    {
        public bool needShowTween;
        public bool changeSortingOrder = true;
        /// <summary>
        /// Called once when the request arrives. A result outside 0 to slot count minus 1, or no
        /// handler at all, preselects nothing.
        /// </summary>
        public Func<int> getDefaultPositionHandler;
        /// <summary>
        /// Handed to the task manager one frame after the lower event, once the lowering animations
        /// have been started.
        /// </summary>
        public IEnumerator resumeHandler;
    }

    /// <summary>
    /// The index in this list equals the slot's teamPosition, which OnRaiseMarchTeamNavMenu relies
    /// on when it takes _items[pos].
    /// </summary>
    List<ConsoleNavigationTeamMenuItem> _items = new List<ConsoleNavigationTeamMenuItem>();
    /// <summary>
    /// Non-null from a raise event until the next lower event. Both the selectable check and
    /// isCanCancel read it at call time.
    /// </summary>
    RaiseMarchTeamNavMenuRequest _request;
    /// <summary>
    /// Set by a slot's raise handler and reset to -1 by its lower handler or by CloseAllSubMenus.
    /// </summary>
    int _raisedPosition = -1;

    public override void OnRegister()
    {
        base.OnRegister();

        // Init and Layout must run before items is read, since the loop below walks that list.
        View.navMenu.Init();
        View.navMenu.Layout();
        for (int i = 0; i < View.navMenu.items.Count; i++)
        {
            var item = View.navMenu.items[i].GetComponent<ConsoleNavigationTeamMenuItem>();
            item.teamPosition = (uint)i;
            item.CreateSubMenus();
            item.closeOtherSubMenusHandler = CloseOtherSubMenus;
            item.createNewTeamHandler = OnCreateNewTeam;
            item.raiseHandler = OnRaise;
            item.lowerHandler = OnLower;
            item.lockedHandler = OnLockedClicked;
            item.selectableChecker = () => IsSelectable(item);
            item.subMenuClickHandler = OnSubMenuClicked;
            item.selectPositionHandler = OnSelectPosition;
            // Cancelling a slot is blocked only while a team pick is pending.
            item.isCanCancel = () => _request == null;
            _items.Add(item);
        }
        // Unfolding the console posts CloseAllSubMenus, which this mediator handles itself below,
        // so every open fan shuts.
        View.hdlExpanded = viewId => App.EventMgr.Post(EventId.CloseAllSubMenus, null);

        AddListener(EventId.MarchTeamsReceived, OnTeamsChanged);
        AddListener(EventId.MarchTeamStatUpdated, OnTeamsChanged);
        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.RaiseMarchTeamNavMenu, OnRaiseMarchTeamNavMenu);
        AddListener(EventId.LowerMarchTeamNavMenu, OnLowerMarchTeamNavMenu);
        AddListener(EventId.CloseAllSubMenus, OnCloseAllSubMenus);
        AddListener(EventId.PopupReportMenu, OnPopupReportMenu);
        AddListener(EventId.FTEAddTriggerMarchTeamMenu, OnFTEAddTrigger);
        AddListener(EventId.MailsReceived, OnMailCountChanged);
        AddListener(EventId.MailReaded, OnMailCountChanged);
        AddListener(EventId.MailDeleted, OnMailCountChanged);

        // Fill the slots and badges once now rather than waiting for the first team or mail event.
        RefreshTeams();
        RefreshMailCount();
    }

    #region team slots

    void OnTeamsChanged(object param)
    {
        RefreshTeams();
    }

    void RefreshTeams()
    {
        int activeCount = App.ProxyMgr.MarchTeamProxy.ActiveSquadCount;
        foreach (var item in _items)
        {
            var team = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(item.teamPosition);
            // Positions are zero-based, so with 3 active squads slots 0 to 2 are open and slot 3
            // and up are locked.
            item.Locked = item.teamPosition >= activeCount;
            item.SetData(team, App.ProxyMgr.MarchTeamProxy.GetGeneralSprNameByMarchTeam(team));
        }
        RefreshJobAreas();
    }

    void OnHeartBeat(object param)
    {
        RefreshJobAreas();
    }

    // A team whose march has a job shows its time left and bar; a waiting team shows its place; the others close it.
    void RefreshJobAreas()
    {
        foreach (var item in _items)
        {
            var team = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(item.teamPosition);
            MarchVO march = team == null ? null : App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(team.marchTeamId);
            if (march != null && march.HasJob() && march.MarchInfo.jobParams != null)
            {
                var job = march.MarchInfo.jobParams;
                item.StartJobAreaDisplay();
                // Both times are cast to long before subtracting, so an overdue job gives a
                // negative value, for example endAt 1000 and server time 1030 give -30.
                item.UpdateJobProgress((long)job.endAt - (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime, job.duration);
            }
            else
            {
                item.CloseJobAreaDisplay();
                // march can only be non-null when team is, so team.status is read only for an
                // existing team.
                if (march != null && team.status == MarchTeamStatus.TEAM_WAITING)
                {
                    item.UpdateWaitingDesc(march.MarchInfo.battleOrder);
                }
            }
        }
    }

    bool IsSelectable(ConsoleNavigationTeamMenuItem item)
    {
        // While a panel picks a team for a march, only idle teams can be taken.
        if (_request == null)
        {
            return true;
        }
        var team = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(item.teamPosition);
        // An empty slot stays selectable during a pick.
        return team == null || MarchTeamProxy.IsTeamInIdle(team.status);
    }

    IEnumerator CloseOtherSubMenus(UIAnimTask animTask, int except)
    {
        MultiTask task = new MultiTask();
        foreach (var item in _items)
        {
            // except is the slot to leave open. Any value matching no slot, such as -1, hides
            // every popped fan.
            if ((int)item.teamPosition != except && item.Popuped)
            {
                task.AddSubTask(item.HideSubMenusCo(animTask, true));
            }
        }
        yield return task.Exec();
    }

    void OnCreateNewTeam(uint position)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.SquadCenter, position);
    }

    void OnRaise(uint position)
    {
        _raisedPosition = (int)position;
    }

    void OnLower(uint position)
    {
        if (_raisedPosition == (int)position)
        {
            _raisedPosition = -1;
        }
    }

    void OnLockedClicked(uint position)
    {
        // The slot index is shifted by one for the unlock lookup, so slot 3 asks for the level
        // that unlocks squad 4.
        int level = App.ProxyMgr.MarchTeamProxy.GetUnlockSquadBuildingLv((int)position + 1);
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("hallofwar_level", level);
        App.GUIMgr.OpenConfirmation(DI18n.T("popup.march-team-locked", parameters));
    }

    void OnSelectPosition(uint position, bool selected)
    {
        App.EventMgr.Post(EventId.MarchTeamSelected, new Tupple<uint, bool>(position, selected));
    }

    void OnSubMenuClicked(MarchTeam marchTeam, ConsoleNavigationTeamMenuItem.SubMenuItemType itemType)
    {
        if (marchTeam == null)
        {
            return;
        }
        MarchVO march = App.ProxyMgr.MarchProxy.GetMarchByMarchTeamId(marchTeam.marchTeamId);
        switch (itemType)
        {
            case ConsoleNavigationTeamMenuItem.SubMenuItemType.Squad:
                App.GUIMgr.OpenDialog(GUIDialogId.SquadCenter, marchTeam.position);
                break;
            case ConsoleNavigationTeamMenuItem.SubMenuItemType.Position:
                if (march != null)
                {
                    // A retreating march is centred on where it came from, any other march on its
                    // target.
                    var c = march.IsRetreat() ? march.MarchInfo.from : march.MarchInfo.to;
                    App.ProxyMgr.MapProxy.MoveTo(new Coord(c));
                }
                break;
            case ConsoleNavigationTeamMenuItem.SubMenuItemType.Speedup:
                if (march != null)
                {
                    App.GUIMgr.OpenDialog(GUIDialogId.ItemConsumeDialog, march);
                }
                break;
            case ConsoleNavigationTeamMenuItem.SubMenuItemType.Recall:
            // Both recall types send the same recall for the team.
            case ConsoleNavigationTeamMenuItem.SubMenuItemType.RecallMarch:
                App.ProxyMgr.MarchTeamProxy.RecallMarchTeam(marchTeam.marchTeamId);
                break;
        }
    }

    #endregion

    #region team pick for map panels

    void OnRaiseMarchTeamNavMenu(object param)
    {
        // A param that is not a request still overwrites _request with null, which ends a pending
        // pick without lowering any slot.
        _request = param as RaiseMarchTeamNavMenuRequest;
        if (_request == null)
        {
            return;
        }
        // The console is folded first so the slots are not covered by the expanded mail or report
        // box.
        if (!View.Folded)
        {
            View.Fold();
        }
        int pos = _request.getDefaultPositionHandler != null ? _request.getDefaultPositionHandler() : -1;
        if (pos >= 0 && pos < _items.Count)
        {
            var item = _items[pos];
            // A slot that is already up or rising is not animated again.
            if (!item.Popuped && !item.Popping)
            {
                App.UIAnimMgr.StartAnim(item.GetRaiseUpAnimTask());
            }
        }
    }

    void OnLowerMarchTeamNavMenu(object param)
    {
        // The request is captured before clearing, so LowerCo can still run its resume handler.
        var request = _request;
        _request = null;
        // The slots go down from the next frame: a panel that closes as it sends its pick (the squad dialog) still
        // holds the chosen team, which the lowered slot's deselect clears.
        App.TaskMgr.Exec(LowerCo(request));
    }

    IEnumerator LowerCo(RaiseMarchTeamNavMenuRequest request)
    {
        yield return null;
        foreach (var item in _items)
        {
            // Only popped slots get a lower animation. The resume handler below starts right
            // after, without waiting for these animations.
            if (item.Popuped)
            {
                App.UIAnimMgr.StartAnim(item.GetLowerAnimTask());
            }
        }
        if (request != null && request.resumeHandler != null)
        {
            App.TaskMgr.Exec(request.resumeHandler);
        }
    }

    void OnCloseAllSubMenus(object param)
    {
        foreach (var item in _items)
        {
            item.HideSubMenusImmediately();
        }
        // Every fan is hidden at once with no animation, so no slot counts as raised any more.
        _raisedPosition = -1;
    }

    void OnFTEAddTrigger(object param)
    {
        View.navMenu.AddMenu0FTETrigger();
    }

    #endregion

    #region mail and reports

    void OnPopupReportMenu(object param)
    {
        // Expand on the view already shown would fold the console, so it is only called when
        // folded or when another view is showing.
        if (View.Folded || View.ExpandedViewId != GUIViewId.ReportboxView)
        {
            View.Expand(GUIViewId.ReportboxView);
        }
    }

    void OnMailCountChanged(object param)
    {
        RefreshMailCount();
    }

    void RefreshMailCount()
    {
        // Mail and report unread counts come from separate mail categories.
        View.btnMail.SetData(App.ProxyMgr.MailProxy.UnreadMessageCount(MailCategory.MAIL_CATEGORY_MAILS));
        View.btnReport.SetData(App.ProxyMgr.MailProxy.UnreadMessageCount(MailCategory.MAIL_CATEGORY_REPORTS));
    }

    #endregion
}
