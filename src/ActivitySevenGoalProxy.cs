/*
 * Tracks the player's seven-day goal activity from server pushes. Socket listeners fill the step
 * and type lookups and the show, new and final flags, then post events so views refresh. The proxy
 * registers itself as the SevenGoal activity, and it answers the activity queries from those flags
 * and from the account creation time. Claim requests change local state only in their success
 * callbacks. GetStep, GetRpType and HasRewardInType read dictionaries that exist only after the
 * first list response, and the two config tables are loaded lazily once.
 */
using proto_structs;
using System.Collections.Generic;
using GDSKit;
using System;

public class ActivitySevenGoalProxy : Proxy, IActivityProxy
{
    public const int SEVEN = 7;
    /// <summary>
    /// Seconds in one day (86400), used to offset day boundaries from the account creation time.
    /// </summary>
    const int DAY_TIME = 24 * 60 * 60;

    public bool HasNew { get; private set; }
    public bool InSeven { get; private set; }
    public bool FinalGot { get; private set; }
    public int FinalScore { get; private set; }

    /// <summary>
    /// Loaded on first read of QuestList with a match-all predicate and then cached, so every later
    /// read returns the same list.
    /// </summary>
    List<seven_days_quest_reward> questList;
    public List<seven_days_quest_reward> QuestList
    {
        get
        {
            if (questList == null)
            {
                questList = seven_days_quest_reward.Find(q => true);
            }
            return questList;
        }
    }

    /// <summary>
    /// Loaded on first read of RewardList with a match-all predicate and then cached.
    /// </summary>
    List<seven_days_score_reward> rewardList;
    public List<seven_days_score_reward> RewardList
    {
        get
        {
            if (rewardList == null)
            {
                rewardList = seven_days_score_reward.Find(r => true);
            }
            return rewardList;
        }
    }

    /// <summary>
    /// Keyed by step id and null until the first list response; each response replaces it whole.
    /// </summary>
    Dictionary<int, SevenGoalStep> stepDic;
    /// <summary>
    /// Keyed by ComposeTypeKey, so a type name with parameter 3 is stored under "name_3"; each list
    /// response replaces it whole.
    /// </summary>
    Dictionary<string, RpSevenGoalType> typeDic;

    #region Init & Destroy & Process

    public override void DoInit()
    {
        // Registration lets the activity manager call IsOpen, HasNotify and the other
        // IActivityProxy members on this instance.
        ActivityDataManager.GetInstance().RegisterActivityProxy(ActivityType.SevenGoal, this);

        App.SocketMgr.AddListener(common.ResponseId.SEVEN_GOAL_LIST, OnRpSevenGoalList);
        App.SocketMgr.AddListener(common.ResponseId.SEVEN_GOAL_SHOW, OnRpSevenGoalShow);
        App.SocketMgr.AddListener(common.ResponseId.SEVEN_GOAL_NEW, OnRpSevenGoalNew);
    }

    /// <summary>
    /// Removes exactly the three handlers added in DoInit.
    /// </summary>
    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(common.ResponseId.SEVEN_GOAL_LIST, OnRpSevenGoalList);
        App.SocketMgr.RmListener(common.ResponseId.SEVEN_GOAL_SHOW, OnRpSevenGoalShow);
        App.SocketMgr.RmListener(common.ResponseId.SEVEN_GOAL_NEW, OnRpSevenGoalNew);
    }

    #endregion

    #region IActivityProxy

    public bool IsOpen() { return InSeven; }

    public bool HasNotify() { return HasNew; }

    public ActivityData GetActivityData()
    {
        return new ActivityData(ActivityType.SevenGoal)
        {
            icon = "icon_activity_7",
            name = DI18n.T("button.seven_days_goals"),
            subViewID = GUIViewId.ActivitySevenGoalView,
        };
    }

    /// <summary>
    /// Returns 0 because the countdown comes from GetRemainingTime rather than from a start time.
    /// </summary>
    public ulong GetStartTime() { return 0; }

    public bool IsShowCountDown() { return true; }

    /// <summary>
    /// Counts down to the end of day seven after account creation.
    /// </summary>
    public int GetRemainingTime() { return GetRemainingTime(SEVEN); }

    #endregion

    #region Request - OnRp

    public void RequestSevenGoalList()
    {
        RqData vo = RequestVO.CreateEmpty();
        // The body is empty, and the reply is handled by OnRpSevenGoalList through its listener.
        App.SocketMgr.SendProto(common.RequestId.H_SEVEN_GOAL_LIST, vo.seqNum, vo, true);
    }

    public void RequestSevenGoalReward(int id, string type, int parameter, Action callbackSuccess)
    {
        RqSevenGoalGet vo = RequestVO.Create<RqSevenGoalGet>();
        vo.id = id;
        vo.type = type;
        vo.parameter = parameter;

        // The success delegate marks the step as got locally, so HasRewardInType stops counting it
        // without a new list request. The indexer throws if id was not in the last list.
        App.SocketMgr.SendProto(common.RequestId.H_SEVEN_GOAL_GET_LITTLE, vo.rqData.seqNum, vo, true, delegate
        {
            stepDic[id].got = true;
            callbackSuccess();
        });
    }

    public void RequestSevenGoalFinal(Action callbackSuccess)
    {
        RqData vo = RequestVO.CreateEmpty();
        // FinalGot is set locally on success, which disables the claim button the next time the
        // reward dialog calls SetSingle.
        App.SocketMgr.SendProto(common.RequestId.H_SEVEN_GOAL_GET_BIG, vo.seqNum, vo, true, delegate
        {
            FinalGot = true;
            callbackSuccess();
        });
    }

    void OnRpSevenGoalList(object vo)
    {
        RpSevenGoalList rp = vo as RpSevenGoalList;

        FinalGot = rp.finalGot;
        FinalScore = rp.finalScore;

        // Dictionary.Add throws on a duplicate step id or a duplicate composed type key in one
        // response.
        stepDic = new Dictionary<int, SevenGoalStep>();
        for (int i = 0; i < rp.steps.Count; i++)
        {
            SevenGoalStep item = rp.steps[i];
            stepDic.Add(item.id, item);
        }

        typeDic = new Dictionary<string, RpSevenGoalType>();
        for (int j = 0; j < rp.types.Count; j++)
        {
            RpSevenGoalType item = rp.types[j];
            string key = ComposeTypeKey(item.typeName, item.parameter);
            typeDic.Add(key, item);
        }

        // Posted only after both lookups are rebuilt, so listeners can query them safely.
        App.EventMgr.Post(EventId.ActivitySevenGoalUpdate, null);
    }

    void OnRpSevenGoalShow(object vo)
    {
        RpSevenGoalShow rp = vo as RpSevenGoalShow;
        // The show flag is what IsOpen returns.
        InSeven = rp.show;
        App.EventMgr.Post(EventId.ActivitySevenGoalNewUpdate, null);
    }

    void OnRpSevenGoalNew(object vo)
    {
        RpSevenGoalBool rp = vo as RpSevenGoalBool;
        // This flag backs HasNotify, and it posts the same event as the show response.
        HasNew = rp.show;
        App.EventMgr.Post(EventId.ActivitySevenGoalNewUpdate, null);
    }

    #endregion

    #region Compose

    /// <summary>
    /// Returns null for an unknown id, but ContainsKey on a null stepDic throws if no list response
    /// has arrived yet.
    /// </summary>
    public SevenGoalStep GetStep(int id)
    {
        if (stepDic.ContainsKey(id))
        {
            return stepDic[id];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Builds the key the same way OnRpSevenGoalList does and returns null when no type matches.
    /// </summary>
    public RpSevenGoalType GetRpType(string typeName, int parameter)
    {
        string key = ComposeTypeKey(typeName, parameter);
        if (typeDic.ContainsKey(key))
        {
            return typeDic[key];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// With day 1 the start is CreateAt itself, and with day 3 it is CreateAt + 172800. A day stays
    /// locked while the server time is still earlier than that.
    /// </summary>
    public bool IsDayQuestLocked(int day)
    {
        //day 从1开始
        ulong startTime = (ulong)App.ProxyMgr.PlayerProxy.CreateAt + (ulong)((day - 1) * DAY_TIME);
        return App.ProxyMgr.ApplicationProxy.CurrentServerTime < startTime;
    }

    /// <summary>
    /// Day 7 ends at CreateAt + 604800. Once that moment has passed, the difference cast back to
    /// int is negative, and Math.Max turns it into 0.
    /// </summary>
    public int GetRemainingTime(int day)
    {

        ulong startTime = (ulong)App.ProxyMgr.PlayerProxy.CreateAt + (ulong)(day * DAY_TIME);
        return Math.Max((int)(startTime - App.ProxyMgr.ApplicationProxy.CurrentServerTime), 0);
    }

    /// <summary>
    /// Returns true as soon as any quest row in the category belongs to a type whose claimable
    /// check in HasRewardInType succeeds.
    /// </summary>
    public bool HasRewardInCategory(string category)
    {
        for (int i = 0; i < QuestList.Count; i++)
        {
            seven_days_quest_reward item = QuestList[i];

            string lastOne = string.Empty;
            if (item.category == category && lastOne != item.type)
            {
                lastOne = item.type;
                bool hasReward = HasRewardInType(category, item.type);
                if (hasReward) { return true; }
            }
        }

        return false;
    }

    /// <summary>
    /// A row is claimable when its step is not yet got and the type's current score reaches
    /// target_value, so curScore 5 against target 3 gives true. The dictionary indexers throw if a
    /// config row has no matching entry in the last server lists.
    /// </summary>
    public bool HasRewardInType(string categoryName, string typeName)
    {
        for (int i = 0; i < QuestList.Count; i++)
        {
            seven_days_quest_reward cfg = QuestList[i];

            if (cfg.category == categoryName && cfg.type == typeName)
            {
                string key = ComposeTypeKey(typeName, cfg.sub_type);
                RpSevenGoalType rpType = typeDic[key];
                SevenGoalStep step = stepDic[cfg.id];

                int score = rpType.curScore;
                if (!step.got && score >= cfg.target_value)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The last row of the score reward table is the final reward. The table is queried again here
    /// instead of going through the cached RewardList.
    /// </summary>
    public seven_days_score_reward GetFinalReward()
    {
        List<seven_days_score_reward> list = seven_days_score_reward.Find(reward => true);
        seven_days_score_reward last = list[list.Count - 1];
        return last;
    }

    /// <summary>
    /// Returns the unlock value of the first config row in the category, or 1 when the category has
    /// no rows.
    /// </summary>
    public int GetUnlock(string categoryName)
    {
        for (int i = 0; i < QuestList.Count; i++)
        {
            seven_days_quest_reward cfg = QuestList[i];
            if (cfg.category == categoryName)
            {
                return cfg.unlock;
            }
        }

        return 1;
    }

    /// <summary>
    /// This same format is used both to build typeDic and to look entries up, so changing it
    /// affects both sides.
    /// </summary>
    public string ComposeTypeKey(string typeName, int parameter)
    {
        return typeName + "_" + parameter;
    }

    #endregion
}
