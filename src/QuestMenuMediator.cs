/*
 * Drives the small quest prompt on the main screen for the one quest chosen for the menu. Proxy
 * events and button clicks feed it. A claim counter and a guiding flag are shared by the claim,
 * toaster and guide handlers. Together they keep a guide from starting while reward toasters are
 * still on screen. The heartbeat handler decides whether the guide arrow shows and whether the
 * prompt is visible in the current scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 任务挑战菜单
/// </summary>
public class QuestMenuMediator : Mediator<QuestMenu>
{   
    /// <summary>
    /// Refreshed from the proxy on every QuestsReceived, and shared by the claim, guide and
    /// detail-view handlers.
    /// </summary>
    private Quest mQ; // 要显示的任务条目
    /// <summary>
    /// Counts reward toasters still waiting for a ToasterHided event, and a non-zero value blocks
    /// new claims and guides. For example, a quest dropping two generals raises it to 3: one for
    /// the reward toaster and two for the general toasters.
    /// </summary>
    private int mClaiming; // 正在领奖中
    /// <summary>
    /// True while a claim or guide is in progress; GuideQuest refuses to start while it is set.
    /// </summary>
    bool _guidingQuest;

    // private vars
    private int guidePlayerLevelLimit = System.Convert.ToInt32(GDSKit.parameter.GetInstance("guide_quest_depend_player_level").parameter_value);
    public QuestMenuMediator()
    {
        
    }

    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.QuestsReceived, OnQuestsReceived); // 任务已收到
        AddListener(EventId.QuestGuideDone, OnQuestGuideDone); // 任务引导已完成
        AddListener(EventId.ToasterHided, OnQuestClaimFinished);
        AddListener(EventId.QuestsDataUpdated, OnQuestsDataUpdated);
        AddListener(EventId.ConnectionLost, delegate(object param)
        {
            // A lost connection may never deliver the pending ToasterHided events, so the counter
            // is cleared to unblock claiming and guiding.
            mClaiming = 0;
        });
        AddListeners();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // Fills the view right away instead of waiting for the next QuestsReceived event.
        OnQuestsReceived(null);
        FTEMask.AddTrigger("QuestMenuClaimButton", View.btnClaim.gameObject); 
    }

    public override void OnRemove()
    {
        // The arrow is hidden before base removal so it is not left showing after the mediator
        // goes away.
        View.SetArrow(false);

        base.OnRemove();
    }

    void AddListeners()
    {
        UIEventListener.Get(View.showQuestLookObj).onClick += OpenQuestView;
        UIEventListener.Get(View.showQuestInfoBtn).onClick += OpenQuestView;
        UIEventListener.Get(View.btnClaim.gameObject).onClick += ClaimReward;
        UIEventListener.Get(View.btnGuide.gameObject).onClick += GuideQuest;
    }

    void OnQuestsReceived(object param)
    {
        mQ = App.ProxyMgr.QuestProxy.GetQuestInMenu(); // 取菜单任务
        // During FTE the arrow always stays hidden, whatever the player level.
        if (AppEnv.IsFTE)
        {
            View.SetArrow(false);
        }
        else if ((int)App.ProxyMgr.PlayerProxy.player.level > guidePlayerLevelLimit) 
        {
            // Once the player outgrows the guide level, a registered HeartBeat listener is removed
            // and the arrow hidden, so OnHeartBeat no longer toggles it.
            if (HasListener(EventId.HeartBeat))
            {
                View.SetArrow(false);
                RmListener(EventId.HeartBeat);
            }
        }
        View.SetQuestLookData(mQ); // 设置界面
    }
    
    void OnQuestGuideDone(object param)
    {
        ResetGuidingQuest();
    }
    
    void OnQuestClaimFinished(object param)
    {
        if (mClaiming > 0) 
        {
            // Guarded so extra ToasterHided events from other toasters cannot push the count below
            // zero.
            mClaiming--;
        }
        if (mClaiming == 0) 
        {
            // The last pending toaster has closed, so guiding is allowed again.
            _guidingQuest = false;
        }
    }

    void OnQuestsDataUpdated(object param)
    {
        View.SetQuestLookData(mQ); // 设置界面
    }

    void ClaimReward(GameObject go)
    {
        // Set first so that a guide click arriving during the claim is rejected.
        _guidingQuest = true;
        if (mClaiming != 0) 
        {
            // A claim is already in flight, so the flag is handed back and this click is ignored.
            _guidingQuest = false;
            return;
        }
        mClaiming++;

        // Experience and level are captured before the request so the toaster can show progress
        // from the pre-claim values.
        ulong tmpExp = App.ProxyMgr.PlayerProxy.player.exp;
        uint tmpLevel = App.ProxyMgr.PlayerProxy.player.level;

        // The quest is looked up before the request, and the success callback reads its drop list
        // through this captured reference.
        Quest claimedQ = App.ProxyMgr.QuestProxy.GetQuest(mQ.questId);
        App.ProxyMgr.QuestProxy.ClaimReward(mQ.questId,
        delegate
        {
            RewardToaster.QuestRewardToasterInfo info = new RewardToaster.QuestRewardToasterInfo();
            info.currentExp = tmpExp;
            info.currentLevel = tmpLevel;
            info.title = DI18n.T("toaster.claim_quest_reward");

            var tmpVOList = new List<DropItemVO>();
            var tmpGeneralList = new List<string>(); // 讯息，武将名称提示
            foreach (GDSKit.quest.composed_drop_content content in claimedQ.questGDS.drop_content)
            {
                proto_structs.ItemType type = (proto_structs.ItemType)content.drop_type;
                // Only item-like rewards become drop icons; gold, silver, food and wood are filled
                // into separate fields below.
                if (type == proto_structs.ItemType.ITEM_NORMAL
                    || type == proto_structs.ItemType.ITEM_GENERAL
                    || type == proto_structs.ItemType.ITEM_GENERAL_FRAGMENTS
                    || type == proto_structs.ItemType.ITEM_EQUIPMENT
                    || type == proto_structs.ItemType.ITEM_EQUIPMENT_FRAGMENT)
                {
                    tmpVOList.Add(DropItemVO.CreatDropItemVO(type, content.drop_name, content.drop_quantity, DropItemVO.DropStyle.CountBelowIcon));
                    if (type == proto_structs.ItemType.ITEM_GENERAL)
                    {
                        tmpGeneralList.Add(content.drop_name);
                    }
                }
            }
            info.dropVOs.AddRange(tmpVOList);

            #region 资源奖励单独处理
            info.goldReward = QuestProxy.GetResRewardByQuestGDS(claimedQ.questGDS, proto_structs.ItemType.ITEM_GOLD); ;
            info.silverReward = QuestProxy.GetResRewardByQuestGDS(claimedQ.questGDS, proto_structs.ItemType.ITEM_SILVER);
            info.foodReward = QuestProxy.GetResRewardByQuestGDS(claimedQ.questGDS, proto_structs.ItemType.ITEM_FOOD);
            info.woodReward = QuestProxy.GetResRewardByQuestGDS(claimedQ.questGDS, proto_structs.ItemType.ITEM_WOOD);
            info.expReward = claimedQ.questGDS.quest_reward_exp;

            #endregion
            
            App.GUIMgr.ShowToaster(info);

            foreach (string name in tmpGeneralList)
            {
                // Each general toaster adds one ToasterHided event to wait for, keeping the
                // counter in step with what is shown.
                mClaiming ++;
                App.GUIMgr.ShowToaster(new GainGeneralToaster.GainGeneralToasterInfo(name));
            }
        },
        delegate
        {

        });
    }

    private void ResetGuidingQuest()
    {
        _guidingQuest = false;
    }

    void GuideQuest(GameObject go)
    {
        // Both an in-progress guide and any pending claim toasters block a new guide.
        if (_guidingQuest || mClaiming != 0) 
        {
            return;
        }
        _guidingQuest = true;
        App.TaskMgr.Exec(new QuestGuideTask(mQ).Exec());
    }

    void OpenQuestView(GameObject go)
    {
        // The detail view reads the menu quest from index 1 of this array.
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.QuestView, mQ, false });
    }

    public void OnHeartBeat()
    {
        // 检测非FTE期间用户等级是否满足关闭任务提醒
        bool needShowArrow = true;
        // During FTE the arrow is hidden and the method returns before the menu visibility is
        // touched.
        if (AppEnv.IsFTE) 
        {
            needShowArrow = false;
            View.SetArrow(needShowArrow);
            return;
        }
        if ((int)App.ProxyMgr.PlayerProxy.player.level > guidePlayerLevelLimit)
        {
            needShowArrow = false;
        }
        else if (App.GUIMgr.MainChrome == null) 
        {
            needShowArrow = false;
        }
        else if (!(App.GUIMgr.MainChrome.consoleMenu.Folded && 
            !App.GUIMgr.MainChrome.eventMenu.Activated && 
            !App.GUIMgr.MainChrome.cityInfoMenu.Opened &&
            !App.GUIMgr.IsAnyDialogShowing()))
        {
            needShowArrow = false;
        }

        View.SetArrow(needShowArrow);

        // Visibility is re-evaluated on every heartbeat, so the prompt hides as soon as the scene
        // changes or an attack begins.
        Utils.SetActive(this.View.gameObject, ShowQuestMenu());
    }

    public static bool ShowQuestMenu()
    {
        // True only in the city or outer city scene while no march is attacking the city.
        return (
        App.SceneMgr.CurrentSceneId == SceneId.scn_city ||
        App.SceneMgr.CurrentSceneId == SceneId.scn_outer_city
        ) &&
        !App.ProxyMgr.MarchProxy.HasCityAttackers();
    }
}
