/*
 * Shows level-gift rewards as a list of fixed-height rows. Init must run before SetData so the
 * list callbacks are wired. SetData copies the quests, sorts them so claimable ones come first,
 * builds each row's reward items from the player_level config, reloads the list and scrolls to the
 * first claimable row. mRewardStates and mRewards must stay index-aligned, because each row reads
 * both at the same index. Claim clicks are routed through hdlCliamClicked.
 */
using proto_structs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityLeveGiftView : GUIView
{
    /// <summary>
    /// Height returned for every row. It is public so it can be set on the component.
    /// </summary>
    public float ITEM_HEIGHT = 256f;

    public ListView rewardList;
    public LevelGiftListItem rewardListItemTemp;
    public Action<UpgradeLevelQuest> hdlCliamClicked;

    private List<UpgradeLevelQuest> mRewardStates = new List<UpgradeLevelQuest>();
    /// <summary>
    /// Reward items for each row, built in the same order as the sorted mRewardStates.
    /// </summary>
    private List<DropItemVO[]> mRewards = new List<DropItemVO[]>();
    private Queue<GameObject> mPool = new Queue<GameObject>();

    public void Init()
    {
        rewardList.getItemHandler = GetItem;
        rewardList.getItemCountHandler = GetItemCount;
        rewardList.getItemHeightHandler = GetItemHeight;
        rewardList.updateItemDataHandler = UpdateItemData;
        rewardList.returnItemHandler = ReturnItem;
    }

    public void SetData(List<UpgradeLevelQuest> list)
    {
        this.mRewardStates.Clear();
        this.mRewards.Clear();
        this.mRewardStates.AddRange(list);
        // Sorting must happen before the rewards are built. Otherwise mRewards would follow the
        // unsorted order and rows would show the wrong items.
        SortListAction();
        for (int i = 0; i < mRewardStates.Count; i++)
        {
            // questId is used as the player_level key. Each composed reward becomes a DropItemVO
            // with its count shown below the icon.
            var levelReward = GDSKit.player_level.GetInstance((int)mRewardStates[i].questId);
            var itemVO = new DropItemVO[levelReward.level_reward.Length];
            for (int j = 0; j < levelReward.level_reward.Length; j++)
            {
                GDSKit.player_level.composed_level_reward compositeVO = levelReward.level_reward[j];       
                itemVO[j] = DropItemVO.CreatDropItemVO((proto_structs.ItemType)compositeVO.type, compositeVO.name, compositeVO.number, DropItemVO.DropStyle.CountBelowIcon, true, false);
            }
    
            this.mRewards.Add(itemVO);
        }
        rewardList.ReloadData();
        MoveToReward();
    }


    private int GetItemCount()
    {
        return mRewardStates.Count;
    }

    private float GetItemHeight(int index)
    {
        return ITEM_HEIGHT;
    }

    /// <summary>
    /// Reuses a pooled row if one exists, otherwise clones the template's GameObject.
    /// </summary>
    private GameObject GetItem(int index)
    {
        GameObject item = null;
        if (mPool.Count > 0)
        {
            item = mPool.Dequeue();
        }
        else
        {
            item = Instantiate(rewardListItemTemp.gameObject) as GameObject;
        }
        item.SetActive(true);

        return item;
    }

    private void ReturnItem(GameObject item, int index)
    {
        item.SetActive(false);
        mPool.Enqueue(item);
    }

    private void UpdateItemData(GameObject item, int index)
    {
        LevelGiftListItem itemView = item.GetComponent<LevelGiftListItem>();
        itemView.hdlOnBtnClaimClicked = hdlCliamClicked;
        itemView.SetData(mRewardStates[index], mRewards[index]);
    }

    private void SortListAction()
    {
        // Orders by status priority, then by ascending questId. For example, completed 5,
        // unfinished 3, completed 2, claimed 1 becomes completed 2, completed 5, unfinished 3,
        // claimed 1.
        mRewardStates.Sort(
            delegate (UpgradeLevelQuest x, UpgradeLevelQuest y)
            {   
                if (ReturnStatusPriority(x.status).Equals(ReturnStatusPriority(y.status)))
                {
                    return (int)(x.questId - y.questId);
                }
                return ReturnStatusPriority(x.status) - ReturnStatusPriority(y.status);
            }
        );
    }

    private int ReturnStatusPriority(UpgradeLevelQuestStatus status)
    {
        // Completed maps to 1, unfinished to 2, and any other status to 3.
        if (status.Equals(UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_COMPLTED))
        {
            return 1;
        }
        if (status.Equals(UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_UNFINISHED))
        {
            return 2;
        }
        return 3;
    }
    /// <summary>
    /// Scrolls to the first completed row. After the sort, that row is index 0 whenever any
    /// completed quest exists.
    /// </summary>
    private void MoveToReward()
    {
        for (int i = 0; i < mRewardStates.Count; ++i)
        {
            var q = mRewardStates[i];
            if (q.status == UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_COMPLTED)
            {
                rewardList.MoveToItemPos(i);
                break;
            }
        }
    }
}
