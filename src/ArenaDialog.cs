/**
 * 竞技场主界面
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;

public class ArenaDialog : GUIDialog {

  /// <summary>
  /// Handlers below invoke these callbacks without null checks, so each must be assigned before its
  /// matching control can be clicked.
  /// </summary>
  public Action<GameObject> CallbackSwitchToggle; // 切换标签
  public Action<proto_structs.ArenaOpponent> CallbackFight; // 出征
  public Action CallbackBuyTimes; // 添加次数
  public Action CallbackResetCD; // 重置挑战CD
  public Action CallbackRefreshOpponent; // 刷新对手
  public Action CallbackArenaShop; // 切换到竞技场商行
  public Action CallbackSquad; // 切换到队伍配置
  public Action<string> CallbackReplay; // 回放
  public Action<proto_structs.ChatShareInfo> CallbackShare; // 分享战报

  [Header("Toggles")]
  public UIToggle toggleArena;
  public UIToggle toggleRank;
  public UIToggle toggleHistory;
  public TooltipBtn toolTip;

  [Header("Arena")]
  public GameObject goArena;
  public UILabel labelRank;
  public UILabel labelPower;
  public UILabel labelScore;
  public UILabel labelRemainTimes;
  public UIButton buttonAddTimes;
  public UILabel labelChallengeCD;
  public UIButton buttonRemoveCD;
  public UIButton buttonSquad;
  public UIButton buttonArenashop;
  public UIButton buttonRefresh;
  public Transform transCost;
  public UILabel labelRefreshCost;
  public Transform transCD;
  public UILabel labelRefreshCD;
  public UIGrid gridRewards;
  public DropItem rewardTemplate;
  public UIGrid gridOpponents;
  public ArenaOpponentItem opponentTemplate;
  public GameObject goHistoryNotify;
  public GameObject go_squad_notify;

  [Header("Rank")]
  public GameObject goRank;
  public ArenaRankItem rankItemTemplate;
  public ListView listviewRank;
  public ArenaRankItem selfRankItem;

  [Header("History")]
  public GameObject goHistory;
  public ArenaHisotryItem historyItemTemplate;
  public ListView listviewHistory;

  [Header("Item Sizes")]
  public float RANK_ITEM_HEIGHT = 60;
  public float HISTORY_ITEM_HEIGHT = 120;

  // 数据
  List<proto_structs.RpPlayerRankInfo> rankList;
  List<proto_structs.ArenaHistory> historyList;

  long lastFightStamp;

  /// <summary>
  /// Rows returned by a ListView are hidden and queued here, and getItemHandler dequeues one before
  /// it instantiates a new copy of the template.
  /// </summary>
  Queue<ArenaRankItem> rankItemPool = new Queue<ArenaRankItem>();
  Queue<ArenaHisotryItem> historyItemPool = new Queue<ArenaHisotryItem>();

  UIItemPool rewardPool = new UIItemPool();
  UIItemPool opponentPool = new UIItemPool();

  ArenaProxy proxy;

  /// <summary>
  /// Shows the arena tab and hides the rank and history tabs, then colours the toggles to match, so
  /// the dialog always opens on the arena page.
  /// </summary>
  public void Init() {
    UILocalizer.LocalizeByName(transform);

    proxy = App.ProxyMgr.ArenaProxy;

    goArena.SetActive(true);
    goRank.SetActive(false);
    goHistory.SetActive(false);
    Utils.SetToggleColor("toggleArena", toggleArena, toggleRank, toggleHistory);
  }

  /// <summary>
  /// Challenge CD seen on the previous HeartBeat, used to detect the single tick where the CD falls
  /// from positive to zero.
  /// </summary>
  long prevCD;
  #region Arena

  /// <summary>
  /// Blanks the labels and hides the action buttons until data arrives; HeartBeat later turns the
  /// refresh button back on.
  /// </summary>
  public void InitArena() {
    labelRank.text = string.Empty;
    labelPower.text = string.Empty;
    labelScore.text = string.Empty;
    labelRemainTimes.text = string.Empty;
    labelChallengeCD.text = string.Empty;
    Utils.SetActive(buttonRemoveCD.gameObject, false);
    Utils.SetActive(buttonAddTimes.gameObject, false);
    Utils.SetActive(buttonRefresh.gameObject, false);

    opponentPool.Init(opponentTemplate.gameObject, gridOpponents.transform);
    rewardPool.Init(rewardTemplate.gameObject, gridRewards.transform);

    transCost.gameObject.SetActive(false);
    // The label shows the raw parameter string, while HeartBeat parses the same parameter as a
    // ulong to compare it with silver.
    labelRefreshCost.text = GDSKit.parameter.GetInstance("arena_change_challengers_need_silver").parameter_value;
    transCD.gameObject.SetActive(false);
    toolTip.msg = DI18n.T("hints.arena");

    // All three toggles share one handler, which picks the page by the clicked GameObject's name.
    UIEventListener.Get(toggleArena.gameObject).onClick = OnToggleClick;
    UIEventListener.Get(toggleRank.gameObject).onClick = OnToggleClick;
    UIEventListener.Get(toggleHistory.gameObject).onClick = OnToggleClick;
    UIEventListener.Get(buttonAddTimes.gameObject).onClick = OnButtonAddTimesClicked;
    UIEventListener.Get(buttonRemoveCD.gameObject).onClick = OnButtonResetCDClicked;
    UIEventListener.Get(buttonSquad.gameObject).onClick = OnButtonSquadClicked;
    UIEventListener.Get(buttonArenashop.gameObject).onClick = OnButtonArenashopClicked;
    UIEventListener.Get(buttonRefresh.gameObject).onClick = OnButtonRefreshClicked;

    FTEMask.AddTrigger("buttonSquad", buttonSquad.gameObject);
  }

  public void SetArenaData(ArenaInfo info) {
    // A rank of 0 or below is shown as "--", e.g. Rank 0 gives "--" and Rank 12 gives "12".
    labelRank.text = info.Rank > 0 ? info.Rank.ToString() : "--";
    // The bracketed hex codes are NGUI colour tags: the caption is drawn in c4b596 and the value
    // in f0c067.
    labelScore.text = "[c4b596]" + DI18n.T("dialog.arena.arena_points") + "[f0c067] " + info.Score.ToString();

    labelPower.text = "[c4b596]" + DI18n.T("dialog.arena.arena_power") + "[f0c067] " + proxy.CalcArenaPower();

    lastFightStamp = info.LastFightAt;

    opponentPool.Clear();
    // At most three opponents are shown; with five in the list, only indices 0 to 2 are spawned.
    for (int i = 0; i < Mathf.Min(3, info.Opponents.Count); i++) {
      var opponent = info.Opponents[i];
      ArenaOpponentItem item = opponentPool.Spawn<ArenaOpponentItem>();
      item.CallbackFight = OnFight;
      item.Init();
      item.SetData(opponent);
    }
    gridOpponents.Reposition();

    rewardPool.Clear();
    // Rewards are looked up by the player's rank; when none are found, the grid stays empty
    // because the pool was cleared above.
    var rewardData = proxy.GetArenaRank(info.Rank);
    if (rewardData != null) {
      foreach (var reward in rewardData.rank_reward) {
        var dropData = DropItemVO.CreatDropItemVO((proto_structs.ItemType)reward.type, reward.id, reward.number, DropItemVO.DropStyle.CountBelowIcon, true);
        DropItem item = rewardPool.Spawn<DropItem>();
        item.SetData(dropData);
      }
      gridRewards.Reposition();
    }

    // Uses the proxy's stored ArenaInfo timestamp, not the info passed in.
    UpdateNotify(proxy.ArenaInfo.UpdatedAt);

    Utils.SetActive(go_squad_notify, CheckSquadTeamAbilityAction());

    // 倒计时为0时，需要初始化计时
    HeartBeat();
  }

  public void SetSimpleInfo(ArenaSimpleInfo simpleInfo) {
    labelRemainTimes.text = "[c4b596]" + DI18n.T("dialog.arena.times_left") + "[f0c067] " + simpleInfo.RemainTimes.ToString();
    // The buy-times button appears only when no attempts remain, e.g. RemainTimes 0 shows it and 2
    // hides it.
    buttonAddTimes.gameObject.SetActive(simpleInfo.RemainTimes <= 0);
  }

  #endregion
  #region Rank

  /// <summary>
  /// Wires the ListView callbacks once; they read rankList only when the list reloads, so
  /// SetRankData can supply data later.
  /// </summary>
  public void InitRank() {
    rankItemTemplate.gameObject.SetActive(false);
    selfRankItem.gameObject.SetActive(false);
    // 初始化列表
    listviewRank.getItemCountHandler = () => {
      return rankList.Count;
    };
    listviewRank.getItemHandler = (index) => {
      ArenaRankItem item = null;
      if (rankItemPool.Count > 0) {
        item = rankItemPool.Dequeue();
      }
      else {
        GameObject itemObj = GameObject.Instantiate(rankItemTemplate.gameObject);
        item = itemObj.GetComponent<ArenaRankItem>();
      }
      item.gameObject.SetActive(true);
      return item.gameObject;
    };
    listviewRank.getItemHeightHandler = (index) => {
      return RANK_ITEM_HEIGHT;
    };
    listviewRank.returnItemHandler = (GameObject go, int index) => {
      go.SetActive(false);
      ArenaRankItem item = go.GetComponent<ArenaRankItem>();
      rankItemPool.Enqueue(item);
    };
    listviewRank.updateItemDataHandler = (GameObject go, int index) => {
      var item = go.GetComponent<ArenaRankItem>();
      var itemData = rankList[index];
      // The second argument is true for entries whose playerId is null or empty.
      item.SetData(itemData, string.IsNullOrEmpty(itemData.playerId));
    };
  }

  /// <summary>
  /// Builds a fixed 100-slot table, places each server entry by its rank, then fills the gaps from
  /// GetRobotRankInfo; e.g. raw ranks 1 and 3 leave index 1 filled with GetRobotRankInfo(2).
  /// </summary>
  public void SetRankData(int rank, ulong power, List<proto_structs.RpPlayerRankInfo> rawRankList) {
    rankList = new List<proto_structs.RpPlayerRankInfo>();
    for (int i = 0; i < 100; i++) {
      rankList.Add(null);
    }
    for (int i = 0; i < rawRankList.Count; i++) {
      var rankInfo = rawRankList[i];
      // A raw rank outside 1..100 makes the list indexer throw; for duplicate ranks, the later
      // entry overwrites the earlier one.
      int idx = rankInfo.rank - 1;
      rankList[idx] = rankInfo;
    }
    for (int i = 0; i < 100; i++) {
      var rankInfo = rankList[i];
      if (rankInfo == null) {
        rankInfo = proxy.GetRobotRankInfo(i + 1);
        rankList[i] = rankInfo;
      }
    }

    // The player's own row is a separate item outside the scrolling list, built from the rank and
    // power passed in.
    selfRankItem.gameObject.SetActive(true);
    var selfInfo = proxy.GetSelfRankInfo(rank, power);
    selfRankItem.SetData(selfInfo, false);

    listviewRank.ReloadData();
    // Reload first so the item count is current, then scroll back to the top.
    listviewRank.ResetPosition();
  }

  #endregion
  #region History

  /// <summary>
  /// Callbacks are copied into a history row only when it is first instantiated, and Init runs only
  /// then, so CallbackReplay and CallbackShare must be set before the first row is created.
  /// </summary>
  public void InitHistory() {
    historyItemTemplate.gameObject.SetActive(false);
    // 初始化列表
    listviewHistory.getItemCountHandler = () => {
      return historyList.Count;
    };
    listviewHistory.getItemHandler = (index) => {
      ArenaHisotryItem item = null;
      if (historyItemPool.Count > 0) {
        item = historyItemPool.Dequeue();
      }
      else {
        GameObject itemObj = GameObject.Instantiate(historyItemTemplate.gameObject);
        item = itemObj.GetComponent<ArenaHisotryItem>();
        item.CallbackReplay = CallbackReplay;
        item.CallbackShare = CallbackShare;
        item.Init();
      }
      item.gameObject.SetActive(true);
      return item.gameObject;
    };
    listviewHistory.getItemHeightHandler = (index) => {
      return HISTORY_ITEM_HEIGHT;
    };
    listviewHistory.returnItemHandler = (GameObject go, int index) => {
      go.SetActive(false);
      ArenaHisotryItem item = go.GetComponent<ArenaHisotryItem>();
      historyItemPool.Enqueue(item);
    };
    listviewHistory.updateItemDataHandler = (GameObject go, int index) => {
      var item = go.GetComponent<ArenaHisotryItem>();
      var itemData = historyList[index];
      item.SetData(itemData);
    };
  }

  public void SetHistoryData(List<proto_structs.ArenaHistory> historyList) {
    // Keeps the caller's list reference rather than a copy; the ListView reads it on every update.
    this.historyList = historyList;
    listviewHistory.ReloadData();
    listviewHistory.ResetPosition();

    UpdateNotify(proxy.ArenaInfo.UpdatedAt);
  }

  #endregion

  // 弹窗关闭统一回收池子
  public void Dispose() {
    UIEventListener.Get(buttonAddTimes.gameObject).onClick = null;
    UIEventListener.Get(buttonRemoveCD.gameObject).onClick = null;

    UIEventListener.Get(buttonSquad.gameObject).onClick = null;
    UIEventListener.Get(buttonArenashop.gameObject).onClick = null;
    UIEventListener.Get(buttonRefresh.gameObject).onClick = null;

    // Only the reward and opponent pools are released; rank and history rows stay in their queues.
    rewardPool.Dispose();
    opponentPool.Dispose();
  }

  /// <summary>
  /// Capacity is five generals per active squad, and the result is true when the troops are under
  /// capacity and more generals exist than are placed; e.g. 2 squads give 10 slots, and with 7
  /// placed out of 12 it returns true.
  /// </summary>
  public bool CheckSquadTeamAbilityAction() {
    int maxCount = App.ProxyMgr.MarchTeamProxy.ActiveSquadCount * 5;
    if (App.ProxyMgr.ArenaProxy.GetArenaInTroopGeneralCount() < maxCount) {
      var list = App.ProxyMgr.ArenaProxy.GeneralListInOrder;
      if (list.Count > App.ProxyMgr.ArenaProxy.GetArenaInTroopGeneralCount()) {
        return true;
      }
    }

    return false;
  }

  // 倒计时，用于同步演武堂CD
  public void HeartBeat() {
    // Does nothing while the arena page is hidden, so the refresh CD is only counted down while
    // that page is shown.
    if (goArena.activeSelf) {
      ulong refreshCost = ulong.Parse(GDSKit.parameter.GetInstance("arena_change_challengers_need_silver").parameter_value);
      bool isRefreshCD = proxy.RefreshCD > 0;
      bool isMoneyEnough = App.ProxyMgr.CityProxy.GetResource(CityProxy.ResType.SILVER) >= refreshCost;
      Utils.SetActive(transCD.gameObject, isRefreshCD);
      Utils.SetActive(transCost.gameObject, !isRefreshCD);
      Utils.SetActive(buttonRefresh.gameObject, true);
      // The cost label turns red when the player's silver is below the parsed refresh cost.
      labelRefreshCost.color = isMoneyEnough ? Utils.ParseColorStr("FFF8CAFF") : Color.red;
      // Each call shows the remaining seconds and then takes one off, e.g. a RefreshCD of 3 shows
      // "3" and leaves 2 stored.
      if (isRefreshCD) {
        labelRefreshCD.text = proxy.RefreshCD.ToString() + DI18n.T("common.second");
        buttonRefresh.isEnabled = false;
        proxy.RefreshCD--;
      }
      else if (!isMoneyEnough) {
        // With no CD, the button is enabled only when silver covers the cost.
        buttonRefresh.isEnabled = false;
      }
      else {
        buttonRefresh.isEnabled = true;
      }

      long cd = proxy.GetChallengeCD();
      if (cd > 0) {
        string cdStr = TimeFormatter.FormatH2M2S2Trim((int)cd);
        labelChallengeCD.text = "[c4b596]" + DI18n.T("dialog.arena.challenge_cd") + "[fff8ca] " + cdStr;
        Utils.SetActive(buttonRemoveCD.gameObject, true);
      }
      else {
        // The prevCD check limits this to the tick where the CD has just reached zero, and it
        // closes the top dialog only if that dialog is GoldFinish.
        if (prevCD > 0 && App.GUIMgr.GetCurrentDialog().dialogId == GUIDialogId.GoldFinish) {
          // 没有CD时 确保金砖完成弹窗已关
          App.GUIMgr.GetCurrentDialog().dialog.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        }

        labelChallengeCD.text = string.Empty;
        Utils.SetActive(buttonRemoveCD.gameObject, false);
      }

      prevCD = cd;
    }
  }

  public void UpdateNotify(long stamp) {
    // The proxy decides from the timestamp whether the history badge should be shown.
    bool notify = proxy.CheckHasNotify(stamp);
    goHistoryNotify.SetActive(notify);
  }

  void OnToggleClick(GameObject go) {
    // Depends on the scene objects being named exactly "toggleArena", "toggleRank" and
    // "toggleHistory"; any other name hides all three pages.
    Utils.SetActive(goArena, go.name == "toggleArena");
    Utils.SetActive(goRank, go.name == "toggleRank");
    Utils.SetActive(goHistory, go.name == "toggleHistory");
    Utils.SetToggleColor(go.name, toggleArena, toggleRank, toggleHistory);

    CallbackSwitchToggle(go);
  }

  void OnFight(proto_structs.ArenaOpponent opponent) {
    CallbackFight(opponent);
  }

  void OnButtonAddTimesClicked(GameObject go) {
    CallbackBuyTimes();
  }

  void OnButtonResetCDClicked(GameObject go) {
    CallbackResetCD();
  }

  void OnButtonSquadClicked(GameObject go) {
    CallbackSquad();
  }

  void OnButtonArenashopClicked(GameObject go) {
    CallbackArenaShop();
  }

  void OnButtonRefreshClicked(GameObject go) {
    // The button stays disabled until the next HeartBeat sets isEnabled again from the CD and
    // silver checks.
    buttonRefresh.isEnabled = false;
    CallbackRefreshOpponent();
  }

}
