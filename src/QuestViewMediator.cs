/*
 * Fills the quest detail view with the active quest type and acts on its clicks. It is opened from
 * the quest menu with the menu quest, whose type becomes the active tab. OnQuestsReceived reloads
 * up to ten quests of that type, selects the first when nothing is selected, and closes the event
 * menu when the type has none. Changing tabs and claiming rewards both clear the selection, so the
 * next reload falls back to the first quest.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class QuestViewMediator : Mediator<QuestView>
{
    public override void OnRegister() 
    {
        base.OnRegister();
        AddListener(EventId.QuestsReceived, OnQuestsReceived);
        AddListeners();
    }

    public override void OnOpen(object param) 
    {
        // 从菜单点进来，显示当前菜单任务
        View.curQuest = (param as object[])[1] as Quest;
        View.curType = View.curQuest.type;

        // Init builds the tabs from curType, so the type must be set before it.
        View.Init();
        OnQuestsReceived(null);
    }

    void AddListeners()
    {
        View.changeQuestTypeHandler = ChangeQuestType;
        View.openQuestDetailHandler = OpenQuestDetail;
        UIEventListener.Get(View.btnClaim.gameObject).onClick += ClaimReword;
        UIEventListener.Get(View.btnGuide.gameObject).onClick += GuideQuest;
    }

    void ChangeQuestType(object param)
    {
        View.curType = (Quest.QuestType)Enum.Parse(typeof(Quest.QuestType), param.ToString());
        // Clearing the selection lets OnQuestsReceived select the first quest of the new type.
        View.curQuest = null;
        OnQuestsReceived(null);
    }

    void OpenQuestDetail(UnityEngine.GameObject go)
    {
        var questItem = go.GetComponent<QuestItem>();
        // Clicking the quest that is already selected does nothing.
        if (View.curQuest != null && View.curQuest.questId == questItem.vo.questId)
        {
            return;
        }

        View.curQuest = questItem.vo;
        View.OpenQuestDetail();

        // Reloading redraws the rows so the highlight moves to the new selection.
        View.questList.ReloadData(); // 点击一次触发一次reload
    }

    void ClaimReword(UnityEngine.GameObject go)
    {
        var quest = View.curQuest;
        // Cleared before the request so the next reload selects the first remaining quest.
        View.curQuest = null;

        ulong tmpExp = App.ProxyMgr.PlayerProxy.player.exp;
        uint tmpLevel = App.ProxyMgr.PlayerProxy.player.level;

        // The selection is already cleared at this point, even when there was nothing to claim.
        if (null == quest)
        {
            return;
        }

        App.ProxyMgr.QuestProxy.ClaimReward(quest.questId,
        delegate
        {
            RewardToaster.QuestRewardToasterInfo info = new RewardToaster.QuestRewardToasterInfo();

            info.currentExp = tmpExp;
            info.currentLevel = tmpLevel;
            info.title = DI18n.T("toaster.claim_quest_reward");

            var tmpGeneralList = new List<string>(); // 讯息，武将名称提示

            foreach (GDSKit.quest.composed_drop_content content in quest.questGDS.drop_content)
            {
                //若ItemType为 1 普通物品 2 武将 3 武将碎片 15 装备 16 装备碎片
                if (content.drop_type == 1 ||content.drop_type == 3 || content.drop_type == 2 ||content.drop_type == 15 ||content.drop_type == 16)
                {
                    proto_structs.Reward tmpInfo = new proto_structs.Reward();
                    tmpInfo.type = (proto_structs.ItemType)content.drop_type;
                    tmpInfo.name = content.drop_name;
                    tmpInfo.num = (uint)content.drop_quantity;

                    info.dropVOs.Add(DropItemVO.CreatDropItemVO(tmpInfo, 
                        DropItemVO.DropStyle.CountBelowIcon));
                    // Generals also get their own toaster after the reward toaster.
                    if (tmpInfo.type == proto_structs.ItemType.ITEM_GENERAL)
                    {
                        tmpGeneralList.Add(tmpInfo.name);
                    }
                }
            }

            #region 资源奖励单独处理

            info.goldReward = QuestProxy.GetResRewardByQuestGDS(quest.questGDS, proto_structs.ItemType.ITEM_GOLD); ;
            info.silverReward = QuestProxy.GetResRewardByQuestGDS(quest.questGDS, proto_structs.ItemType.ITEM_SILVER);
            info.foodReward = QuestProxy.GetResRewardByQuestGDS(quest.questGDS, proto_structs.ItemType.ITEM_FOOD);
            info.woodReward = QuestProxy.GetResRewardByQuestGDS(quest.questGDS, proto_structs.ItemType.ITEM_WOOD);
            info.expReward = quest.questGDS.quest_reward_exp;

            #endregion

            App.GUIMgr.ShowToaster(info);
            
            foreach (string tmpName in tmpGeneralList)
            {
                App.GUIMgr.ShowToaster(new GainGeneralToaster.GainGeneralToasterInfo(tmpName));
            }
        },
        delegate
        {

        });
    }

    void GuideQuest(UnityEngine.GameObject go)
    {
        // Unlike the quest menu, no claim counter or guiding flag guards this call.
        App.TaskMgr.Exec(new QuestGuideTask(View.curQuest).Exec());
    }
    
    void OnQuestsReceived(object param)
    {
        // get quests from quest proxy
        List<Quest> tmpComQuestSortedList = App.ProxyMgr.QuestProxy.GetAllQuestsByType(View.curType);
        // Only the first ten quests in the proxy's order are shown; 14 quests become 10.
        if (tmpComQuestSortedList.Count > 10)
        {
            tmpComQuestSortedList = tmpComQuestSortedList.GetRange(0, 10);
        }

        if (tmpComQuestSortedList.Count > 0)
        {
            if (View.curQuest == null)
            {
                View.curQuest = tmpComQuestSortedList[0];
            }
            View.SetData(tmpComQuestSortedList);
            View.OpenQuestDetail();
        }
        else
        {
            // A type with no quests leaves an empty list and closes the event menu.
            View.curQuest = null;
            View.SetData(new List<Quest>());
            App.GUIMgr.MainChrome.CloseEventMenu();
        }

        View.questList.ResetPosition();  // 重设Position,不能写OnQuestsDataUpdate()，否则会不停刷新
    }
}
