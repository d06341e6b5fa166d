/*
 * Shows a scrollable quest list for one quest type, tab toggles for each type that has quests, and
 * a detail panel for the selected quest. A mediator pushes the quests, the selected quest and the
 * type into the public fields, and provides the two click callbacks. The list view creates and
 * recycles rows through the callbacks installed in InitListView, which draw on a pool of hidden
 * rows. OpenQuestDetail rebuilds the detail panel, including the reward grid, from curQuest each
 * time it is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class QuestView : GUIView
{
    #region prefab
    public UIAtlas menuAtlas;
    public GameObject itemTemplate;
    public GameObject dropItemTemplate;
    #endregion

    #region push by mediator during processing
    /// <summary>
    /// Backing data for the list view; GetItemCount and UpdateItemData index into it.
    /// </summary>
    public List<Quest> quests = new List<Quest>();
    #endregion

    #region component binded during scene built
    public ListView questList;
    public UILabel qName;
    public UILabel progress;
    public UILabel desc;
    public LoadTexture icon;
    public LoadTexture iconForTraining;
    public UISprite iconForResearch;
    public UIButton btnGuide;
    public UIButton btnClaim;
    public UIGrid drops;
    public Color doneColor;
    public GameObject toggleTemplate;
    public GameObject swapButtons;
    #endregion

    #region component callsbacks
    /// <summary>
    /// Receives the quest type name, as a string, of each toggle that is currently checked.
    /// </summary>
    public Action<object> changeQuestTypeHandler;
    /// <summary>
    /// Attached to each list row when the row is first created.
    /// </summary>
    public UIEventListener.VoidDelegate openQuestDetailHandler;
    #endregion

    public int questItemHeight = 115;

    #region component cache
    public UILabel lblClaim;
    public UILabel lblGuide;
    public UILabel lblReward;
    #endregion

    #region privites
    /// <summary>
    /// Hidden rows kept for reuse, so scrolling does not instantiate new ones.
    /// </summary>
    private Queue<GameObject> mPool = new Queue<GameObject>(); // item pool
    private List<QuestItem> mActiveItems = new List<QuestItem>();

    /// <summary>
    /// The quest shown in the detail panel and highlighted in the list; null means nothing is
    /// selected.
    /// </summary>
    public Quest curQuest;
    public Quest.QuestType curType;
    
    /// <summary>
    /// Maps each tab toggle to the quest type name it stands for.
    /// </summary>
    private Dictionary<UIToggle, object> _toggleParams = new Dictionary<UIToggle, object>();
    #endregion

    #region public API
    /// <summary>
    /// Strings and tabs are built before the list handlers are installed; the list is filled later
    /// through SetData.
    /// </summary>
    public void Init()
    {
        InitStrings();
        InitSwapButtons();
        InitListView();
    }

    public void SetData(List<Quest> list)
    {
        // The contents are copied, so later changes to the caller's list do not reach the view.
        quests.Clear();
        quests.AddRange(list);
        questList.ReloadData();
    }
    
    public void OpenQuestDetail()
    {
        // open quest detail
        if (curQuest == null) 
        {
            return;
        }
        qName.text = QuestHelper.GetQuestName(curQuest.questGDS);

        if (curQuest.isCompleted)
        {
            progress.text = curQuest.progress;
            progress.color = doneColor;
        }
        else
        {
            // Progress such as "3/5" is split so the finished part and the total get their own
            // NGUI colour tags. Any other shape keeps the label's previous text.
            string[] tmp = curQuest.progress.Split('/');
            if (tmp.Length == 2)
            {
                string stage = "[c4b596]" + tmp[0] + "[-]"; // 已完成阶级进度c4b596
                string total = "[f0c067]" + "/" + tmp[1] + "[-]";// 全部阶级进度f0c067
                progress.text = stage + total;
            }
            progress.color = Color.white;
        }

        desc.text = QuestHelper.GetQuestDescription(curQuest.questGDS);
        btnClaim.gameObject.SetActive(curQuest.isCompleted);
        // The guide button shows only for unfinished quests flagged as guidable, and it never
        // shows together with the claim button.
        btnGuide.gameObject.SetActive(!curQuest.isCompleted && curQuest.questGDS.is_guide == 1);
        
        // With no icon name, all three icon widgets are left as they were.
        if (!string.IsNullOrEmpty(curQuest.questGDS.quest_icon))
        {
            // Train and research quests use their own icon widgets; every other type uses the
            // shared icon with a name prefix.
            if (curQuest.questGDS.quest_type == "train")
            {
                Utils.SetActive(icon.gameObject, false);
                Utils.SetActive(iconForTraining.gameObject, true);
                Utils.SetActive(iconForResearch.gameObject, false);
                iconForTraining.spriteName = curQuest.questGDS.quest_icon;
            }
            else if (curQuest.questGDS.quest_type == "research")
            {
                Utils.SetActive(icon.gameObject, false);
                Utils.SetActive(iconForTraining.gameObject, false);
                Utils.SetActive(iconForResearch.gameObject, true);
                iconForResearch.spriteName = curQuest.questGDS.quest_icon;
            }
            else
            {
                Utils.SetActive(icon.gameObject, true);
                Utils.SetActive(iconForTraining.gameObject, false);
                Utils.SetActive(iconForResearch.gameObject, false);
                switch (curQuest.questGDS.quest_type)
                {
                    case "build":
                    case "build_count":
                        // Build quests take a building icon, so an icon name of "Farm" becomes
                        // "building_icon_farm".
                        icon.spriteName = "building_icon_" + curQuest.questGDS.quest_icon.ToLower();
                        break;
                    default:
                        icon.spriteName = "quest_icon_" + curQuest.questGDS.quest_icon.ToLower();
                        break;
                }
            }
        }

        var tmpRewardList = new List<DropItemVO>();

        // 玩家经验AV：不算任务，所以单独处理
        if (curQuest.questGDS.quest_reward_exp > 0)
        {
            // Experience is not part of the drop list, so it is built as a separate entry and
            // appended after the drops.
            DropItemVO expReward = DropItemVO.GreatPlayerExp(curQuest.questGDS.quest_reward_exp, DropItemVO.DropStyle.CountBesidesIconNoScale);
            tmpRewardList.Add(expReward);
        }

        var tmpVOList = new List<DropItemVO>();
        foreach (GDSKit.quest.composed_drop_content content in curQuest.questGDS.drop_content) 
        {
            proto_structs.Reward dataInfo = new proto_structs.Reward();
            dataInfo.type = (proto_structs.ItemType)content.drop_type;
            dataInfo.name = content.drop_name;
            dataInfo.num = (uint)content.drop_quantity;
            tmpVOList.Add(DropItemVO.CreatDropItemVO(dataInfo, DropItemVO.DropStyle.CountBesidesIconNoScale));
        }

        tmpVOList.AddRange(tmpRewardList);

        List<Transform> childList = drops.GetChildList();
        // Extra grid children are trimmed from the end. For example, 5 children and 3 rewards
        // destroy indices 4 and 3.
        for (int i = childList.Count - 1; i >= tmpVOList.Count; i--) 
        {
            // DestroyImmediate removes the child at once, so the Reposition later in this call
            // lays out only the remaining ones.
            Object.DestroyImmediate(childList[i].gameObject);
            childList.RemoveAt(i);
        }
        // Missing children are added from the template; 1 child and 3 rewards add two.
        for (int i = childList.Count; i < tmpVOList.Count; i++) 
        {
            GameObject go = NGUITools.AddChild(drops.gameObject, dropItemTemplate);
            childList.Add(go.transform); 
        }

        for (int i = 0; i < tmpVOList.Count; i++) 
        {
            DropItem dropItem = childList[i].GetComponent<DropItem>();
            dropItem.SetData(tmpVOList[i]);
        }
        // Lays out the grid again after children were added or removed.
        drops.Reposition();
    }
    #endregion
    
    #region private
    private void InitListView()
    {
        questList.getItemHandler = GetItem;
        questList.returnItemHandler = ReturnItem;
        questList.getItemCountHandler = GetItemCount;
        questList.getItemHeightHandler = GetItemHeight;
        questList.updateItemDataHandler = UpdateItemData;
    }

    private void InitStrings()
    {
        lblClaim.text = DI18n.T("button.claim");
        lblGuide.text = DI18n.T("button.guide");
        lblReward.text = DI18n.T("common.rewards");
    }

    private void InitSwapButtons()
    {
        float offset = 0;
        Dictionary<UIToggle, object> toggleParams = new Dictionary<UIToggle, object>();

        // One tab per quest type name, skipping types for which the proxy has no quest.
        var tmpEnumTypes = Enum.GetNames(typeof(Quest.QuestType));
        foreach (var type in tmpEnumTypes)
        {
            if (!App.ProxyMgr.QuestProxy.PeekQuestByTypeString(type))
            {
                continue;
            }

            GameObject go = (GameObject)Instantiate(toggleTemplate);
            GameObject goughChecked = Utils.FindChild(go, "sprChecked");
            Utils.FindChild(goughChecked, "sprFunctionCheck").GetComponent<UISprite>().spriteName = "quest_icon_" + type.ToLower();
            Utils.FindChild(goughChecked, "lblDesc").GetComponent<UILabel>().text = DI18n.T("common." + type.ToLower());
            GameObject goughUnchecked = Utils.FindChild(go, "sprButtonBg");
            Utils.FindChild(goughUnchecked, "sprFunctionUncheck").GetComponent<UISprite>().spriteName = "quest_icon_" + type.ToLower();
            Utils.FindChild(goughUnchecked, "lblDesc").GetComponent<UILabel>().text = DI18n.T("common." + type.ToLower());

            //红点显示绑定
            var upgradeHintFlag = Utils.FindChild(go, "UpgradeHintFlag");
            if (upgradeHintFlag)
            {
                var up = upgradeHintFlag.GetComponent<UpgradeHintFlag>();
                if (up)
                {
                    // The name is parsed into a fresh local for each tab, so every red-dot lambda
                    // counts completed quests of its own type.
                    var type_copy = (Quest.QuestType)Enum.Parse(typeof(Quest.QuestType), type);
                    up.hdlActive = () => { return UpgradeHintFunc.GetCompletedQuestsCountByType(type_copy)>0; };//显示出来
                }
            }

            go.SetActive(true);

            UIToggle toggle = go.GetComponent<UIToggle>();
            // Only the tab matching curType starts checked.
            toggle.value = type == curType.ToString();                    // FTE回来时有可能会变，要注意，现在在OnOpen()中手动调用了一次
            toggleParams.Add(toggle, type);
            EventDelegate.Add(toggle.onChange, OnToggleValueChanged);

            // 调整位置
            GUIAnchor tg = go.GetComponent<GUIAnchor>();
            Utils.AddChildAndReset(swapButtons, go);
            // Tabs are laid out left to right by their widths; widths of 120 and 100 put tabs at x
            // = 0, 120 and 220.
            tg.Position = new Vector2(offset, tg.Position.y);
            offset += tg.Width;
        }

        // The map is swapped in only after every tab is built.
        _toggleParams = toggleParams;
    }

    public void OnToggleValueChanged()
    {
        // Runs on any toggle change, but calls the handler only for toggles that are now checked.
        foreach (UIToggle key in _toggleParams.Keys)
        {
            if (key.value)
            {
                changeQuestTypeHandler(_toggleParams[key]);
            }
        }
    }

    #region callbacks
    private GameObject GetItem(int index)
    {
        GameObject go = null;
        if (mPool.Count > 0) 
        {
            go = mPool.Dequeue();
        }
        else
        {
            go = (GameObject)Instantiate(itemTemplate);
            // The click handler is attached only when a row is first created; pooled rows keep it.
            UIEventListener.Get(go).onClick += openQuestDetailHandler;
        }
        go.SetActive(true);

        // Tracked so the rows currently on screen are known; ReturnItem removes them again.
        mActiveItems.Add(go.GetComponent<QuestItem>());
        return go;
    }

    private void ReturnItem(GameObject item, int index)
    {
        // Returned rows are hidden and queued, then handed out again by GetItem.
        item.SetActive(false);
        mPool.Enqueue(item);

        QuestItem questItem = item.GetComponent<QuestItem>();
        mActiveItems.Remove(questItem);
    }

    private int GetItemCount()
    {
        // A null list is treated as empty.
        return quests != null ? quests.Count : 0;
    }

    private float GetItemHeight(int index)
    {
        // Every row has the same height, whatever its index.
        return questItemHeight;
    }

    private void UpdateItemData(GameObject item, int index)
    {
        QuestItem questItem = item.GetComponent<QuestItem>();

        // 先设置数据，在Change

        questItem.SetData(quests[index]);
        // The comparison runs after SetData, so it tests the row's new quest against the
        // selection.
        if (curQuest != null && questItem.vo.questId == curQuest.questId)
        {
            questItem.Change2Selected();
        }
    }
    #endregion
    #endregion
}
