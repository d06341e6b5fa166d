/*
 * Fills a tournament alliance-member leaderboard dialog from a server rank list. SetData sets the
 * localized column headers and wires the ListView callbacks, which spawn pooled rows from
 * vo.rankList on demand. It then builds a pinned row for the local player from vo.myRank and
 * vo.myScore plus the cached player and alliance proxies. List rows and that self row are recycled
 * under the same pool key, pfbListItem.name. The loading indicator is hidden only at the end of
 * SetData.
 */
using System;
using UnityEngine;
using proto_structs;

public class TournamentMemberRankDialog : GUIDialog {
    
    private const string I18N_TITLE = "dialog.tournament_alliance_member.title";
    private const string I18N_CATEGORY_RANK = "dialog.tournament_alliance_member.ranking";
    private const string I18N_CATEGORY_PLAYER = "dialog.tournament_alliance_member.player";
    private const string I18N_CATEGORY_SCORE = "dialog.tournament.score";
    
    /// <summary>
    /// Handed to every spawned list row through Init; the self row built in SetData is not given it
    /// here.
    /// </summary>
    public Action<TournamentPlayerRankInfo> hdlItemClick;
    
    public UILabel lblTitle;
    public UILabel lblCategoryRank;
    public UILabel lblCategoryPlayer;
    public UILabel lblCategoryScore;
    public ListView lsvPlayerRank;
    public TournamentMemberRankListItem pfbListItem;
    public Transform trSelfRankRoot;
    public Transform trLoading;

    private TournamentMemberRankListItem selfRank;
    private RpTournamentMemberRankList vo;

    public void SetData(RpTournamentMemberRankList vo) {
        this.vo = vo;
        lblTitle.text = DI18n.T(I18N_TITLE);
        lblCategoryRank.text = DI18n.T(I18N_CATEGORY_RANK);
        lblCategoryPlayer.text = DI18n.T(I18N_CATEGORY_PLAYER);
        lblCategoryScore.text = DI18n.T(I18N_CATEGORY_SCORE);
        // Every row is a fixed 62 units high, so the list never measures a row to place it.
        lsvPlayerRank.getItemHeightHandler = (int idx) => {
            return 62;
        };
        lsvPlayerRank.getItemCountHandler = () => {
            return vo.rankList.Count;
        };
        lsvPlayerRank.getItemHandler = (int idx) => {
            // Rows are spawned from the shared pool only when the list asks for them; false marks
            // them as ordinary rows, unlike the self row, which is set with isSpecial true.
            TournamentMemberRankListItem cell = App.GameObjectPool.SpawnGo(pfbListItem.gameObject).GetComponent<TournamentMemberRankListItem>();
            cell.Init(hdlItemClick);
            cell.SetData(vo.rankList[idx], false);
            return cell.gameObject;
        };
        // Clears the row's data before returning it to the pool under the prefab's name, the same
        // key OnDestroy uses for the self row.
        lsvPlayerRank.returnItemHandler = (go, idx) => {
            TournamentMemberRankListItem tempCell = go.GetComponent<TournamentMemberRankListItem>();
            tempCell.Clear();
            App.GameObjectPool.RecycleGo(pfbListItem.name, go);
        };
        lsvPlayerRank.updateItemDataHandler = (go, idx) => {};
        lsvPlayerRank.ResetPosition();
        lsvPlayerRank.ReloadData();
        
        // The self row is spawned and parented only once, then reused by later SetData calls.
        if (null == selfRank) {
            selfRank = App.GameObjectPool.SpawnGo(pfbListItem.gameObject).GetComponent<TournamentMemberRankListItem>();
            Utils.AddChildAndReset(trSelfRankRoot.gameObject, selfRank.gameObject);
        }
        RpPlayer player = App.ProxyMgr.PlayerProxy.player;
        // The self row is assembled from the response's myRank and myScore and the cached player
        // data, not looked up in rankList.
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
        // The list clears its own rows first; the self row is outside the list, so it is recycled
        // separately.
        lsvPlayerRank.Clear();
        if(null != selfRank) {
            App.GameObjectPool.RecycleGo(pfbListItem.name, selfRank.gameObject);
        }
    }
}
