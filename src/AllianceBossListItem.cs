/*
 * Drives one alliance boss row in a list, choosing one of three layouts from the data item passed
 * to SetData: an active summoned boss, a boss not yet summoned, or a past fight. After the layout,
 * SetData sets the coloured name, the icon and the click listeners. Button clicks pass the stored
 * item to public handler delegates that the owner assigns. While the boss is summoned, Update
 * refreshes the disappear countdown about once per second. Requirement and status lines are NGUI
 * colour-tagged strings shown in a pool of cloned labels that grows as needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllianceBossListItem : MonoBehaviour
{
    /// <summary>
    /// Closing tag paired with Utils.Color2NGUIPrefix; every coloured string built here is prefix +
    /// text + this.
    /// </summary>
    private const string colorPrefixEnd = "[-]";

    public LoadTexture bossIcon;
    public UILabel BossName;
    public UIButton btnCall;
    public UILabel btnName;
    public UILabel needLbTemp;
    public GameObject needRoot;
    public UISprite sprWin;
    public GameObject historyGroup; // 历史信息的那组组件

    //历史相关组件
    public UIButton rankBtn;
    public UILabel lbrankBtnName;
    public UIButton awardBtn;
    public UILabel lbawardBtnName;

    public UIProgressBar hpProgressBar;// 血条的属性
    public GameObject hpGameObj;// 血条的物体
    public UILabel lbHpProgress;// 血条的进度文本表现
    public UILabel lbDisappearPrefix;//消失倒计时的前缀标签

    public UISprite sprProgress;// hp模块中的滚动的条
    public UILabel lbDisappearTimeValue; // 消失时间数值的标签

    public GameObject disappearObj;

    public GameObject hurtRankObj;
    public UIButton hurtRankBtn;
    public UILabel lbhurtRankBtnName;

    public GameObject killedTimeObj;
    public UILabel lbkilledTimePrefix;
    public UILabel lbkilledTime;
    public UILabel lbFightResult;

    public Color normalBossNameColor; // 普通的BOSS名字颜色
    public Color disableBosNameColor; // 未解锁状态的BOSS名字颜色
    public Color needOkColor; // 条件已达成的条目的文本颜色
    public Color needNotAchieveColor; // 条件未达成的条目的文本颜色
    public Color canSummonColor; // 可召唤状态的提示文本颜色
    public Color canNotSummonColor; // 不可召唤状态的提示文本颜色
    public GameObject awardDot; // 可领奖状态状态的提示点

    public Color winColor;
    public Color failColor;

    /// <summary>
    /// Each handler is invoked only when non-null and receives the item last stored by SetData.
    /// </summary>
    public Action<AllianceBossPageItem> callHandler; //召唤按钮的回调
    public Action<AllianceBossPageItem> hurtRankHandler; // 伤害排行榜的回调
    public Action<AllianceBossPageItem> viewHandler; // 查看本BOSS信息的回掉
    public Action<AllianceBossPageItem> awardHandler; // 获取击杀奖励的回调 
    private AllianceBossPageItem data = null;

    /// <summary>
    /// Pool of requirement labels: entry 0 is needLbTemp itself, and clones are appended on demand
    /// and reused by later SetData calls.
    /// </summary>
    private List<UILabel> unlockDescLabelList = new List<UILabel>();

    /// <summary>
    /// Vertical space in local units between stacked requirement labels.
    /// </summary>
    public float unlockLabelGap = 5f;

    /// <summary>
    /// Set by InitLabels so the static localized texts are written once per instance, on the first
    /// non-null SetData.
    /// </summary>
    private bool isInitStaticLab = false;

    /// <summary>
    /// checkTime is the countdown refresh interval in seconds; checkDelta accumulates frame time
    /// and is reset to 0 by every layout setter.
    /// </summary>
    private float checkTime = 1;
    private float checkDelta = 0;

    public Color greyColor = Color.grey;

    public Color progressGreenColor;
    public Color progressYellowColor;
    public Color progressRedColor;

    /// <summary>
    /// A null item is ignored, so the previous item and UI stay as they were. isSummoned takes
    /// precedence over isHistory, and the layout runs before the name, icon and listeners. The row
    /// can be refilled by calling this again.
    /// </summary>
    public void SetData(AllianceBossPageItem data)
    {
        if (data == null)
        {
            return;
        }
        this.data = data;
        if (data.isSummoned)
        {
            SetSummonedUI();
        }
        else
        {
            if (!data.isHistory)
            {
                SetSummonBossUI();
            }
            else
            {
                SetHistoryUI();
            }
        }

        BossName.text = GetBossNameStr();
        SetBossTexture();
        SetUIEvent();
        if (!isInitStaticLab)
        {
            InitLabels();
        }
    }

    /// <summary>
    /// Past-fight layout: the kill time is shown only for a win, and the award dot is shown while
    /// distributeStatus is false.
    /// </summary>
    private void SetHistoryUI()
    {
        historyGroup.SetActive(true);
        hpGameObj.SetActive(false);
        hurtRankObj.SetActive(false);
        killedTimeObj.SetActive(true);
        disappearObj.SetActive(false);
        needRoot.SetActive(false);
        sprWin.gameObject.SetActive(true);
        btnCall.gameObject.SetActive(false);
        btnName.gameObject.SetActive(false);
        sprWin.spriteName = data.isWin ? "lable_vactory" : "lable_failure";
        if (data.isWin)
        {
            lbkilledTime.text = TimeFormatter.TimeStampToUTC((ulong)data.killedTime);
        }
        else
        {
            killedTimeObj.SetActive(false);
        }
        SetResultLabel(data.isWin);
        awardDot.SetActive(!data.distributeStatus);
        checkDelta = 0;
    }

    /// <summary>
    /// Active-boss layout: shows the HP bar and disappear countdown and keeps the call button with
    /// the summon text. The result label's visibility is left to SetResultLabel.
    /// </summary>
    private void SetSummonedUI()
    {
        historyGroup.SetActive(false);
        hpGameObj.SetActive(true);
        hurtRankObj.SetActive(true);
        killedTimeObj.SetActive(false);
        disappearObj.SetActive(true);
        needRoot.SetActive(false);
        sprWin.gameObject.SetActive(false);
        btnCall.gameObject.SetActive(true);
        btnName.gameObject.SetActive(true);
        btnName.text = DI18n.T("button.alliance_boss_summon");
        btnCall.normalSprite = "icon_btn_call";

        SetBossHp(data.bossHp);
        SetDisappearTime();
        checkDelta = 0;

        awardDot.SetActive(false);
        SetResultLabel(data.isWin);
    }

    /// <summary>
    /// Layout for a boss not yet summoned: if canSummon, the button summons and one status line is
    /// shown; otherwise it becomes a view button and the unlock requirements are listed.
    /// </summary>
    private void SetSummonBossUI()
    {
        historyGroup.SetActive(false);
        hurtRankObj.SetActive(false);
        hpGameObj.SetActive(false);
        disappearObj.SetActive(false);
        killedTimeObj.SetActive(false);
        needRoot.SetActive(true);
        sprWin.gameObject.SetActive(false);
        btnCall.gameObject.SetActive(true);
        btnName.gameObject.SetActive(true);
        if (data.canSummon)
        {
            btnName.text = DI18n.T("button.alliance_boss_summon");
            btnCall.normalSprite = "icon_btn_call";
            SetCanSummonStr();
        }
        else
        {
            btnName.text = DI18n.T("button.alliance_boss_check");
            btnCall.normalSprite = "icon_btn_view";
            SetSummonConditions();
        }
        checkDelta = 0;

        awardDot.SetActive(false);
        SetResultLabel(data.isWin);
    }

    private void InitLabels()
    {
        lbrankBtnName.text = DI18n.T("button.boss_rank");
        lbawardBtnName.text = DI18n.T("dialog.alliance_boss_loot_title");
        lbhurtRankBtnName.text = DI18n.T("button.boss_rank");
        lbkilledTimePrefix.text = DI18n.T("dialog.alliance_boss_kill_time");
        lbDisappearPrefix.text = DI18n.T("boss.disappear_time");
        isInitStaticLab = true;
    }

    /// <summary>
    /// History rows ignore this button; other rows go to callHandler when canSummon is true and to
    /// viewHandler otherwise.
    /// </summary>
    private void OnClickCall(GameObject go)
    {
        if (data == null)
        {
            return;
        }
        if (!data.isHistory)
        {
            if (data.canSummon)
            {
                if (callHandler != null)
                {
                    callHandler(data);
                }
            }
            else
            {
                if (viewHandler != null)
                {
                    viewHandler(data);
                }
            }
        }
    }

    private void OnClickHurtRank(GameObject go)
    {
        if (data == null)
        {
            return;
        }
        if (hurtRankHandler != null)
        {
            hurtRankHandler(data);
        }
    }

    private void OnClcikAward(GameObject go)
    {
        if (data == null)
        {
            return;
        }
        if (awardHandler != null)
        {
            awardHandler(data);
        }
    }

    /// <summary>
    /// Assigning onClick with = replaces any earlier listener, so repeated SetData calls do not
    /// stack callbacks. Both rank buttons share one handler.
    /// </summary>
    private void SetUIEvent()
    {
        UIEventListener.Get(btnCall.gameObject).onClick = OnClickCall;
        UIEventListener.Get(hurtRankBtn.gameObject).onClick = OnClickHurtRank;
        UIEventListener.Get(rankBtn.gameObject).onClick = OnClickHurtRank;
        UIEventListener.Get(awardBtn.gameObject).onClick = OnClcikAward;
    }

    void OnDestroy()
    {
        unlockDescLabelList.Clear();
    }

    #region set data

    /// <summary>
    /// Returns empty for a null, summoned or history item. Otherwise it returns the "can summon"
    /// text in canSummonColor when allianceSummonBossNum is 0, and the "already summoned" text in
    /// canNotSummonColor otherwise.
    /// </summary>
    private string GetCanSummonStr()
    {
        if (data == null)
        {
            return string.Empty;
        }
        if (data.isSummoned)
        {
            return string.Empty;
        }
        if (data.isHistory)
        {
            return string.Empty;
        }
        string str = string.Empty;
        if (data.allianceSummonBossNum == 0)
        {
            str = Utils.Color2NGUIPrefix(canSummonColor) + DI18n.T("dialog.alliance_boss_can_summon") + colorPrefixEnd;
        }
        else
        {
            str = Utils.Color2NGUIPrefix(canNotSummonColor) + DI18n.T("attention.alliance_boss_have_summon_already") + colorPrefixEnd;
        }
        return str;
    }

    /// <summary>
    /// Produces one line for each requirement whose need_type is 1 (alliance level) or 2 (victories
    /// over another boss); other types add nothing. needStatus is read with the same index i, so it
    /// needs at least as many entries as alliance_boss_need.
    /// </summary>
    private List<string> GetUnLockString()
    {
        if (data == null)
        {
            return new List<string>();
        }
        List<string> list = new List<string>();
        // A single parameter dictionary is cleared and refilled for each requirement.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        for (int i = 0; i < data.bossGds.alliance_boss_need.Length; ++i)
        {
            if (data.bossGds.alliance_boss_need[i].need_type == 1)
            {
                string key = "Boss.unlock.function1";
                dic.Clear();
                string lv = data.bossGds.alliance_boss_need[i].need_condition;
                dic.Add("alliance_level", lv);
                string str = DI18n.T(key, dic);
                string colorPrefix = string.Empty;
                if (data.needStatus[i])
                {
                    colorPrefix = Utils.Color2NGUIPrefix(needOkColor);
                }
                else
                {
                    colorPrefix = Utils.Color2NGUIPrefix(needNotAchieveColor);
                }
                list.Add(colorPrefix + str + colorPrefixEnd);
            }
            else if (data.bossGds.alliance_boss_need[i].need_type == 2)
            {
                string key = "Boss.unlock.function2";
                dic.Clear();
                dic.Add("boss_name", DI18n.T("Boss." + data.bossGds.alliance_boss_need[i].need_condition + ".name"));
                int needCount = data.bossGds.alliance_boss_need[i].need_count;
                // An unmet requirement shows the victories still missing. For example, need_count
                // 5 with 3 defeats shows 2, and 7 defeats is clamped to 0. A met requirement shows
                // the full need_count.
                if (!data.needStatus[i])
                {
                    needCount -= App.ProxyMgr.AllianceBossProxy.GetBossDefeatTimes(data.bossGds.alliance_boss_need[i].need_condition);
                    if (needCount < 0)
                    {
                        needCount = 0;
                    }
                }
                dic.Add("victory_time", needCount);
                string str = DI18n.T(key, dic);
                string colorPrefix = string.Empty;
                if (data.needStatus[i])
                {
                    colorPrefix = Utils.Color2NGUIPrefix(needOkColor);
                }
                else
                {
                    colorPrefix = Utils.Color2NGUIPrefix(needNotAchieveColor);
                }
                list.Add(colorPrefix + str + colorPrefixEnd);
            }
        }
        return list;
    }

    /// <summary>
    /// Uses the normal colour for summoned, history or summonable items and the disabled colour for
    /// a locked boss.
    /// </summary>
    private string GetBossNameStr()
    {
        if (data == null)
        {
            return string.Empty;
        }
        string bossName = DI18n.T("Boss." + data.bossId + ".name");
        if (data.isSummoned || data.isHistory || (!(data.isHistory) && data.canSummon))
        {
            return Utils.Color2NGUIPrefix(normalBossNameColor) + bossName + colorPrefixEnd;
        }
        else
        {
            return Utils.Color2NGUIPrefix(disableBosNameColor) + bossName + colorPrefixEnd;
        }
    }

    /// <summary>
    /// Seeds the pool with the template and treats a null list as empty. It clones labels until
    /// there is one per line, then fills them in order. Leftover labels get empty text but remain
    /// in the pool.
    /// </summary>
    private void ShowNeedCondition(List<string> conditionList)
    {
        if (unlockDescLabelList.Count <= 0)
        {
            unlockDescLabelList.Add(needLbTemp);
        }
        if (conditionList == null)
        {
            conditionList = new List<string>();
        }
        if (conditionList.Count > unlockDescLabelList.Count)
        {          
            int diff = conditionList.Count - unlockDescLabelList.Count;
            Vector3 temlPos = needLbTemp.transform.localPosition;
            for (int i = 0; i < diff; ++i)
            {
                UILabel newLabel = Instantiate<UILabel>(needLbTemp);
                newLabel.gameObject.SetActive(true);
                Transform trans = newLabel.transform;
                // Setting parent keeps the world transform, so localScale is then reset to one
                // under needRoot.
                trans.parent = needRoot.transform;
                trans.localScale = Vector3.one;
                float x = temlPos.x;
                // Each clone stacks below the template by its pool index: with template y 0,
                // height 20 and gap 5, the clone at index 2 sits at y -50.
                float y = temlPos.y - (needLbTemp.height + unlockLabelGap) * unlockDescLabelList.Count;
                trans.localPosition = new Vector3(x,y,0);
                unlockDescLabelList.Add(newLabel);
            }
        }
        for (int i = 0; i < unlockDescLabelList.Count; ++i)
        {
            UILabel lb = unlockDescLabelList[i];
            if (i < conditionList.Count)
            {
                lb.text = conditionList[i];
            }
            else
            {
                lb.text = string.Empty;
            }

        }
    }

    /// <summary>
    /// Wraps the single status string so the shared pool shows it in the first label and blanks the
    /// rest.
    /// </summary>
    private void SetCanSummonStr()
    {
        string str = GetCanSummonStr();
        List<string> list = new List <string> ();
        list.Add(str);
        ShowNeedCondition(list);
    }

    private void SetSummonConditions()
    {
        List<string> list = GetUnLockString();
        ShowNeedCondition(list);
    }

    /// <summary>
    /// The ratio hp / totalHp is clamped to 1, and a total of 0 returns early, leaving the bar as
    /// it was. The colour is green above 0.7, yellow above 0.3 and red otherwise. The bar value is
    /// 1 - ratio. For example, hp 3000 of 10000 gives 0.3: red colour, bar 0.7 and text
    /// "3000/10000".
    /// </summary>
    private void SetBossHp(ulong hp)
    {
        if (data == null)
        {
            return;
        }
        uint totalHp = App.ProxyMgr.AllianceBossProxy.GetAllianceBossTotalHp(data.bossId);
        if (totalHp == 0)
        {
            return;
        }
        float progress = (float)hp / (float)totalHp;
        if (progress > 1f)
        {
            progress = 1f;
        }

        if (progress > 0.7f)
        {
            sprProgress.color = progressGreenColor;
        }
        else if (progress > 0.3f && progress <= 0.7f)
        {
            sprProgress.color = progressYellowColor;
        }
        else if (progress <= 0.3f)
        {
            sprProgress.color = progressRedColor;
        }

        hpProgressBar.value = 1 - progress;
        lbHpProgress.text = hp.ToString() + "/" + totalHp.ToString();
    }

    /// <summary>
    /// The end time is creatTimeStamp plus the configured duration. For example, creation at 1000
    /// with duration 3600 and server time 2000 gives 2600 seconds remaining.
    /// </summary>
    private void SetDisappearTime()
    {
        if (data == null)
        {
            return;
        }
        if (!data.isSummoned)
        {
            return;
        }


        long creatTimeStamp = (long)data.creatTimeStamp;
        long durationTime = data.bossGds.alliance_boss_duration_time;
        ulong endTime = (ulong)(creatTimeStamp + durationTime);
        ulong currentTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime; 
        // Comparing first avoids unsigned wraparound; once server time passes the end, the
        // countdown shows 0.
        ulong totalSeconds = endTime < currentTime ? 0 : endTime - currentTime;
        lbDisappearTimeValue.text = TimeFormatter.FormatH2M2S2Trim((int)totalSeconds);
    }

    /// <summary>
    /// Rows are reused, so the icon colour is reset to white for non-history items after being
    /// greyed for history ones.
    /// </summary>
    private void SetBossTexture()
    {
        if (data == null)
        {
            return;
        }
        string bossIconStr = data.bossGds.alliance_boss_icon;
        bossIcon.spriteName = (AllianceBossProxy.GetBigIcon(bossIconStr));
        if (data.isHistory)
        {
            bossIcon.color = greyColor;
        }
        else
        {
            bossIcon.color = Color.white;
        }
    }

    /// <summary>
    /// The result label is shown only for history items; otherwise it is hidden and left unchanged.
    /// </summary>
    private void SetResultLabel(bool isWin)
    {
        if (data == null || !data.isHistory)
        {
            lbFightResult.gameObject.SetActive(false);
            return;
        }
        lbFightResult.gameObject.SetActive(true);
        Color winOrLoseColor = isWin ? winColor : failColor;
        string winOrLoseStr = isWin ? DI18n.T("dialog.alliance_boss_victory") : DI18n.T("dialog.alliance_boss_fail");
        lbFightResult.text = Utils.Color2NGUIPrefix(winOrLoseColor) + winOrLoseStr;
    }

    #endregion

    #region update
    /// <summary>
    /// Only summoned items tick. Subtracting checkTime instead of zeroing keeps a steady one-second
    /// cadence, and a single long frame still triggers only one refresh.
    /// </summary>
    void Update()
    {
        if (data == null)
        {
            return;
        }
        if (data.isSummoned)
        {
            checkDelta = checkDelta + RealTime.deltaTime;
            if (checkDelta >= checkTime)
            {
                checkDelta = checkDelta - checkTime;
                SetDisappearTime();
            }
        }
    }
    #endregion
}
