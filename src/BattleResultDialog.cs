/*
 * Fills in and animates the end-of-battle result panel. Init must run first: it sets the win or
 * lose state, sets up the detail button and defeat tips, and picks either the arena rank layout or
 * the resource, experience, glory, city defense and item-drop rows. Rows that don't apply are
 * hidden or removed from the grids and destroyed. It then sorts the table, anchors the background
 * to what remains and hides the content. ShowOpenAnimation later shows the content, fades in the
 * rewards and detail button, then plays the victory or defeat title animation.
 */
using proto_structs;
using UnityEngine;

public class BattleResultDialog : GUIDialog {


    public GameObject dropTemplate;
    public GameObject content;
    public UISprite sprContentBg;

    public GameObject detailBtnArea;
    public UIButton btnDetail;
    public UILabel resultDetail;

    public GameObject rewardsArea;
    public UIGrid RewardsGrid;
    public GameObject silverReward;
    public UILabel silverCount;
    public GameObject foodReward;
    public UILabel foodCount;
    public GameObject woodReward;
    public UILabel woodCount;
    public GameObject cityDefense;
    public UILabel labeldefense;
    public GameObject arenaSource;
    public UILabel labelSource;
    public GameObject ExpReward;
    public UILabel expCount;
    public GameObject GloryReward;
    public UILabel gloryCount;

    public GameObject dropsArea;
    public UIGrid dropsGrid;

    public Color rewardColor;
    public Color nochangeColor;
    public Color lossColor;

    public GameObject defeatTipArea;
    public UILabel lblDefeatTip;
    public UILabel lblSubTip1;
    public UILabel lblSubTip2;
    public UILabel lblSubTip3;
    public UILabel lblSubTip4;

    public GameObject ArenaRoot;
    public GameObject newRecordRoot;
    public GameObject rankChangeRoot;
    public UILabel rankTitle;
    public UILabel rank;
    public UILabel rankChange;
    public UILabel recordTitle;
    public UILabel goldTitle;
    public UILabel goldNum;

    public GameObject upIcon;
    public GameObject downIcon;

    public UILabel resultTitleWin;
    public UILabel resultTitleLose;
    public GameObject resultWinGo;
    public GameObject resultLoseGo;

    /// <summary>
    /// Played together with the win title animation, and only on a victory.
    /// </summary>
    public Animator victoryFlareAnimator;

    /// <summary>
    /// Sorted by child name in Init; its last child then sets where the background sprite ends.
    /// </summary>
    public UITable tabSort;

    /// <summary>
    /// Set by Init and read by InitRewardLabel and OpenAnimation, so Init must run before either of
    /// them.
    /// </summary>
    private bool mIsWin = true;
    /// <summary>
    /// Assigned by the mediator and called from OnDetailClicked; when it is null the click does
    /// nothing.
    /// </summary>
    public System.Action hdlDetailClicked;


    /// <summary>
    /// Values the mediator builds from a battle record for one call to Init.
    /// </summary>
    public class ResultDialogInfo
    {
        public BattleType battleType;
        public bool isShareBattle;
        public bool isWin;
        public HijackInfo hijack;
        public int exp;
        public bool showDetail;
        public bool isPVE;
        public uint featsAttacker;
        public uint featsDefender;
        public bool isAttacker;
        public int CutCityDefense;
        public ulong arenaSource;
        public AraneBattleResult araneBattleResult;
    }

    public void OnDetailClicked()
    {
        if (hdlDetailClicked != null)
        {
            hdlDetailClicked();
        }
    }

    /// <summary>
    /// Every area is switched on first, so a shared arena battle can then switch them all off and
    /// return early. Otherwise the later branches hide, fill or destroy each part.
    /// </summary>
    public void Init(ResultDialogInfo info)
    {
        Utils.SetActive(detailBtnArea, true);
        Utils.SetActive(defeatTipArea, true);
        Utils.SetActive(rewardsArea, true);
        Utils.SetActive(sprContentBg.gameObject, true);

        mIsWin = info.isWin;

        // Both title objects stay hidden until OpenAnimation switches on the matching one.
        resultWinGo.SetActive(false);
        resultLoseGo.SetActive(false);
        if (mIsWin)
        {
            resultTitleWin.text = DI18n.T("common.win");
            defeatTipArea.SetActive(false);
        }
        else
        {
            resultTitleLose.text = DI18n.T("common.lose");
        }

        // A shared arena replay shows only the win or lose title, with no rewards, tips,
        // background or arena block.
        if (info.battleType == BattleType.BATTLE_TYPE_ARENA && info.isShareBattle)
        {
            Utils.SetActive(detailBtnArea, false);
            Utils.SetActive(defeatTipArea, false);
            Utils.SetActive(rewardsArea, false);
            Utils.SetActive(sprContentBg.gameObject, false);
            Utils.SetActive(ArenaRoot, false);
            return;
        }

        if (info.showDetail)
        {
            Utils.SetActive(detailBtnArea, true);
            resultDetail.text = DI18n.T("button.detail");
        }
        else
        {
            Utils.SetActive(detailBtnArea, false);
        }

        // Defeat hints appear only on a loss outside treasure and arena battles that isn't a
        // shared replay.
        if (!mIsWin
            && info.battleType != BattleType.BATTLE_TYPE_TREASURE
            && info.battleType != BattleType.BATTLE_TYPE_ARENA
            && !info.isShareBattle)
        {
            defeatTipArea.SetActive(true);
            lblDefeatTip.text = DI18n.T("battle_defeat.hints");
            lblSubTip1.text = DI18n.T("battle_defeat.hints_get_more_generals");
            lblSubTip2.text = DI18n.T("battle_defeat.hints_upgrade_generals");
            lblSubTip3.text = DI18n.T("battle_defeat.hints_upgrade_general_skills");
            lblSubTip4.text = DI18n.T("battle_defeat.hints_get_stronger_troops");
        }
        else
        {
            defeatTipArea.SetActive(false);
        }

        if (info.battleType == BattleType.BATTLE_TYPE_ARENA)
        {
            // The arena layout shows only the arena points row, so the other six reward rows are
            // taken out of the grid and destroyed.
            RewardsGrid.RemoveChild(GloryReward.transform);
            NGUITools.Destroy(GloryReward);
            RewardsGrid.RemoveChild(ExpReward.transform);
            NGUITools.Destroy(ExpReward);
            RewardsGrid.RemoveChild(cityDefense.transform);
            NGUITools.Destroy(cityDefense);
            RewardsGrid.RemoveChild(silverReward.transform);
            NGUITools.Destroy(silverReward);
            RewardsGrid.RemoveChild(foodReward.transform);
            NGUITools.Destroy(foodReward);
            RewardsGrid.RemoveChild(woodReward.transform);
            NGUITools.Destroy(woodReward);

            labelSource.text = "+" + info.arenaSource;

            Utils.SetActive(ArenaRoot, true);
            rankTitle.text = DI18n.T("dialog.arena.toaster.rank");
            // A zero rank is shown as "--" and swapped for 2001 before the comparison below. For
            // example, before 0 and last 150 become 2001 and 150, which shows an up arrow and
            // 1851.
            if (info.araneBattleResult.lastRank == 0)
            {
                rank.text = "--";
                info.araneBattleResult.lastRank = 2001;
            }
            else
            {
                rank.text = info.araneBattleResult.lastRank.ToString();
            }
            if (info.araneBattleResult.beforeRank == 0)
            {
                info.araneBattleResult.beforeRank = 2001;
            }

            Utils.SetActive(rankChangeRoot, true);
            // A smaller rank number is a better place. For example, before 10 and last 4 shows the
            // up arrow and 6, while before 4 and last 10 shows the down arrow and 6. Equal ranks
            // hide the change row.
            if (info.araneBattleResult.beforeRank > info.araneBattleResult.lastRank)
            {
                Utils.SetActive(upIcon, true);
                Utils.SetActive(downIcon, false);
                rankChange.text = Mathf.Abs(info.araneBattleResult.lastRank - info.araneBattleResult.beforeRank).ToString();
            }
            else if (info.araneBattleResult.beforeRank < info.araneBattleResult.lastRank)
            {
                Utils.SetActive(upIcon, false);
                Utils.SetActive(downIcon, true);
                rankChange.text = Mathf.Abs(info.araneBattleResult.lastRank - info.araneBattleResult.beforeRank).ToString();
            }
            else
            {
                Utils.SetActive(rankChangeRoot, false);
            }

            // The new-record block appears only when the result carries a gold reward.
            if (info.araneBattleResult.rewardGold > 0)
            {
                Utils.SetActive(newRecordRoot, true);
                recordTitle.text = DI18n.T("dialog.arena.toaster.record_high");
                goldTitle.text = DI18n.T("dialog.arena.toaster.record_high_gold");
                goldNum.text = info.araneBattleResult.rewardGold.ToString();
            }
            else
            {
                Utils.SetActive(newRecordRoot, false);
            }

            dropsArea.SetActive(false);
        }
        else
        {
            Utils.SetActive(ArenaRoot, false);
            // Outside the arena the arena points row is destroyed, and the resource rows come from
            // the hijack data. With no hijack data they get zero, which hides them.
            RewardsGrid.RemoveChild(arenaSource.transform);
            NGUITools.Destroy(arenaSource);

            if (info.hijack != null)
            {
                InitRewardLabel(silverCount, info.hijack.silver);
                InitRewardLabel(woodCount, info.hijack.wood);
                InitRewardLabel(foodCount, info.hijack.food);
            }
            else
            {
                InitRewardLabel(silverCount, 0);
                InitRewardLabel(woodCount, 0);
                InitRewardLabel(foodCount, 0);
            }
            // Experience is passed only on a win; on a loss it becomes 0, which hides the row.
            InitRewardLabel(expCount, (ulong)(mIsWin ? info.exp : 0));
            // Glory is taken from the side the viewed player fought on. A zero gain hides the row.
            var featsGain = info.isAttacker ? info.featsAttacker : info.featsDefender;
            if (featsGain > 0)
            {
                gloryCount.text = "+" + featsGain;
                gloryCount.color = rewardColor;
            }
            else
            {
                GloryReward.SetActive(false);
            }

            // PVE battles keep the experience row and drop glory; other battles keep glory and
            // drop experience.
            if (info.isPVE)
            {
                RewardsGrid.RemoveChild(GloryReward.transform);
                NGUITools.Destroy(GloryReward);
            }
            else
            {
                RewardsGrid.RemoveChild(ExpReward.transform);
                NGUITools.Destroy(ExpReward);
            }

            // Only a defender who lost a city battle sees lost defense. A positive value is
            // negated and then Abs is taken, so 300 becomes -300 and then 300. mIsWin is false
            // here, so it shows as "-300" in the loss color.
            if (!info.isAttacker && info.battleType == BattleType.BATTLE_TYPE_CITY && !info.isWin)
            {
                if (info.CutCityDefense > 0)
                {
                    info.CutCityDefense = 0 - info.CutCityDefense;
                }
                InitRewardLabel(labeldefense, (ulong)Mathf.Abs(info.CutCityDefense));
            }
            else
            {
                RewardsGrid.RemoveChild(cityDefense.transform);
                NGUITools.Destroy(cityDefense);
            }

            if (info.hijack != null && info.hijack.itemList.Count > 0)
            {
                dropsArea.SetActive(true);
                foreach (var reward in info.hijack.itemList)
                {
                    DropItemVO itemVO = null;
                    // A general the player already owns is shown as that general's fragments,
                    // using the name and exchange count from its "_fragment" config entry. A new
                    // general is shown as the general itself with count 1.
                    if (reward.type == ItemType.ITEM_GENERAL)
                    {
                        if (App.ProxyMgr.BattleProxy.HasGeneral(reward.name))
                        {
                            GDSKit.general_fragment_state gData = App.GDSMgr.Getgeneral_fragment_state(reward.name + "_fragment");
                            itemVO = DropItemVO.CreatDropItemVO(ItemType.ITEM_GENERAL_FRAGMENTS, gData.general_fragment_name, gData.generl_exchange_fragment, DropItemVO.DropStyle.CountBelowIcon, true, true);
                        }
                        else
                            itemVO = DropItemVO.CreatDropItemVO(ItemType.ITEM_GENERAL, reward.name, 1, DropItemVO.DropStyle.CountBelowIcon, true, false);
                    }
                    else
                        itemVO = DropItemVO.CreatDropItemVO(reward.type, reward.name, (int)reward.num, DropItemVO.DropStyle.CountBelowIcon, true, true);

                    // On a lost treasure battle the item counts are negated, so 5 becomes -5.
                    if (!info.isWin && info.battleType == BattleType.BATTLE_TYPE_TREASURE)
                    {
                        itemVO.count = itemVO.count * -1;
                    }

                    GameObject go = NGUITools.AddChild(dropsGrid.gameObject, dropTemplate);
                    DropItem comp = go.GetComponent<DropItem>();
                    comp.SetData(itemVO);
                }

                dropsGrid.repositionNow = true;
            }
            else
            {
                dropsArea.SetActive(false);
            }
        }

        // Table children are ordered by their GameObject names using string CompareTo. The grids
        // are flagged to lay out again.
        RewardsGrid.repositionNow = true;
        tabSort.onCustomSort = (x, y) =>
        {
            return x.name.CompareTo(y.name);
        };
        tabSort.Reposition();

        var list = tabSort.GetChildList();
        if (list.Count > 0)
        {
            // The background stretches down to the last child of the table. With an empty table it
            // stops at the rewards area.
            sprContentBg.bottomAnchor.SetTarget(list[list.Count - 1]);
        }
        else
        {
            sprContentBg.bottomAnchor.SetTarget(rewardsArea.transform);
        }
        sprContentBg.UpdateAnchors();

        // Content stays hidden until ShowOpenAnimation turns it on.
        content.SetActive(false);
    }

    /// <summary>
    /// A zero count hides the label's parent row. Otherwise the sign and color follow mIsWin: 120
    /// shows "+120" in the reward color on a win and "-120" in the loss color on a loss.
    /// </summary>
    void InitRewardLabel(UILabel label, ulong count)
    {
        if (count == 0)
        {
            label.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            label.text = (mIsWin ? "+" : "-") + count;
            label.color = mIsWin ? rewardColor : lossColor;
        }
    }

    /// <summary>
    /// Switches the content on and hands the animation coroutine to the task manager.
    /// </summary>
    public void ShowOpenAnimation()
    {
        content.SetActive(true);

        App.TaskMgr.Exec(OpenAnimation());
    }

    /// <summary>
    /// The rewards area and detail button start fully transparent. Each waits 0.6 s and then fades
    /// linearly to full alpha over 0.6 s, so both are visible after about 1.2 s.
    /// </summary>
    System.Collections.IEnumerator OpenAnimation()
    {
        var animDuration = 0.6f;
        rewardsArea.GetComponent<UIWidget>().alpha = 0.0f;
        btnDetail.GetComponent<UIWidget>().alpha = 0.0f;

        var tasks = new MultiTask();
        var tween1 = Go.to(rewardsArea.GetComponent<UIWidget>(), animDuration, new GoTweenConfig().floatProp("alpha", 1.0f).setEaseType(GoEaseType.Linear).setDelay(animDuration));
        tasks.AddSubTask(tween1.waitForCompletion());
        var tween2 = Go.to(btnDetail.GetComponent<UIWidget>(), animDuration, new GoTweenConfig().floatProp("alpha", 1.0f).setEaseType(GoEaseType.Linear).setDelay(animDuration));
        tasks.AddSubTask(tween2.waitForCompletion());
        yield return tasks.Exec();
        // Stops if the dialog was destroyed while the fades ran, using Unity's destroyed-object
        // null check, so no animator is touched afterwards.
        if (this == null || null == gameObject) yield break;

        if (mIsWin)
        {
            resultWinGo.SetActive(true);
            resultTitleWin.GetComponent<Animator>().Play("ani_victory");
            victoryFlareAnimator.Play("ani_victory_guang");
        }
        else
        {
            resultLoseGo.SetActive(true);
            resultTitleLose.GetComponent<Animator>().Play("ani_defeat");
        }
    }
}
