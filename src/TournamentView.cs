using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

/// <summary>
/// Tournament channel of the event menu: the player and alliance category tabs (the alliance tab
/// flagged while a new tournament is out), the list of visible tournaments of the category as
/// slogans with the selected one marked, and its board, whose rank button opens its ranking and
/// whose reward list button the rewards of that ranking.
/// The mediator decides what is shown and assigns the handlers.
/// </summary>
public class TournamentView : GUIView
{
    public UIToggle tglPlayer;
    public UIToggle tglAlliance;
    public GameObject allianceNewFlag;
    public UIGrid sloganGrid;
    public TournamentSlogan sloganTemplate;
    public TournamentRewardBoard rewardBoard;
    public GameObject detailRoot;
    public UILabel lblLoading;
    public UILabel lblNoData;

    public Action<int> hdlSelection;
    public Action hdlPlayerCategoryChosen;
    public Action hdlAllianceCategoryChosen;

    readonly List<TournamentSlogan> _slogans = new List<TournamentSlogan>();
    bool _settingToggles;
    TournamentInfo _shown;

    public void Init()
    {
        SetToggleLabels(tglPlayer, DI18n.T("button.new_tournament.player_power"));
        SetToggleLabels(tglAlliance, DI18n.T("button.new_tournament.alliance_power"));
        EventDelegate.Add(tglPlayer.onChange, () => OnToggle(tglPlayer, hdlPlayerCategoryChosen));
        EventDelegate.Add(tglAlliance.onChange, () => OnToggle(tglAlliance, hdlAllianceCategoryChosen));
        rewardBoard.hdlBtnRank = OnRankClicked;
        rewardBoard.hdlBtnAllRewardList = OnAllRewardListClicked;
        UpdateNewFlag();
    }

    void SetToggleLabels(UIToggle tgl, string text)
    {
        foreach (var label in tgl.GetComponentsInChildren<UILabel>(true))
        {
            label.text = text;
        }
    }

    void OnToggle(UIToggle tgl, Action handler)
    {
        if (_settingToggles || !tgl.value || handler == null)
        {
            return;
        }
        handler();
    }

    public void UpdateNewFlag()
    {
        TournamentCategory category;
        bool hasNew = App.ProxyMgr.TournamentProxy.IsHaveNewTournament(out category);
        Utils.SetActive(allianceNewFlag, hasNew && category == TournamentCategory.TOURNAMENT_CATEGORY_ALLIANCE);
    }

    void SelectCategory(TournamentCategory c)
    {
        _settingToggles = true;
        tglPlayer.value = c == TournamentCategory.TOURNAMENT_CATEGORY_PLAYER;
        tglAlliance.value = c == TournamentCategory.TOURNAMENT_CATEGORY_ALLIANCE;
        _settingToggles = false;
    }

    void SetSlogans(List<TournamentInfo> infos, int selection)
    {
        while (_slogans.Count < infos.Count)
        {
            var slogan = GameObject.Instantiate(sloganTemplate) as TournamentSlogan;
            Utils.AddChildAndReset(sloganGrid.gameObject, slogan.gameObject, true, true);
            _slogans.Add(slogan);
        }
        for (int i = 0; i < _slogans.Count; i++)
        {
            var slogan = _slogans[i];
            slogan.Clear();
            bool used = i < infos.Count;
            Utils.SetActive(slogan.gameObject, used);
            if (!used)
            {
                continue;
            }
            slogan.Init();
            slogan.SetData(infos[i], i == selection, i);
            slogan.hdlClick = idx => { if (hdlSelection != null) hdlSelection(idx); };
        }
        sloganGrid.Reposition();
        _shown = selection >= 0 && selection < infos.Count ? infos[selection] : null;
    }

    /// <summary>
    /// A tournament not started yet: the list and its board, with nothing to rank yet.
    /// </summary>
    public void SetData_Preview(TournamentCategory c, List<TournamentInfo> infos, int selection)
    {
        SelectCategory(c);
        SetSlogans(infos, selection);
        Utils.SetActive(lblNoData.gameObject, false);
        Utils.SetActive(lblLoading.gameObject, false);
        Utils.SetActive(detailRoot, true);
        rewardBoard.btnRank.isEnabled = false;
        rewardBoard.lblTitle.text = DI18n.T("tournament." + infos[selection].templateId + ".name");
    }

    /// <summary>
    /// Waiting for the summary of a running or closed tournament.
    /// </summary>
    public void SetData_Blank(TournamentCategory c)
    {
        SelectCategory(c);
        Utils.SetActive(lblNoData.gameObject, false);
        Utils.SetActive(lblLoading.gameObject, true);
        Utils.SetActive(detailRoot, false);
    }

    /// <summary>
    /// Waiting for the summary after a click on another slogan, which stays on the list.
    /// </summary>
    public void SetData_SummaryBlank(TournamentCategory c)
    {
        SetData_Blank(c);
    }

    public void SetData_RunningOrClosed(TournamentCategory c, List<TournamentInfo> infos, int selection, RpTournamentSummary summary)
    {
        SelectCategory(c);
        SetSlogans(infos, selection);
        Utils.SetActive(lblNoData.gameObject, false);
        Utils.SetActive(lblLoading.gameObject, false);
        Utils.SetActive(detailRoot, true);
        rewardBoard.btnRank.isEnabled = true;
        rewardBoard.lblTitle.text = DI18n.T("tournament." + infos[selection].templateId + ".name");
    }

    public void SetData_NoDataMode(TournamentCategory c)
    {
        SelectCategory(c);
        SetSlogans(new List<TournamentInfo>(), -1);
        Utils.SetActive(lblLoading.gameObject, false);
        Utils.SetActive(detailRoot, false);
        Utils.SetActive(lblNoData.gameObject, true);
        lblNoData.text = c == TournamentCategory.TOURNAMENT_CATEGORY_ALLIANCE && !App.ProxyMgr.AllianceProxy.HasAlliance()
            ? DI18n.T("dialog.new_tournament.no_alliance") : string.Empty;
    }

    /// <summary>
    /// The total ranking of the tournament shown, of players or of alliances by its category.
    /// </summary>
    void OnRankClicked()
    {
        if (_shown == null)
        {
            return;
        }
        GUIDialogId dialog = _shown.category == TournamentCategory.TOURNAMENT_CATEGORY_ALLIANCE
            ? GUIDialogId.TournamentAllianceRanks : GUIDialogId.TournamentPlayerRanks;
        App.GUIMgr.OpenDialog(dialog, new Tupple<string, bool>(_shown.id, true));
    }

    /// <summary>
    /// The rewards of the total ranking of the tournament shown, by rank range.
    /// </summary>
    void OnAllRewardListClicked()
    {
        if (_shown == null)
        {
            return;
        }
        App.GUIMgr.OpenDialog(GUIDialogId.TournamentRewards, _shown.totalRankRewards);
    }

    void OnDestroy()
    {
        foreach (var slogan in _slogans)
        {
            if (slogan != null)
            {
                slogan.Clear();
            }
        }
    }
}
