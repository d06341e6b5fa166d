/*
 * Fills one row of the seven-day login reward list: a localized title keyed by quest id, a grid of
 * reward icons grown from a template, and a claim button that follows the quest status. A click
 * forwards the quest id stored by SetData through hdlOnBtnClaimClicked.
 */
using proto_structs;
using UnityEngine;
using System;

public class ActivitySevenDayListItem : MonoBehaviour {

    public UILabel lblTitle;
    public UIGrid gridItems;

    public UILabel lblClaim;
    public UIButton btnClaim;

    private uint mRewardId;

    public DropItem rewardItemTemplate;

    public Action<uint> hdlOnBtnClaimClicked;

    public void SetData(DailyQuest vo, DropItemVO[] items) {

        this.mRewardId = vo.questId;

        this.lblTitle.text = DI18n.T("dialog.login_reward.day_" + vo.questId);

        // Creates only the missing children: 5 items and 3 children add 2, while fewer items than
        // children add none.
        for (var i = items.Length - gridItems.transform.childCount; i > 0; i--) {

            var itemObj = (GameObject)GameObject.Instantiate(rewardItemTemplate.gameObject);
            Utils.AddChildAndReset(gridItems.gameObject, itemObj);
        }

        for (int i = 0; i < gridItems.transform.childCount; i++) {

            var item = gridItems.transform.GetChild(i).GetComponent<DropItem>();
            // Surplus children are hidden rather than destroyed, so a later call with more rewards
            // reuses them.
            var active = i < items.Length;

            Utils.SetActive(item.gameObject, active);

            if (!active)
                continue;

            // Overwrites the style on the caller's own objects.
            items[i].style = DropItemVO.DropStyle.CountBelowIcon;
            item.SetData(items[i]);
        }

        this.gridItems.Reposition();

        // Any other status leaves the button as the previous call set it.
        switch (vo.status)
        {
            case DailyQuestStatus.STATUS_CLAIMED:
                this.btnClaim.isEnabled = false;
                this.lblClaim.text = DI18n.T("button.claimed");
                break;
            case DailyQuestStatus.STATUS_UNFINISHED:
                this.btnClaim.isEnabled = false;
                this.lblClaim.text = DI18n.T("button.can_not_claim");
                break;
            case DailyQuestStatus.STATUS_COMPLTED:
                this.btnClaim.isEnabled = true;
                this.lblClaim.text = DI18n.T("button.claim");
                break;
        }
    }

    public void OnBtnClaimClicked()
    {
        if (hdlOnBtnClaimClicked != null)
        {
            hdlOnBtnClaimClicked(this.mRewardId);
        }
    }
}
