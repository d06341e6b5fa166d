/*
 * Shows the tournament list in two categories, player and alliance, and keeps the view in step
 * with that state. OnOpen fills two sorted lists from the proxy's tournaments and wires the view's
 * callbacks. It then shows the first player tournament, or else the first alliance one if the
 * player is in an alliance, or else an empty player page. Category switches and row selections
 * both end in SetView_DataAndSelection or SetView_NoData, which update currentCategory and
 * currentSelection together. Running and closed tournaments fill in their details later, from an
 * asynchronous summary request.
 */
using proto_structs;
using System;
using System.Collections.Generic;
using EventKit;
using UnityEngine;

public class TournamentViewMediator : Mediator<TournamentView>
{
    // Positions of the player/alliance contest table are not the same, so save them into the variables for switching benefit.
    private string savedPlayerTournamentId;
    private string savedAllianceTournamentId;

    /// <summary>
    /// Filled once by InitData and sorted with TournamentInfoComparer; the selection indexes passed
    /// to the view are positions in these lists.
    /// </summary>
    List<TournamentInfo> playerTournaments = new List<TournamentInfo>();
    List<TournamentInfo> allianceTournaments = new List<TournamentInfo>();
    TournamentCategory currentCategory;
    /// <summary>
    /// Index into the list of currentCategory; -1 marks the no-data page, where nothing is
    /// selected.
    /// </summary>
    int currentSelection = -1;

    public TournamentViewMediator()
    {
        // nop
    }

    // Initialize tournament view, 
    // if have player or alliance tournament, display the first one,
    // otherwise show no data.
    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        InitData();

        View.hdlSelection = ChangeSelection;
        View.hdlPlayerCategoryChosen = delegate { SwitchCategory(TournamentCategory.TOURNAMENT_CATEGORY_PLAYER); };
        // The alliance tab stamps the new-tournament time and refreshes the flag even when the
        // player has no alliance and SwitchCategory only guides them to join one.
        View.hdlAllianceCategoryChosen = delegate
        {
            SwitchCategory(TournamentCategory.TOURNAMENT_CATEGORY_ALLIANCE);
            App.ProxyMgr.TournamentProxy.SetLastNewTournamentTimeStamp();
            View.UpdateNewFlag();
        };
        View.Init();

        // Player tournaments take priority. The alliance list is used only when the player list is
        // empty and the player belongs to an alliance; otherwise the no-data page opens under the
        // player category.
        if(playerTournaments.Count>0)
        {
            SetView_DataAndSelection(TournamentCategory.TOURNAMENT_CATEGORY_PLAYER, 0, false);
        }
        else if(allianceTournaments.Count>0 && App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            SetView_DataAndSelection(TournamentCategory.TOURNAMENT_CATEGORY_ALLIANCE, 0, false);
        }
        else
        {
            SetView_NoData(TournamentCategory.TOURNAMENT_CATEGORY_PLAYER);
        }

        // An update of the tournament list while this view is open closes the event menu; it does
        // not rebuild these lists, which are built only here.
        AddListener(EventId.TournamentListUpdated, delegate(object p)
        {
            App.GUIMgr.MainChrome.CloseEventMenu();
        });
    }

    public override void OnRemove()
    {
        base.OnRemove();
        // The new-tournament time is stamped on close as well as when the alliance tab is chosen.
        App.ProxyMgr.TournamentProxy.SetLastNewTournamentTimeStamp();
    }

    /// <summary>
    /// Splits visible tournaments into the two lists and drops those at NOT_VISIBLE; any category
    /// other than player goes to the alliance list. It appends without clearing either list.
    /// </summary>
    void InitData()
    {
        var tournaments = App.ProxyMgr.TournamentProxy.Tournaments;
        foreach (var t in tournaments)
        {
            var stage = t.Value.GetStage();
            if (stage == TournamentStage.NOT_VISIBLE)
            {
                continue;
            }
        
            if (t.Value.category == TournamentCategory.TOURNAMENT_CATEGORY_PLAYER)
            {
                playerTournaments.Add(t.Value);
            }
            else
            {
                allianceTournaments.Add(t.Value);
            }
        }

        // Sorting puts each list in the order TournamentInfoComparer defines, so index 0 is the
        // tournament shown first.
        playerTournaments.Sort(TournamentInfoComparer);
        allianceTournaments.Sort(TournamentInfoComparer);
    }

    /// <summary>
    /// Set the tournament, then update its relevant UI
    /// </summary>
    /// <param name="c">Category</param>
    /// <param name="selection">Selection</param>
    /// <param name="showSlogan">If it is true, show the newSlogan</param>
    void SetView_DataAndSelection(TournamentCategory c, int selection, bool showSlogan = false)
    {
        currentCategory = c;

        List<TournamentInfo> infos = null;
        if (c == TournamentCategory.TOURNAMENT_CATEGORY_PLAYER)
        {
            infos = playerTournaments;
        }
        else if (c == TournamentCategory.TOURNAMENT_CATEGORY_ALLIANCE)
        {
            infos = allianceTournaments;
        }
        else
        {
            throw new NotSupportedException();
        }

        // The stage is read at display time. NOT_START shows the preview at once; running and
        // closed first show a blank page and fill it when the summary reply arrives. Any other
        // stage throws NotSupportedException.
        switch (infos[selection].GetStage())
        {
            case TournamentStage.NOT_START:
                View.SetData_Preview(c, infos, selection);
                break;
            case TournamentStage.RUNNING:
            case TournamentStage.CLOSED:
                // showSlogan is true only for selections made through ChangeSelection, which get
                // the summary blank page instead of the plain one.
                if(showSlogan)
                {
                    View.SetData_SummaryBlank(c);
                }
                else
                {
                    View.SetData_Blank(c);
                }

                // The reply callback draws with the category, list and index captured when the
                // request was sent.
                App.ProxyMgr.TournamentProxy.RequestTournamentSummary(infos[selection].id, infos[selection].category,
                    delegate(object resp)
                    {
                        View.SetData_RunningOrClosed(c, infos, selection, resp as RpTournamentSummary);
                    });

                break;
            default:
                throw new NotSupportedException();
        }

        // Set only after the view call returns, so a throw above leaves the previous selection in
        // place.
        currentSelection = selection;
    }

    void SetView_NoData(TournamentCategory c)
    {
        currentCategory = c;
        currentSelection = -1;
        View.SetData_NoDataMode(c);
    }

    void SwitchCategory(TournamentCategory c)
    {
        // Choosing the tab that is already shown does nothing.
        if (c == currentCategory)
        {
            return;
        }

        if (c == TournamentCategory.TOURNAMENT_CATEGORY_PLAYER)
        {
            if (playerTournaments.Count > 0)
            {
                // FindIndex returns -1 when no tournament matches the saved id, and Max turns that
                // into 0; for example, with no saved id the first tournament is shown.
                var selection = System.Math.Max(0, playerTournaments.FindIndex(delegate(TournamentInfo obj) { return obj.id == savedPlayerTournamentId; }));
                SetView_DataAndSelection(c, selection);
            }
            else
            {
                SetView_NoData(c);
            }
        }
        else if (c == TournamentCategory.TOURNAMENT_CATEGORY_ALLIANCE)
        {
            // Without an alliance the category stays as it was and the player is guided to join
            // one.
            if (!App.ProxyMgr.AllianceProxy.HasAlliance())
            {
                App.ProxyMgr.PlayerProxy.GuideToJoinAlliance();
            }
            else
            {
                currentCategory = c;
                if (allianceTournaments.Count > 0)
                {
                    var selection = System.Math.Max(0, allianceTournaments.FindIndex(delegate(TournamentInfo obj) { return obj.id == savedAllianceTournamentId; }));
                    SetView_DataAndSelection(c, selection);
                }
                else
                {
                    SetView_NoData(c);
                }
            }
        }
        else
        {
            throw new NotSupportedException();
        }
    }

    void ChangeSelection(int selection)
    {
        // Clicking the row that is already selected sends no new summary request.
        if (currentSelection == selection)
        {
            return;
        }

        SetView_DataAndSelection(currentCategory, selection, true);
    }

    /// <summary>
    /// Sorts first by stage, using the numeric difference of the TournamentStage values. Within a
    /// stage: running by earliest closeAt, not started by earliest openAt, closed by latest
    /// closeAt, with ties broken by id. For example, running tournaments closing at 100 and 200
    /// sort 100 first, while closed ones closing at 100 and 200 sort 200 first.
    /// </summary>
    int TournamentInfoComparer(TournamentInfo lhr, TournamentInfo rhr)
    {
        var rhrStage = rhr.GetStage();
        var lhrStage = lhr.GetStage();
        if (lhrStage != rhrStage)
        {
            return lhrStage - rhrStage;
        }
        else
        {
            switch (lhrStage)
            {
                case TournamentStage.RUNNING:
                    if (lhr.closeAt == rhr.closeAt)
                    {
                        return lhr.id.CompareTo(rhr.id);
                    }
                    return lhr.closeAt < rhr.closeAt ? -1 : 1;
                case TournamentStage.NOT_START:
                    if (lhr.openAt == rhr.openAt)
                    {
                        return lhr.id.CompareTo(rhr.id);
                    }
                    return lhr.openAt < rhr.openAt ? -1 : 1;
                case TournamentStage.CLOSED:
                    if (lhr.closeAt == rhr.closeAt)
                    {
                        return lhr.id.CompareTo(rhr.id);
                    }
                    return lhr.closeAt > rhr.closeAt ? -1 : 1;
                // NOT_VISIBLE would throw here, but InitData leaves those out of both lists.
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
