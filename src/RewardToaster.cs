/*
 * Shows the reward of a claimed quest. Init fills the title, level and five reward labels from a
 * QuestRewardToasterInfo, then rebuilds the item grid with one DropItem prefab per drop. Info of
 * any other type leaves only what the base Init set up. Rewards of zero hide their labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The reward of a claimed quest: title, resources, experience toward the next level and the
/// items, each shown with the DropItem prefab.
/// </summary>
public class RewardToaster : Toaster
{
    /// <summary>
    /// Has no reward fields, so Init stops after the base setup for it.
    /// </summary>
    public class RewardToasterInfo : ToasterInfo
    {
        public RewardToasterInfo()
        {
            toasterType = ToasterType.QuestReward;
        }
    }

    public class QuestRewardToasterInfo : ToasterInfo
    {
        public string title = string.Empty;
        public ulong currentExp;
        public uint currentLevel;
        public int goldReward;
        public int silverReward;
        public int foodReward;
        public int woodReward;
        public int expReward;
        public List<DropItemVO> dropVOs = new List<DropItemVO>();

        public QuestRewardToasterInfo()
        {
            toasterType = ToasterType.QuestReward;
        }
    }

    public UILabel lblTitle;
    public UILabel lblLevel;
    public UILabel lblGold;
    public UILabel lblSilver;
    public UILabel lblFood;
    public UILabel lblWood;
    public UILabel lblExp;
    public UIGrid itemGrid;

    public override void Init(ToasterInfo info)
    {
        base.Init(info);
        QuestRewardToasterInfo quest = info as QuestRewardToasterInfo;
        if (quest == null)
        {
            return;
        }
        lblTitle.text = quest.title;
        lblLevel.text = quest.currentLevel.ToString();
        SetReward(lblGold, quest.goldReward);
        SetReward(lblSilver, quest.silverReward);
        SetReward(lblFood, quest.foodReward);
        SetReward(lblWood, quest.woodReward);
        SetReward(lblExp, quest.expReward);

        // Removes items from an earlier Init before adding the new ones.
        Utils.DestroyAllChildren(itemGrid.gameObject);
        if (quest.dropVOs.Count > 0)
        {
            // The prefab is loaded once per Init. If it fails to load, no items appear, but the
            // labels are still filled.
            GameObject template = App.ResMgr.LoadSync<GameObject>("DropItem");
            if (template != null)
            {
                foreach (DropItemVO vo in quest.dropVOs)
                {
                    GameObject go = Object.Instantiate(template) as GameObject;
                    Utils.AddChildAndReset(itemGrid.gameObject, go);
                    // The DropItem component may sit on a child of the prefab root.
                    go.GetComponentInChildren<DropItem>().SetData(vo);
                }
            }
        }
        // Makes the grid lay out the newly added children.
        itemGrid.repositionNow = true;
    }

    /// <summary>
    /// A zero reward hides its label.
    /// </summary>
    private static void SetReward(UILabel lbl, int value)
    {
        Utils.SetActive(lbl.gameObject, value != 0);
        // A hidden label still gets its text: a leading + and the value in UILabel's Short number
        // style.
        lbl.text = "+" + UILabel.FormateNumberText(value.ToString(), UILabel.NumShowType.Short);
    }
}
