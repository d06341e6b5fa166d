/*
 * Shows the seven-day goal quests as a row of day/category toggles, a row of type toggles for the
 * chosen category, and a recycled scrolling list of the quests that match both choices. Init must
 * run first: it binds the proxy, wires the list view's row callbacks to a queue of reusable rows,
 * builds the category toggles from proxy.QuestList and selects the first quest's category and
 * type. A click on a category or type toggle changes currentCategoryName or currentTypeName,
 * rebuilds the quest list for that pair and calls SetData. SetData reloads the rows, scrolls to
 * the first unclaimed quest and sets the notify flags. UpdateTime runs only after Init and
 * refreshes the countdowns; when a category's lock state changes, it replays that category's
 * click.
 */
using System;
using System.Collections.Generic;
using GDSKit;
using UnityEngine;

public class ActivitySevenGoalView : GUIView
{
    /// <summary>
    /// Copied onto a row only when the row is first instantiated in getItemHandler, so both
    /// callbacks must be set before the list first builds rows.
    /// </summary>
    public Action<seven_days_quest_reward> CallbackClaim;
    public Action<seven_days_quest_reward> CallbackGuide;

    public UILabel labelTitle; //Header: 活动时间
    public UILabel labelScore; //Header: 總進度;
    public TooltipBtn toolTip;
    public LoadTexture texGeneral;

    public UILabel labelNotice;
    public UIToggle toggleCategoryTemplate;
    public UIGrid gridCategory;
    public UIToggle toggleTypeTemplate;
    public UIGrid gridType;
    public ListView listView;
    public ActivitySevenGoalItem itemTemplate;

    /// <summary>
    /// Current selection; InitTypeToggles and InitSteps filter by these two names, and SetData
    /// reads currentCategoryName for the type notify flags.
    /// </summary>
    private string currentCategoryName;
    private string currentTypeName;

    private ActivitySevenGoalProxy proxy;
    /// <summary>
    /// Set at the very end of Init, so heartbeat calls to UpdateTime do nothing until every pool
    /// and label is ready.
    /// </summary>
    private bool hasInit;

    /// <summary>
    /// Every row gets this same height, whatever its index.
    /// </summary>
    public float ITEM_HEIGHT = 250;
    /// <summary>
    /// Rows the list view hands back are hidden and queued here, then reused before any new clone
    /// is made.
    /// </summary>
    private Queue<ActivitySevenGoalItem> itemPool = new Queue<ActivitySevenGoalItem>();
    private UIItemPool categoryItemPool = new UIItemPool();
    private UIItemPool typeItemPool = new UIItemPool();
    /// <summary>
    /// Data source for the rows: row index i shows element i, and the count handler reads this
    /// list's size on every reload.
    /// </summary>
    private List<seven_days_quest_reward> selectedQuestDataList = new List<seven_days_quest_reward>(); 

    public void Init()
    {
        proxy = App.ProxyMgr.ActivitySevenGoalProxy;
        labelTitle.text = string.Empty;
        labelScore.text = string.Empty;
        toolTip.msg = DI18n.T("hints.seven_days_goals");
        // Only the first entry of the final reward picks the portrait shown in texGeneral.
        var reward = proxy.GetFinalReward().seven_days_reward[0];
        texGeneral.gameObject.SetActive(true);
        // A name ending in "fragment" takes its icon from the fragment table and any other name
        // from the general table; either icon is lower-cased after the "gnr_middle_" prefix, so an
        // icon "Abc" gives the sprite "gnr_middle_abc".
        if (reward.name.EndsWith("fragment"))
        {
            var fragmentData = general_fragment_state.GetInstance(reward.name);
            texGeneral.spriteName = "gnr_middle_" + fragmentData.general_fragment_icon.ToLower();
        }
        else
        {
            var generalStat = general_stats.GetInstance(reward.name);
            texGeneral.spriteName = "gnr_middle_" + generalStat.general_icon.ToLower();
        }
        UIEventListener.Get(texGeneral.gameObject).onClick = OnGeneralClick;
        
        // The template is hidden, and clones start hidden too, so getItemHandler activates each
        // row it returns.
        itemTemplate.gameObject.SetActive(false);
        // The count is read again on every reload, so a new list assigned by InitSteps takes
        // effect the next time SetData runs.
        listView.getItemCountHandler = delegate { return selectedQuestDataList.Count; };
        listView.getItemHandler = index =>
        {
            ActivitySevenGoalItem item = null;
            if (itemPool.Count > 0)
            {
                item = itemPool.Dequeue();
            }
            else
            {
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(itemTemplate.gameObject);
                item = go.GetComponent<ActivitySevenGoalItem>();

                // Callbacks and Init are applied once per new clone; a dequeued row keeps what it
                // was given when it was created.
                item.CallbackClaim = CallbackClaim;
                item.CallbackGuide = CallbackGuide;
                item.Init();
            }
            item.gameObject.SetActive(true);
            return item.gameObject;
        };

        listView.getItemHeightHandler = index =>
        {
            return ITEM_HEIGHT;
        };

        listView.returnItemHandler = (go, index) =>
        {
            go.SetActive(false);
            var item = go.GetComponent<ActivitySevenGoalItem>();
            itemPool.Enqueue(item);
        };

        listView.updateItemDataHandler = (go, index) =>
        {
            var item = go.GetComponent<ActivitySevenGoalItem>();
            var data = selectedQuestDataList[index];
            // A quest with no step record shows score 0 and not claimed; rpTypeInfo is read only
            // when a step record exists.
            var questInfo = proxy.GetStep(data.id);
            var rpTypeInfo = proxy.GetRpType(data.type, data.sub_type);
            
            if (questInfo != null)
            {
                item.SetData(data, rpTypeInfo.curScore, questInfo.got);
            }
            else
            {
                item.SetData(data, 0, false);
            }
        };

        //Categories
        categoryItemPool.Init(toggleCategoryTemplate.gameObject, gridCategory.transform, false);
        typeItemPool.Init(toggleTypeTemplate.gameObject, gridType.transform, false);

        // Holds the previous quest's category, so one toggle is made per run of equal categories
        // in QuestList order; categories A, A, B, B, C give three toggles.
        string lastCategory = string.Empty;

        selectedQuestDataList = new List<seven_days_quest_reward>();
        // The first quest's category and type become the starting selection, so QuestList needs at
        // least one entry here.
        currentCategoryName = proxy.QuestList[0].category;
        currentTypeName = proxy.QuestList[0].type;

        categoryItemPool.Clear();

        for (int i = 0; i < proxy.QuestList.Count; ++i)
        {
            var quest = proxy.QuestList[i];
            if (quest.category != lastCategory)
            {
                lastCategory = quest.category;
                var item = categoryItemPool.Spawn<ActivitySevenGoalCategoryToggle>();
                item.Category = lastCategory;
                item.Selected = item.Category == currentCategoryName;
                // The initial lock state comes from the unlock field of the first quest in the
                // run, while the day label and UpdateTime use proxy.GetUnlock for the category.
                item.IsLocked = proxy.IsDayQuestLocked(quest.unlock);
                //Refresh Number on Toggle
                item.labelDay.text = DI18n.T(String.Concat("common.day_", proxy.GetUnlock(lastCategory)));
                item.labelCategory.text = DI18n.T(String.Concat("button.seven_days_goals.", lastCategory));
                UIEventListener.Get(item.gameObject).onClick = OnToggleCategoryClick;
            }
        }
        gridCategory.Reposition();   
        
        //TypeToggle
        InitTypeToggles();
        InitSteps();
        RefreshCategoryToggleColor();
        RefreshTypeToggleColor();
        
        //End of init
        hasInit = true;        
    }

    /// <summary>
    /// Rebuilds the type toggles for the current category: one toggle per run of equal types among
    /// that category's quests. A locked category gets no type toggles, and the notice label is
    /// shown instead.
    /// </summary>
    void InitTypeToggles()
    {
        //Types => show toggles
        typeItemPool.Clear();
        int day = proxy.GetUnlock(currentCategoryName);
        if (!proxy.IsDayQuestLocked(day))
        {
            labelNotice.gameObject.SetActive(false);
            string lastType = string.Empty;
            for (int i = 0; i < proxy.QuestList.Count; ++i)
            {
                var quest = proxy.QuestList[i];
                if (quest.category != currentCategoryName)
                {
                    continue;
                }

                if (quest.type != lastType)
                {
                    lastType = quest.type;
                    var item = typeItemPool.Spawn<ActivitySevenGoalTypeToggle>();
                    item.TypeName = lastType;
                    item.Selected = item.TypeName == currentTypeName;
                    item.GetComponentInChildren<UILabel>().text = DI18n.T(String.Concat("button.seven_days_goals.", lastType));
                    UIEventListener.Get(item.gameObject).onClick = OnToggleTypeClick;
                }
            }
            gridType.Reposition();
        }
        else
        {
            labelNotice.gameObject.SetActive(true);
            // The text is left empty here; UpdateTime writes the unlock countdown while the notice
            // is visible.
            labelNotice.text = string.Empty;
        }     
    }

    /// <summary>
    /// Fills selectedQuestDataList from the seven_days_quest_reward table with every quest whose
    /// category and type match the selection, or with an empty list while the category's day is
    /// locked, so a locked day shows no rows.
    /// </summary>
    void InitSteps()
    {
        int day = proxy.GetUnlock(currentCategoryName);
        if (!proxy.IsDayQuestLocked(day))
        {
            selectedQuestDataList = seven_days_quest_reward.Find(quest => quest.category == currentCategoryName && quest.type == currentTypeName);
        }
        else
        {
            selectedQuestDataList = new List<seven_days_quest_reward>();
        }
    }

    /// <summary>
    /// Writes the score label, reloads the rows, and scrolls to the first quest whose step is
    /// missing or not yet claimed. If rows 0 and 1 are claimed and row 2 is not, the list moves to
    /// row 2; if every row is claimed, it does not scroll. It then sets each toggle's notify flag
    /// from the proxy.
    /// </summary>
    public void SetData()
    {
        // The colour tags show the goal label in one colour and FinalScore in another.
        labelScore.text = string.Format("[c4b596]{0}[-][fabb30]{1}[-]", DI18n.T("dialog.seven_days_goals.cur_goal"), proxy.FinalScore.ToString());
        listView.ReloadData();
        //Move to 1st not got item
        for (int i = 0; i < selectedQuestDataList.Count; ++i)
        {
            var data = selectedQuestDataList[i];
            var effectInfo = proxy.GetStep(data.id);
            if (effectInfo == null || !effectInfo.got)
            {
                listView.MoveToItemPos(i);
                break;
            }
        }

        //Category红点
        for (int i = 0; i < categoryItemPool.ObjectList.Count; ++i)
        {
            var go = categoryItemPool.ObjectList[i];
            var toggle = go.GetComponent<ActivitySevenGoalCategoryToggle>();
            toggle.Notify = proxy.HasRewardInCategory(toggle.Category);
        }

        //Type红点
        for (int i = 0; i < typeItemPool.ObjectList.Count; ++i)
        {
            var go = typeItemPool.ObjectList[i];
            var toggle = go.GetComponent<ActivitySevenGoalTypeToggle>();
            // A type toggle's flag is checked inside currentCategoryName, because the type toggles
            // belong only to the selected category.
            toggle.Notify = proxy.HasRewardInType(currentCategoryName, toggle.TypeName);
        }       
    }

    public void Dispose()
    {      
        UIEventListener.Get(texGeneral.gameObject).onClick = null;
        itemPool.Clear();
        selectedQuestDataList.Clear();
        categoryItemPool.Dispose();
        typeItemPool.Dispose();
    }

    /// <summary>
    /// Runs on each heartbeat: it updates the activity end countdown, the unlock countdown for a
    /// locked category, and the lock state of every category toggle.
    /// </summary>
    public void UpdateTime()
    {
        if (!hasInit) return;

        //Refresh top of packet time
        int leftTime = proxy.GetRemainingTime(7);
        labelTitle.text = string.Format("[F0c067]{0}[-]{1}", DI18n.T("dialog.seven_days_goals.end_in"), TimeFormatter.FormatH2M2S2Trim(leftTime,-1));

        //Refresh Countdown notice
        if (labelNotice.gameObject.activeSelf)
        {
            int day = proxy.GetUnlock(currentCategoryName);
            // The unlock countdown passes day - 1 for the selected category; a category that
            // unlocks on day 3 asks for GetRemainingTime(2).
            leftTime = proxy.GetRemainingTime(day -1);
            labelNotice.text = DI18n.T("dialog.seven_days_goals.lock") + TimeFormatter.FormatH2M2S2Trim(leftTime, -1);
        }

        //Refresh Day Category Toggle
        for (int i = 0; i < categoryItemPool.ObjectList.Count; ++i)
        {
            var go = categoryItemPool.ObjectList[i];
            var toggle = go.GetComponent<ActivitySevenGoalCategoryToggle>();
            var day = proxy.GetUnlock(toggle.Category);
            var isLocked = proxy.IsDayQuestLocked(day);

            // Acts only when the lock state flips: it plays the highlight animation, stores the
            // new state, and if this is the selected category, reruns the click handler so the
            // type toggles, notice and rows are rebuilt for the new state.
            if (toggle.IsLocked != isLocked)
            {
                //白光
                toggle.PlayAnim();
                toggle.IsLocked = isLocked;
                if (currentCategoryName == toggle.Category)
                {
                    OnToggleCategoryClick(go);
                }
            }
        }

    }
    
    /// <summary>
    /// Selects the clicked category and takes the type of its first quest in QuestList order. It
    /// then rebuilds the type toggles and rows, calls SetData, and recolours both toggle rows.
    /// </summary>
    private void OnToggleCategoryClick(GameObject go)
    {
        var toggle = go.GetComponent<ActivitySevenGoalCategoryToggle>();
        currentCategoryName = toggle.Category;

        //Find First Type Name with current Category
        for (int i = 0; i < proxy.QuestList.Count; ++i)
        {
            var quest = proxy.QuestList[i];
            if (quest.category == currentCategoryName)
            {
                currentTypeName = quest.type;
                break;
            }
        }
        
        InitTypeToggles();
        InitSteps();
        SetData();
        RefreshCategoryToggleColor();
        RefreshTypeToggleColor();
    }

    /// <summary>
    /// Changing the type keeps the existing type toggles; it only refilters the rows, calls SetData
    /// and recolours the type toggles.
    /// </summary>
    private void OnToggleTypeClick(GameObject go)
    {
        var toggle = go.GetComponent<ActivitySevenGoalTypeToggle>();
        currentTypeName = toggle.TypeName;
        InitSteps();
        SetData();
        RefreshTypeToggleColor(); //Refresh Buttons color
    }

    private void OnGeneralClick(GameObject go)
    {
        // The current FinalScore is passed to the reward dialog when it opens.
        int score = proxy.FinalScore;
        App.GUIMgr.OpenDialog(GUIDialogId.ActivitySevenGoalReward, score, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    /// <summary>
    /// The background depends on lock state first: a locked toggle uses _2 whether selected or not,
    /// a selected unlocked toggle uses _0, and an unselected unlocked toggle uses _1.
    /// </summary>
    private void RefreshCategoryToggleColor()
    {
        for (int i = 0; i < categoryItemPool.ObjectList.Count; ++i)
        {
            var go = categoryItemPool.ObjectList[i];
            var toggle = go.GetComponent<ActivitySevenGoalCategoryToggle>();
            if (toggle.Selected)
            {
                toggle.labelDay.color = Color.white;
                toggle.labelCategory.color = Color.white;
                toggle.spriteBackground.spriteName = toggle.IsLocked ? "reward_button_medium_2" : "reward_button_medium_0";
            }
            else
            {
                toggle.labelDay.color = Color.white;
                toggle.labelCategory.color = Color.white;
                toggle.spriteBackground.spriteName = toggle.IsLocked ? "reward_button_medium_2" : "reward_button_medium_1";
            }
            // Earlier toggles draw above later ones: with 7 toggles, index 0 gets depth 47 and
            // index 6 gets depth 41.
            toggle.spriteBackground.depth = 40 + (categoryItemPool.ObjectList.Count - i);
        }
    }

    /// <summary>
    /// A selected type toggle gets dark text on the _0 background, and an unselected one gets light
    /// text on the _1 background.
    /// </summary>
    void RefreshTypeToggleColor()
    {
        for (int i = 0; i < typeItemPool.ObjectList.Count; ++i)
        {
            var go = typeItemPool.ObjectList[i];
            var toggle = go.GetComponent<ActivitySevenGoalTypeToggle>();
            if (toggle.Selected)
            {
                toggle.labelType.color = Utils.ParseColorStr("3b2600");
                toggle.spriteBackground.spriteName = "reward_button_small_0";
            }
            else
            {
                toggle.labelType.color = Utils.ParseColorStr("f8dcaa");
                toggle.spriteBackground.spriteName = "reward_button_small_1";
            }
        }
    }
}
