/*
 * Shows one level-reward quest as a list row: a title, a grid of reward icons and a claim button.
 * SetData stores the quest, wires the button and builds the title in NGUI color markup. It then
 * grows the grid until it has enough children for the items and hides the extra ones. Finally it
 * sets the button state from the quest status. A click passes the stored quest to
 * hdlOnBtnClaimClicked, so SetData must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class LevelGiftListItem : MonoBehaviour
{
    UpgradeLevelQuest vo;
    
    public UILabel lblTitle;
    public UIGrid gridItems;
    public UILabel lblClaim;
    public UIButton btnClaim;
    public Color normalDescColor;
    public Color levelColor;
    public DropItem rewardItemTemplate;
    public System.Action<UpgradeLevelQuest> hdlOnBtnClaimClicked;

    public void SetData(UpgradeLevelQuest vo, DropItemVO[] items)
    {
        this.vo = vo;
        // Assigning onClick, rather than adding to it, keeps repeated SetData calls from stacking
        // handlers.
        UIEventListener.Get(btnClaim.gameObject).onClick = OnBtnClaimClicked;

        #region 标题
        Dictionary<string, object> param = new Dictionary<string, object>();
        // The quest id is shown as the level number, wrapped in levelColor. The "[-]" closes that
        // color so the text around it returns to normalDescColor.
        param.Add("player_level", Utils.Color2NGUIPrefix(levelColor) + vo.questId.ToString() +"[-]");
        lblTitle.text = Utils.Color2NGUIPrefix(normalDescColor) + DI18n.T("dialog.player_level.reach", param)+"[-]"; 
        #endregion

        #region 物品
        // For example, five items and two children give 3, so three children are created. Three
        // items and five children give -2, so none are created and the last two are hidden below.
        int diffCount = items.Length - gridItems.transform.childCount;
        for (int i = diffCount; i > 0; i--)
        {
            GameObject itemObj = GameObject.Instantiate(rewardItemTemplate.gameObject) as GameObject;
            Utils.AddChildAndReset(gridItems.gameObject, itemObj, true, true);
        }
        for (int i = 0; i < gridItems.transform.childCount; i++)
        {
            DropItem item = gridItems.transform.GetChild(i).GetComponent<DropItem>();
            bool isActive = i < items.Length;
            Utils.SetActive(item.gameObject, isActive);

            if (!isActive)
            {
                continue;
            }
            // This sets the style on the caller's item objects as well as on the displayed rows.
            items[i].style = DropItemVO.DropStyle.CountBelowIcon;
            item.SetData(items[i]);
        } 
        gridItems.Reposition();
        #endregion


        // A status not listed here leaves the button as the last SetData call set it.
        switch (vo.status)
        {
            case UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_CLAIMED:
                btnClaim.isEnabled = false;
                lblClaim.text = DI18n.T("button.claimed");
                break;
            case UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_UNFINISHED:
                btnClaim.isEnabled = false;
                lblClaim.text = DI18n.T("button.can_not_claim");
                break;
            case UpgradeLevelQuestStatus.LEVEL_QUEST_STATUS_COMPLTED:
                btnClaim.isEnabled = true;
                lblClaim.text = DI18n.T("button.claim");
                break;
        }
    }

    public void OnBtnClaimClicked(GameObject go)
    {
        // Without a handler, a click does nothing.
        if (hdlOnBtnClaimClicked != null)
        {
            hdlOnBtnClaimClicked(vo);
        }
    }
}
