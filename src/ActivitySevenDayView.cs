/*
 * Shows the seven-day login rewards in a recycled ListView. SetData copies the quest states,
 * builds one reward array per quest from the sevendays_login table, reloads the list and scrolls
 * to the first claimable day. The ListView then pulls rows through the handlers wired in Init, so
 * Init must run before SetData. Rows are pooled: ReturnItem deactivates and queues them, and
 * GetItem reuses them before instantiating new ones.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;
using System.Collections;

public class ActivitySevenDayView : GUIView {

    //templates and other
    public UILabel lblDesc;
    public ListView rewardList;
    public ActivitySevenDayListItem rewardListItemTemp;
    public float ITEM_HEIGHT = 256;

    private List<DailyQuest> mRewardStates = new List<DailyQuest>();
    /// <summary>
    /// Parallel to mRewardStates, so entry i holds the rewards for quest i.
    /// </summary>
    private List<DropItemVO[]> mRewards = new List<DropItemVO[]>();
    private Queue<GameObject> mPool = new Queue<GameObject>();

    public Action<uint> hdlCliamClicked;

    public void Init() {
        UILocalizer.LocalizeByName(base.transform);

        rewardList.getItemHandler = GetItem;
        rewardList.getItemCountHandler = GetItemCount;
        rewardList.getItemHeightHandler = GetItemHeight;
        rewardList.updateItemDataHandler = UpdateItemData;
        rewardList.returnItemHandler = ReturnItem;

        lblDesc.text = DI18n.T("dialog.login_reward.desc");
        // The template stays hidden, and the rows are instantiated copies of it.
        rewardListItemTemp.gameObject.SetActive(false);
    }

    public void SetData(List<DailyQuest> list) {

        this.mRewardStates.Clear();
        this.mRewards.Clear();
        this.mRewardStates.AddRange(list);

        for (int i = 0; i < mRewardStates.Count; i++) {

            var param = GDSKit.sevendays_login.GetInstance((int)mRewardStates[i].questId);

            // A quest with no reward content gives an empty array, and its row then hides all its
            // icons.
            DropItemVO[] items = new DropItemVO[param.sevendayslogin_reward_content.Length];

            for (int j = 0; j < param.sevendayslogin_reward_content.Length; j++) {

                var item = param.sevendayslogin_reward_content[j];

                items[j] = DropItemVO.CreatDropItemVO((ItemType)item.reward_type, item.reward_name, item.item_quantity, DropItemVO.DropStyle.CountBesidesIconNoScale);
            }

            mRewards.Add(items);
        }

        this.rewardList.ReloadData();

        MoveToReward();
    }
    #region ListView

    private int GetItemCount() {

        return mRewardStates.Count;
    }

    private float GetItemHeight(int index) {

        return ITEM_HEIGHT;
    }

    private GameObject GetItem(int index) {

        GameObject item = null;

        if (mPool.Count > 0) {
            item = mPool.Dequeue();
        }
        else {
            item = GameObject.Instantiate(rewardListItemTemp.gameObject) as GameObject;

            var listItem = item.GetComponent<ActivitySevenDayListItem>();
            // The handler is copied only when a row is first created, so hdlCliamClicked has to be
            // set before the list asks for rows. Pooled rows keep the handler they already got.
            listItem.hdlOnBtnClaimClicked = hdlCliamClicked;
        }

        item.SetActive(true);

        return item;
    }

    private void ReturnItem(GameObject item, int index) {

        item.SetActive(false);
        mPool.Enqueue(item);
    }

    private void UpdateItemData(GameObject item, int index) {

        var rewardItem = item.GetComponent<ActivitySevenDayListItem>();
        rewardItem.SetData(mRewardStates[index], mRewards[index]);
    }

    #endregion

    /// <summary>
    /// Scrolls to the first quest with completed status. If no quest is claimable, the scroll
    /// position is left unchanged.
    /// </summary>
    private void MoveToReward()
    {
        for (int i = 0; i < mRewardStates.Count; i++)
        {
            var state = mRewardStates[i];
            if (state.status == DailyQuestStatus.STATUS_COMPLTED)
            {
                rewardList.MoveToItemPos(i);
                break;
            }
        }
    }
}
