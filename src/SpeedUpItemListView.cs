/*
 * Feeds a list view of speed-up or other items, with a taller row height for group header rows.
 * For speed-up items, SetData puts job-specific items (parameter_2 equal to the job type) first
 * and common items (parameter_2 zero) after them, each group sorted by parameter_1. Other item
 * types show the whole list sorted the same way. The list view gets counts, heights, cells and
 * data through handlers set in SetData, and buy or use clicks in a cell are passed on to the
 * public handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class SpeedUpItemListView : MonoBehaviour
{
    public ListView listView;
    public SpeedUpItemListItem ListItemTmp;

    // use to seperate speedup item list
    public float height_1 = 150;
    /// <summary>
    /// Height for the first row of each group, which also carries the group title.
    /// </summary>
    public float height_2 = 200;
    private Queue<SpeedUpItemListItem> m_Pool = new Queue<SpeedUpItemListItem>();
    private List<ItemVO> common_List = new List<ItemVO>();
    private List<ItemVO> special_List = new List<ItemVO>();

    public System.Action<ItemVO> hdlBtnBuyAndUseClicked;
    public System.Action<ItemVO> hdlBtnUseClicked;

    public void SetData(List<ItemVO> items, PlayerItemType _itemType, JobVO.JobType _jobType)
    {
        common_List.Clear();
        special_List.Clear();

        if (_itemType == PlayerItemType.ITEM_TYPE_SPEEDUP)
        {
            // seperate item list
            for (int i = 0; i < items.Count; i++)
            {
                ItemVO tmpItemVO = items[i];
                // Items whose parameter_2 is neither zero nor this job type are left out.
                if (tmpItemVO.item.parameter_2 == 0)
                {
                    common_List.Add(tmpItemVO);
                }
                else if (tmpItemVO.item.parameter_2 == (int)_jobType)
                {
                    special_List.Add(tmpItemVO);
                }
            }
            common_List.Sort((a, b) =>
            {
                // The subtraction comparison sorts ascending by parameter_1.
                return a.item.parameter_1 - b.item.parameter_1;
            });

            if (special_List.Count > 0)
            {
                special_List.Sort((a, b) =>
                {
                    return a.item.parameter_1 - b.item.parameter_1;
                });

            }
        }
        else
        {
            // The caller's list is used directly, so the sort below reorders that list.
            common_List = items;

            common_List.Sort((a, b) =>
            {
                return a.item.parameter_1 - b.item.parameter_1;
            });
        }

        ListItemTmp.gameObject.SetActive(false);
        listView.getItemHandler = GetItem;
        listView.returnItemHandler = ReturnItem;
        listView.updateItemDataHandler = UpdateItemData;
        listView.getItemCountHandler = GetItemCount;
        listView.getItemHeightHandler = GetItemHeight;

        listView.Clear();
        // Pooled cells are destroyed, so this fill builds its cells fresh from the template.
        ClearPool();
        listView.ReloadData();
    }

    private void ClearPool()
    {
        listView.Clear();
        foreach (var item in m_Pool)
        {
            NGUITools.Destroy(item.gameObject);
        }
        m_Pool.Clear();
    }

    private GameObject GetItem(int index)
    {
        SpeedUpItemListItem ret = null;
        if (m_Pool.Count > 0)
        {
            ret = m_Pool.Dequeue();
        }
        else
        {
            // Clones the inactive template; the clone is activated below.
            ret = Instantiate(ListItemTmp) as SpeedUpItemListItem;
        }

        ret.gameObject.SetActive(true);
        return ret.gameObject;
    }

    private void ReturnItem(GameObject item, int index)
    {
        item.SetActive(false);
        m_Pool.Enqueue(item.GetComponent<SpeedUpItemListItem>());
    }

    private void UpdateItemData(GameObject itemGo, int index)
    {
        string title = null;
        ItemVO itemVO;

        // define item to speedup
        if (special_List.Count > 0)
        {
            // seperate speedup item
            if (index < special_List.Count)
            {
                itemVO = special_List[index];
            }
            else
            {
                // With 2 special and 3 common items, index 3 maps to common_List[1].
                itemVO = common_List[index - special_List.Count];
            }

            // Index 0 heads the special group and the index equal to the special count heads the
            // common group; other rows get a null title.
            if (index == 0)
            {
                title = DI18n.T("dialog.speedup.special");
            }
            else if (index == special_List.Count)
            {
                title = DI18n.T("dialog.speedup.general");
            }
        }
        else
        {
            itemVO = common_List[index];
        }

        SpeedUpItemListItem script = itemGo.GetComponent<SpeedUpItemListItem>();
        script.SetData(itemVO, title, height_1, height_2);
        script.hdlBtnBuyClicked = OnBtnBuyAndUseClicked;
        script.hdlBtnUseClicked = OnBtnUseClicked;
    }

    private int GetItemCount()
    {
        // add extra specal item list
        return common_List.Count + special_List.Count;
    }

    /// <summary>
    /// Header rows are tall: with 2 special items, indices 0 and 2 get height_2, and with no
    /// special items every row gets height_1.
    /// </summary>
    private float GetItemHeight(int index)
    {
        if (special_List.Count > 0)
        {
            if ((index == 0 || (index == special_List.Count)))
            {
                return height_2;
            }
        }
        return height_1;
    }

    private void OnBtnBuyAndUseClicked(ItemVO itemVO)
    {
        hdlBtnBuyAndUseClicked(itemVO);
    }

    private void OnBtnUseClicked(ItemVO itemVO)
    {
        hdlBtnUseClicked(itemVO);
    }
}
