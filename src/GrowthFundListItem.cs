/*
 * Renders one growth-fund quest row: a description with the required level, a claim button and a
 * single gold reward icon. SetData looks up the growth_fund config by the quest's level, then sets
 * the label and button from the activation flag and the quest status. It reuses one DropItem that
 * is created on the first call. A click reports the last quest given to SetData through
 * claimQuestHandle.
 */
using proto_structs;
using System.Collections.Generic;
using UnityEngine;
public class GrowthFundListItem : MonoBehaviour
{
    public GameObject dropItemTemp;
    public UILabel lbDesc;
    public UILabel lbBtn;
    public Transform itemRoot;
    public UIButton btnClaimed;
    public Color needLevelColor;
    public Color normalDescColor;
    private GrowthFundQuest data;
    /// <summary>
    /// Created on the first SetData and reused each time this row is filled again.
    /// </summary>
    private DropItem myAward;
    
    public System.Action<GrowthFundQuest> claimQuestHandle;
    
    /// <summary>
    /// 激活成长基金需要领取的等级奖励参数设置
    /// </summary>
    public void SetData(GrowthFundQuest quest, bool isActive = true)
    {
        // A null quest leaves the row showing whatever it held before.
        if (quest == null)
        {
            return;
        }
        data = quest;
        int lv = (int)quest.questId;
        GDSKit.growth_fund cfg = GDSKit.growth_fund.GetInstance(lv);
        btnClaimed.isEnabled = (quest.status == GrowthFundQuestStatus.GROWTHFUND_STATUS_COMPLTED);
        UIEventListener.Get(btnClaimed.gameObject).onClick = OnClickBtn;

        Dictionary<string, object> dict = new Dictionary<string, object>();
        // Wraps the level in an NGUI colour prefix and a closing [-] tag. For level 10 this gives
        // prefix + "10" + "[-]", which fills fortress_level in the localized template.
        dict.Add("fortress_level", Utils.Color2NGUIPrefix(needLevelColor) + quest.questId.ToString() + "[-]");
        string descStr = Utils.Color2NGUIPrefix(normalDescColor) + DI18n.T("dialog.growth_fund.fortress_level", dict) + "[-]";
        lbDesc.text = descStr;
        // Before the fund is activated, every row says it cannot be claimed and the button stays
        // off, whatever the status.
        if (isActive == false)
        {
            lbBtn.text = DI18n.T("button.can_not_claim");
            btnClaimed.isEnabled = false;
        }
        else
        {
            switch (quest.status)
            {
                case GrowthFundQuestStatus.GROWTHFUND_STATUS_UNFINISHED:
                    lbBtn.text = DI18n.T("button.can_not_claim");
                    break;
                case GrowthFundQuestStatus.GROWTHFUND_STATUS_COMPLTED:
                    lbBtn.text = DI18n.T("button.claim");
                    break;
                case GrowthFundQuestStatus.GROWTHFUND_STATUS_CLAIMED:
                    lbBtn.text = DI18n.T("button.claimed");
                    break;
            }
            // Only a completed quest can be claimed, so unfinished and claimed rows keep the
            // button disabled.
            btnClaimed.isEnabled = (quest.status == GrowthFundQuestStatus.GROWTHFUND_STATUS_COMPLTED);
        }

        // The gold amount comes from the config's fund_gold for this level.
        DropItemVO vo = DropItemVO.CreatDropItemVO(ItemType.ITEM_GOLD, string.Empty, cfg.fund_gold, DropItemVO.DropStyle.CountBelowIcon,true,false);
        if (myAward == null)
        {
            GameObject item = Instantiate(dropItemTemp) as GameObject;
            item.SetActive(true);
            Utils.AddChildAndReset(itemRoot.gameObject, item, true, true);
            myAward = item.GetComponent<DropItem>();
        }
        myAward.SetData(vo);
    }
    void OnClickBtn(GameObject go)
    {
        // Does nothing if no claim handler has been set.
        if (claimQuestHandle != null)
        {
            claimQuestHandle(data);
        }
    }

}
