/*
 * Shows the alliance boss ranking and its rank rewards as two toggled pooled list views, plus the
 * player's own rank row. Init must be called before either setter has a visible effect; data set
 * earlier is kept and shown on the next RefreshUI. Reward rows are measured with a hidden instance
 * of the reward row template and their item views are cached by row index.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;
using GDSKit;

public class AllianceBossRankDialog : GUIDialog {
    public enum ToggleType {
        RankReward,
        Rank
    }
    #region Fields
    public UIToggle tglRankAward;
    public UIToggle tglRank;
    public UILabel lbTitle;

    public ListView awardList;
    public ListView rankList;

    public UILabel lbRankTitle;
    public UILabel lbPlayer;
    public UILabel lbDPS;

    public UILabel lbRankPrefix;
    public UILabel lbRank;

    public GameObject rankItemTemp;
    public GameObject awardItemTemp;

    public AllianceBossRankItem myRank;
    public ToggleType currTgl = ToggleType.RankReward;

    private bool hasInitRankReward = false;
    /// <summary>
    /// A hidden instance of the reward row template used only to measure row heights for awardList.
    /// </summary>
    private CampWarRankRewardListItem rewardHeightFunc;
    private List<alliance_boss_rank_reward> rewards = new List<alliance_boss_rank_reward>();
    /// <summary>
    /// Item views built per reward row index, so height measurement and row display share one list.
    /// </summary>
    private Dictionary<int, List<DropItemVO>> rewardVoDic = new Dictionary<int, List<DropItemVO>>();
    private string boosId = string.Empty;
    /// <summary>
    /// Rows scrolled out are deactivated and queued here, and new rows are taken from the queue
    /// before a new instance is made.
    /// </summary>
    private Queue<GameObject> rankAwardPool = new Queue<GameObject>();

    private bool hasInitRank = false;
    private List<BossSummonRank> rankData = new List<BossSummonRank>();
    private Queue<GameObject> rankPool = new Queue<GameObject>();

    private bool isInit = false;

    private static ListView.GetItemHeight bom = null;
    #endregion
    #region GUIDialog实现
    public AllianceBossRankDialog() {
    }
    #endregion
    /// <summary>
    /// Null responses are ignored and the previous ranking stays on screen.
    /// </summary>
    public void SetRankData(RpBossSummonRank rankRp) {
        if (rankRp == null) {
            return;
        }
        rankData = rankRp.rankList;
        RefreshUI();
    }

    public void SetAwardData(List<alliance_boss_rank_reward> rewardList) {
        if (rewardList == null) {
            return;
        }
        rewards = rewardList;
        RefreshUI();
    }

    /// <summary>
    /// Only the list of the selected tab is reloaded; the own rank row is refreshed only on the
    /// ranking tab.
    /// </summary>
    private void RefreshUI() {
        if (!isInit) {
            return;
        }
        if (currTgl == ToggleType.Rank) {
            RefreshList(currTgl);
            lbTitle.text = DI18n.T("button.boss_rank");
            SetMyRank();
        } else if (currTgl == ToggleType.RankReward) {
            RefreshList(currTgl);
            lbTitle.text = DI18n.T("button.boss_rank_reward");
        }
    }

    private void RefreshList(ToggleType ty) {
        if (!isInit) {
            return;
        }
        if (ty == ToggleType.Rank) {
            rankList.ReloadData();
        } else if (ty == ToggleType.RankReward) {
            awardList.ReloadData();
        }
    }

    /// <summary>
    /// Every label under each toggle, including inactive ones, gets the same text so both toggle
    /// states read alike.
    /// </summary>
    private void InitStaticLabels() {
        UILabel[] lbs = tglRank.gameObject.GetComponentsInChildren<UILabel>(true);
        UILabel[] lbs1 = tglRankAward.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < lbs.Length; i++) {
            lbs[i].text = DI18n.T("button.boss_rank");
        }
        for (int i = 0; i < lbs1.Length; i++) {
            lbs1[i].text = DI18n.T("button.boss_rank_reward");
        }
        lbRankTitle.text = DI18n.T("common.order");
        lbPlayer.text = DI18n.T("common.player_name");
        lbDPS.text = DI18n.T("common.damage");
    }

    private void InitListView() {
        if (rewardHeightFunc == null) {
            GameObject tmp = GameObject.Instantiate(awardItemTemp);
            tmp.transform.parent = this.transform;
            tmp.transform.localScale = Vector3.one;
            rewardHeightFunc = tmp.GetComponent<CampWarRankRewardListItem>();
            tmp.SetActive(false);
        }

        // The handlers read rankData and rewards when called, so replacing those lists and calling
        // ReloadData is enough to show new data.
        rankList.getItemHandler = (index) => {
            GameObject go = null;
            if (rankPool.Count > 0) {
                go = rankPool.Dequeue();
            } else {
                go = GameObject.Instantiate(rankItemTemp);
            }
            go.SetActive(true);
            return go;
        };

        rankList.getItemCountHandler = () => {
            return rankData.Count;
        };

        // Ranking rows have a fixed height of 70.
        rankList.getItemHeightHandler = (index) => {
            return 70f;
        };

        rankList.returnItemHandler = (item, index) => {
            item.SetActive(false);
            rankPool.Enqueue(item);
        };

        rankList.updateItemDataHandler = (item, index) => {
            AllianceBossRankItem script = item.GetComponent<AllianceBossRankItem>();
            script.SetData(rankData[index]);
        };

        awardList.getItemHandler = (index) => {
            GameObject go = null;
            if (rankAwardPool.Count > 0) {
                go = rankAwardPool.Dequeue();
            } else {
                go = GameObject.Instantiate(awardItemTemp);
            }
            go.SetActive(true);
            return go;
        };

        awardList.getItemCountHandler = () => {
            return rewards.Count;
        };

        // Reward row height depends on how many item views that row has.
        awardList.getItemHeightHandler = (index) => {
            return rewardHeightFunc.GetHeight(GetRankAwardVos(index));
        };

        awardList.updateItemDataHandler = (item, index) => {
            CampWarRankRewardListItem script = item.GetComponent<CampWarRankRewardListItem>();
            List<DropItemVO> voList = GetRankAwardVos(index);
            alliance_boss_rank_reward rankReward = rewards[index];
            script.SetData(voList, GetRankName(rankReward.start_rank, rankReward.end_rank));
        };

        awardList.returnItemHandler = (item, index) => {
            item.SetActive(false);
            rankAwardPool.Enqueue(item);
        };
    }

    /// <summary>
    /// Wires labels and list handlers, then sets isInit so RefreshUI and RefreshList start doing
    /// work.
    /// </summary>
    public void Init() {
        InitStaticLabels();
        InitListView();
        hasInitRank = true;
        hasInitRankReward = true;
        isInit = true;
    }

    /// <summary>
    /// The ranking toggle is checked first; if neither toggle is on, the current tab stays as it
    /// was.
    /// </summary>
    public void OnTggleChange() {
        if (tglRank.value) {
            currTgl = ToggleType.Rank;
        } else if (tglRankAward.value) {
            currTgl = ToggleType.RankReward;
        }
        RefreshUI();
    }

    /// <summary>
    /// Invalid ranges give an empty string; a single rank gives the order label and the number, and
    /// 4 to 10 gives the label followed by "4-10".
    /// </summary>
    private string GetRankName(int start, int end) {
        if (start > end || start < 0) {
            return string.Empty;
        }

        if (start == end) {
            return DI18n.T("common.order") + " " + start.ToString();
        } else {
            return DI18n.T("common.order") + " " + start.ToString() + "-" + end.ToString();
        }
    }

    /// <summary>
    /// Out-of-range indexes return null; rewards that yield no view are skipped, so a row can hold
    /// fewer icons than its config lists.
    /// </summary>
    private List<DropItemVO> GetRankAwardVos(int index) {
        if (index >= rewards.Count) {
            return null;
        }
        if (rewardVoDic.ContainsKey(index)) {
            return rewardVoDic[index];
        }
        alliance_boss_rank_reward reward = rewards[index];

        List<DropItemVO> voList = new List<DropItemVO>();
        for (int i = 0; i < reward.rewards.Length; i++) {
            GDSKit.alliance_boss_rank_reward.composed_rewards rammardVo = reward.rewards[i];
            DropItemVO vo = DropItemVO.CreatDropItemVO(new Reward() {
                name = rammardVo.id,
                num = (uint)rammardVo.number,
                type = (ItemType)(rammardVo.type),
            }, DropItemVO.DropStyle.CountBelowIcon, true, false);
            if (vo != null) {
                vo.isShowName = false;
                voList.Add(vo);
            }
        }
        rewardVoDic[index] = voList;
        return voList;
    }

    /// <summary>
    /// Shows the own rank row only if the local player's id appears in the ranking, using the first
    /// matching entry.
    /// </summary>
    public void SetMyRank() {
        if (rankData == null || rankData.Count <= 0) {
            myRank.gameObject.SetActive(false);
            return;
        }

        BossSummonRank me = null;
        for (int i = 0; i < rankData.Count; i++) {
            var data = rankData[i];
            if (data.playerId == App.ProxyMgr.PlayerProxy.playerId) {
                me = data;
                break;
            }
        }

        if (me != null) {
            myRank.gameObject.SetActive(true);
            myRank.SetData(me);
        } else {
            myRank.gameObject.SetActive(false);
        }
    }
}
