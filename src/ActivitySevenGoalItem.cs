/*
 * Displays one row of the seven-day goals list: a quest's localized description, colored progress,
 * reward icons and a claim or guide button. Init wires the button clicks and prepares the reward
 * item pool, so it must run before SetData. SetData can be called again for a new quest because it
 * clears the pool first. Clicks are forwarded through CallbackClaim and CallbackGuide with the
 * quest from the last SetData call. Dispose detaches the click handlers and releases the pool.
 */
using System;
using UnityEngine;
using GDSKit;

public class ActivitySevenGoalItem : MonoBehaviour
{
    /// <summary>
    /// The owner sets these. OnClaim and OnGuide invoke them without a null check, so they must be
    /// assigned before a button can be clicked.
    /// </summary>
    public System.Action<seven_days_quest_reward> CallbackClaim;
    public System.Action<seven_days_quest_reward> CallbackGuide;

    public UILabel labelDesc;
    public UILabel labelProgress;
    public UIButton buttonClaim;
    public UIButton buttonGuide;
    public UIGrid gridItems;

    GameObject itemTemplate;
    UIItemPool itemPool = new UIItemPool();

    seven_days_quest_reward quest;

    public void Init()
    {
        labelDesc.text = string.Empty;
        labelProgress.text = string.Empty;
        buttonGuide.title.text = DI18n.T("button.guide");

        UIEventListener.Get(buttonClaim.gameObject).onClick = OnClaim;
        UIEventListener.Get(buttonGuide.gameObject).onClick = OnGuide;

        App.ResMgr.LoadAsync<GameObject>(this, "DropItem",
           delegate (GameObject obj) {
               itemTemplate = obj;
           },
            delegate (string error) {

            });

        itemPool.Init(itemTemplate, gridItems.transform, true);
    }

    public void SetData(seven_days_quest_reward quest, int score, bool hasGot)
    {
        this.quest = quest;
        // The key is built from the quest type. For example, type "gather" reads
        // "seven_days_goals.gather.desc", and then its placeholders are replaced.
        string descStr = DI18n.T("seven_days_goals." + quest.type + ".desc");
        descStr = descStr.Replace("%{target_value}",quest.target_value.ToString());
        descStr = descStr.Replace("%{sub_type}", GetSubTypeStr(quest.type, quest.sub_type));
        labelDesc.text = descStr;
      
      

            
        string str = null;
        // These are NGUI color tags. When the target is met, the whole "(score/target)" gets one
        // color. Otherwise the score and the "/target" part get separate colors, so score 3 with
        // target 5 shows "(3/5)" in two colors.
        if (score >= quest.target_value)
        {
           str = string.Format("[15d740]({0}/{1})[-]", score, quest.target_value);
        }
        else
        {
           str = string.Format("[f0c067]({0}[-][c4b596]/{1})[-]", score, quest.target_value);
        }
        labelProgress.text = str;

        // Returning the earlier icons to the pool keeps a reused row from piling up reward items.
        itemPool.Clear();

        for (int i = 0; i < quest.seven_days_reward.Length; i++)
        {
            DropItem drop = itemPool.Spawn<DropItem>();

            seven_days_quest_reward.composed_seven_days_reward reward = quest.seven_days_reward[i];
            DropItemVO dropVO = DropItemVO.CreatDropItemVO((proto_structs.ItemType)reward.type, reward.name, reward.count, DropItemVO.DropStyle.CountBelowIcon, true);
            drop.SetData(dropVO);
        }
        gridItems.Reposition();
        // Claim shows only once the target is met, and it stays visible but disabled after
        // claiming. Guide shows only while the target is unmet, so exactly one of the two buttons
        // is visible.
        bool over = (score >= quest.target_value);
       
        buttonClaim.gameObject.SetActive(over);
        buttonClaim.isEnabled = !hasGot;
        buttonClaim.title.text = (hasGot ? DI18n.T("button.claimed"):DI18n.T("button.claim"));
        buttonGuide.gameObject.SetActive(score < quest.target_value);
    }

    public void Dispose()
    {
        UIEventListener.Get(buttonClaim.gameObject).onClick = null;
        UIEventListener.Get(buttonGuide.gameObject).onClick = null;
        itemPool.Dispose();
    }

    void OnClaim(GameObject go)
    {
        CallbackClaim(quest);
    }

    void OnGuide(GameObject go)
    {
        CallbackGuide(quest);
    }

    /// <summary>
    /// Chooses a localization key from the quest type and numeric sub type, then translates it. For
    /// example, ("troop_level", 3) gives "common.cavalry". Any other pair picks no key.
    /// </summary>
    public string GetSubTypeStr(string typeName, int subType) {
        string str = string.Empty;
        if (typeName == "gather") {
            if (subType == 1)
            {
                str = "common.food";
            }
            else if (subType == 2)
            {
                str = "common.wood";
            }
            else if (subType == 3)
            {
                str = "common.silver";
            }
        } else if (typeName == "troop_level") {
            if (subType == 1)
            {
                str = "common.infantry";
            }
            else if (subType == 2)
            {
                str = "common.pikeman";
            }
            else if (subType == 3)
            {
                str = "common.cavalry";
            }
            else if (subType == 4)
            {
                str = "common.archer";
            }
        } else if (typeName == "produce") {
            if (subType == 1)
            {
                str = "common.food";
            }
            else if (subType == 2)
            {
                str = "common.wood";
            }
            else if (subType == 3)
            {
                str = "common.silver";
            }
        }
        return DI18n.T(str);
    }




}
