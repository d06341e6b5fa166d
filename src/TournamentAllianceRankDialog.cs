/*
 * Shows the tournament alliance leaderboard. SetData stores the response, fills the header labels,
 * and wires the ListView callbacks so rows are spawned from a pooled prefab when shown and cleared
 * and recycled when returned, then reloads the list. The player's own alliance appears in a
 * separate row built from myRank and myScore plus the current alliance info, after which the
 * loading indicator is hidden. OnDestroy clears the list and returns that own row to the pool.
 */
using System;
using UnityEngine;

public class TournamentAllianceRankDialog: GUIDialog
{
    private const string I18N_TITLE = "dialog.tournament_leaderboard.title";
    private const string I18N_CATEGORY_RANK = "dialog.tournament_leaderboard.ranking";
    private const string I18N_CATEGORY_ALLIANCE = "dialog.tournament_leaderboard.alliance";
    private const string I18N_CATEGORY_SCORE = "dialog.tournament.score";

    /// <summary>
    /// Read each time a row is spawned, so rows spawned before it is assigned do not get it.
    /// </summary>
    public Action<proto_structs.TournamentAllianceRankInfo> hdlItemClick;

    #region Visiable components
    public UILabel lblTitle;
    public UILabel lblCategoryRank;
    public UILabel lblCategoryAlliance;
    public UILabel lblCategoryScore;
    public ListView lsvAllianceRank;
    public TournamentAllianceRankListItem pfbListItem;
    public Transform trSelfRankRoot;
    public Transform trLoading;
    #endregion

    private TournamentAllianceRankListItem selfRank;
    private proto_structs.RpTournamentAllianceRankList vo;

    public void SetData(proto_structs.RpTournamentAllianceRankList vo)
    {
        this.vo = vo;

        lblTitle.text = DI18n.T(I18N_TITLE);
        lblCategoryRank.text = DI18n.T(I18N_CATEGORY_RANK);
        lblCategoryAlliance.text = DI18n.T(I18N_CATEGORY_ALLIANCE);
        lblCategoryScore.text = DI18n.T(I18N_CATEGORY_SCORE);

        // Every row is 62 units high, and the row count is read from the response on each call.
        lsvAllianceRank.getItemHeightHandler = delegate(int idx) { return 62f; };
        lsvAllianceRank.getItemCountHandler = delegate { return vo.rankList.Count; };
        lsvAllianceRank.getItemHandler = delegate(int idx)
        {
            var item = App.GameObjectPool.SpawnGo(pfbListItem.gameObject).GetComponent<TournamentAllianceRankListItem>();
            item.Init(this.hdlItemClick);
            item.SetData(vo.rankList[idx], false);
            return item.gameObject;
        };
        // Returned rows are cleared before recycling under the prefab name so pooled objects carry
        // no old data.
        lsvAllianceRank.returnItemHandler = delegate(GameObject go, int idx)
        {
            var item = go.GetComponent<TournamentAllianceRankListItem>();
            item.Clear();
            App.GameObjectPool.RecycleGo(pfbListItem.name, go);
        };
        // Rows get their data only when spawned; this handler does nothing.
        lsvAllianceRank.updateItemDataHandler = delegate(GameObject go, int idx)
        {
        };

        lsvAllianceRank.ResetPosition();
        lsvAllianceRank.ReloadData();

        // The own-alliance row is spawned once and reused by later SetData calls.
        if (null == selfRank)
        {
            selfRank = App.GameObjectPool.SpawnGo(pfbListItem.gameObject).GetComponent<TournamentAllianceRankListItem>();
            Utils.AddChildAndReset(trSelfRankRoot.gameObject, selfRank.gameObject);
        }
        var tmp = new proto_structs.TournamentAllianceRankInfo();
        tmp.rank = vo.myRank;
        tmp.score = vo.myScore;
        // Camp comes from the player and name, tag and flag from AllianceProxy.allianceInfo, which
        // must be set.
        tmp.allianceCamp = App.ProxyMgr.PlayerProxy.player.campType;
        tmp.allianceName = App.ProxyMgr.AllianceProxy.allianceInfo.name;
        tmp.allianceTag = App.ProxyMgr.AllianceProxy.allianceInfo.tag;
        tmp.allianceFlag = App.ProxyMgr.AllianceProxy.allianceInfo.flag;
        selfRank.SetData(tmp, true);
        trLoading.gameObject.SetActive(false);
    }

    /// <summary>
    /// The own row is returned to the pool only if SetData created it.
    /// </summary>
    void OnDestroy()
    {
        lsvAllianceRank.Clear();
        if (null != selfRank)
            App.GameObjectPool.RecycleGo(pfbListItem.name, selfRank.gameObject);
    }
}
