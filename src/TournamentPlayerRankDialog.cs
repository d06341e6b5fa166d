/*
 * Fills the global tournament player leaderboard dialog, which adds an alliance column to the
 * header row. SetData localizes the headers and hooks up the ListView callbacks, which pull rows
 * from the object pool and fill them from vo.rankList by index. After the list is reloaded it
 * creates or reuses a pinned row for the local player, built from the response's own rank and
 * score together with player and alliance proxy data. OnDestroy clears the list and returns the
 * pinned row under the same pool key the list uses.
 */
using System;
using UnityEngine;
using proto_structs;

public class TournamentPlayerRankDialog : GUIDialog {

    private const string I18N_TITLE = "dialog.tournament_leaderboard.title";
    private const string I18N_CATEGORY_RANK = "dialog.tournament_leaderboard.ranking";
    private const string I18N_CATEGORY_PLAYER = "dialog.tournament_leaderboard.player";
    private const string I18N_CATEGORY_ALLIANCE = "dialog.tournament_leaderboard.alliance";
    private const string I18N_CATEGORY_SCORE = "dialog.tournament.score";
    
    /// <summary>
    /// Given to each list row through Init so a row click reports its rank info; the pinned self
    /// row is not wired to it here.
    /// </summary>
    public Action<TournamentPlayerRankInfo> hdlItemClick;
    
    public UILabel lblTitle;
    public UILabel lblCategoryRank;
    public UILabel lblCategoryPlayer;
    public UILabel lblCategoryAlliance;
    public UILabel lblCategoryScore;
    public ListView lsvPlayerRank;
    public TournamentPlayerRankListItem pfbListItem;
    public Transform trSelfRankRoot;
    public Transform trLoading;

    private TournamentPlayerRankListItem selfRank;
    private RpTournamentPlayerRankList vo;

    public void SetData(RpTournamentPlayerRankList vo) {
        this.vo = vo;
        lblTitle.text = DI18n.T(I18N_TITLE);
        lblCategoryRank.text = DI18n.T(I18N_CATEGORY_RANK);
        lblCategoryPlayer.text = DI18n.T(I18N_CATEGORY_PLAYER);
        lblCategoryAlliance.text = DI18n.T(I18N_CATEGORY_ALLIANCE);
        lblCategoryScore.text = DI18n.T(I18N_CATEGORY_SCORE);
        // A constant 62-unit height per row lets the list compute positions without inspecting
        // rows.
        lsvPlayerRank.getItemHeightHandler = (int idx) => {
            return 62;
        };
        lsvPlayerRank.getItemCountHandler = () => {
            return vo.rankList.Count;
        };
        // Each requested index spawns a pooled row and fills it with the entry at the same index
        // in vo.rankList.
        lsvPlayerRank.getItemHandler = (int idx) => {
            TournamentPlayerRankListItem cell = App.GameObjectPool.SpawnGo(pfbListItem.gameObject).GetComponent<TournamentPlayerRankListItem>();
            cell.Init(hdlItemClick);
            cell.SetData(vo.rankList[idx]);
            return cell.gameObject;
        };
        // The row is cleared before it goes back to the pool, keyed by the prefab name, so a
        // reused row starts empty.
        lsvPlayerRank.returnItemHandler = (go, idx) => {
            TournamentPlayerRankListItem tempCell = go.GetComponent<TournamentPlayerRankListItem>();
            tempCell.Clear();
            App.GameObjectPool.RecycleGo(pfbListItem.name, go);
        };
        lsvPlayerRank.updateItemDataHandler = (go, idx) => {};
        lsvPlayerRank.ResetPosition();
        lsvPlayerRank.ReloadData();

        // Created once per dialog and parented under trSelfRankRoot; later SetData calls only
        // refill it.
        if (null == selfRank) {
            selfRank = App.GameObjectPool.SpawnGo(pfbListItem.gameObject).GetComponent<TournamentPlayerRankListItem>();
            Utils.AddChildAndReset(trSelfRankRoot.gameObject, selfRank.gameObject);
        }
        RpPlayer player = App.ProxyMgr.PlayerProxy.player;
        // The player's own entry comes from myRank and myScore in the response plus local player
        // state, not from rankList.
        TournamentPlayerRankInfo info = new TournamentPlayerRankInfo();
        info.rank = vo.myRank;
        info.score = vo.myScore;
        info.name = player.name;
        info.level = player.level;
        info.playerId = player.id;
        info.campType = player.campType;
        if(App.ProxyMgr.AllianceProxy.HasAlliance()) {
            info.allianceName = App.ProxyMgr.AllianceProxy.allianceInfo.name;
            info.allianceTag = App.ProxyMgr.AllianceProxy.allianceInfo.tag;
            info.allianceFlag = App.ProxyMgr.AllianceProxy.allianceInfo.flag;
        }else {
            info.allianceName = string.Empty;
        }
        selfRank.SetData(info, isSpecial:true);
        trLoading.gameObject.SetActive(false);
    }
    
    void OnDestroy() {
        // Rows the list owns are cleared by the list, while the separately spawned self row is
        // recycled here.
        lsvPlayerRank.Clear();
        if(null != selfRank) {
            App.GameObjectPool.RecycleGo(pfbListItem.name, selfRank.gameObject);
        }
    }
}
