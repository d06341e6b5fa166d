/*
 * Shows one row of a cumulative-spending reward list. Init wires the claim button, SetData fills
 * the labels, rebuilds the reward icons from a pool and sets the button state, and a click reports
 * the stored row index through CallbackClaim. SetData must run before a click so the index is
 * current, and Dispose releases the pooled icons.
 */
using proto_structs;
using System;
using UnityEngine;

public class ActivitySumExpenseItem: MonoBehaviour
{
    public Action<int> CallbackClaim = null;

	public UILabel labelSumExpense = null;
	public UILabel labelSumExpenseValue = null;
	public UILabel labelCurrentExpense = null;
	public UILabel labelCurrentExpenseValue = null;
	public UIButton buttonClaim = null;
	public UIGrid gridDropItems = null;
	
	private int index = 0;//领取项在表中的索引
	private UIItemPool itemPool = new UIItemPool();

	public void Init()
	{
	    UILocalizer.LocalizeByName(transform);
        UIEventListener.Get(buttonClaim.gameObject).onClick = OnClaim;
    }

    public void SetData(int index, RewardsInfo rewardsInfo, bool hasClaimed, int currentAmount, DropItem itemTemplate)
    {
        this.index = index;

	    itemPool.Init(itemTemplate.gameObject, gridDropItems.transform, false);

        labelSumExpenseValue.text = rewardsInfo.amount.ToString();
        // Reaching the target turns the whole text green; for example, 500 of 300 shows
        // "[15d740]500/300".
        if (currentAmount >= rewardsInfo.amount)
        {
	        labelCurrentExpenseValue.text = String.Format("[15d740]{0}/{1}", currentAmount.ToString(), rewardsInfo.amount.ToString());
        }
        else
        {
	        labelCurrentExpenseValue.text = String.Format("[fff8ca]{0}/[f0c067]{1}", currentAmount.ToString(), rewardsInfo.amount.ToString());
        }

        // Clearing first keeps repeated SetData calls from stacking icons from an earlier fill.
        itemPool.Clear();
        for (int i = 0; i < rewardsInfo.rewards.Count; i++)
        {
            Reward reward = rewardsInfo.rewards[i];
            DropItemVO itemVo = DropItemVO.CreatDropItemVO(reward.type, reward.name, (int)reward.num, DropItemVO.DropStyle.CountBelowIcon, true, false);
            DropItem newDropItem = itemPool.Spawn<DropItem>();
            newDropItem.SetData(itemVo);
        }
        // The grid is laid out again only after every icon has been spawned.
        gridDropItems.Reposition();

        buttonClaim.GetComponentInChildren<UILabel>().text = !hasClaimed ? DI18n.T("button.claim") : DI18n.T("button.claimed");
        // The button is enabled only when the row is unclaimed and currentAmount is at least the
        // target.
        buttonClaim.isEnabled = !hasClaimed && !(currentAmount < rewardsInfo.amount);
        // This must follow the isEnabled assignment, because SetButtonStyle picks the label colour
        // from it.
        SetButtonStyle(hasClaimed);
    }

	public void Dispose()
	{
        itemPool.Dispose();
	}

	private void OnClaim(GameObject go)
	{
		CallbackClaim(index);
	}

    void SetButtonStyle(bool hasClaimed)
    {
        buttonClaim.normalSprite = !hasClaimed ? "reward_button0" : "reward_button_green0";
        buttonClaim.hoverSprite = !hasClaimed ? "reward_button0" : "reward_button_green0";
        buttonClaim.pressedSprite = !hasClaimed ? "reward_button0" : "reward_button_green0";
        buttonClaim.disabledSprite = "reward_button1";
        // Enabled rows get a dark label, claimed rows get white, and disabled rows get grey.
        if (buttonClaim.isEnabled)
        {
            buttonClaim.GetComponentInChildren<UILabel>().color = !hasClaimed ? Utils.ParseColorStr("642613FF") : Utils.ParseColorStr("FFFFFFFF");
        }
        else
            buttonClaim.GetComponentInChildren<UILabel>().color = Utils.ParseColorStr("979797FF");
    }
}
