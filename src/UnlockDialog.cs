/*
 * Shows the list of function unlocks as a horizontal grid, ordered by required player level. The
 * list is scrolled past the entries the player has already reached. SetData sorts and stores the
 * list and the current level, then reloads the grid. The grid callbacks pull items from a queue of
 * deactivated objects and fill each cell from the sorted list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;

public class UnlockDialog : GUIDialog {
    public UILabel title_label;
    public UILabel desc_label;
    public UIScrollView scroll_view;
    public GridView grid_view;
    public GameObject item_prefab;

    private List<function_unlock> unlock_list;
    private int now_level;

    private Queue<GameObject> _pool = new Queue<GameObject>();

    public void SetData(List<function_unlock> lsit)
    {
        // 按需求等级从小到大排序
        unlock_list = lsit;
        // List.Sort works in place, so the caller's list is reordered too.
        unlock_list.Sort((a, b) => { return a.player_level - b.player_level; });

        now_level = (int)App.ProxyMgr.PlayerProxy.player.level;

        title_label.text = DI18n.T("dialog.unlock.title");
        desc_label.text = DI18n.T("dialog.unlock.desc");

        grid_view.ReloadData();
        scroll_view.ResetPosition();

        // Moves the view after ResetPosition, so the offset starts from the reset position.
        MoveScrollViewToRightPosition();
    }

    /// <summary>
    /// Wires the callbacks the grid uses to create, fill and recycle its cells.
    /// </summary>
    public void InitGridView()
    {
        grid_view.getItemHandler = GetItem;
        grid_view.getItemCountHandler = GetItemCount;
        grid_view.returnItemHandler = ReturnItem;
        grid_view.updateItemDataHandler = UpdateItemData;
        grid_view.afterAddItemHandler = AfterAddItem;
    }

    private int GetItemCount()
    {
        return unlock_list.Count;
    }

    private GameObject GetItem(int row, int col)
    {
        GameObject item;

        if (_pool.Count > 0)
        {
            item = _pool.Dequeue();
        }
        else
        {
            item = GameObject.Instantiate(item_prefab);
        }

        Utils.SetActive(item, true);

        return item;
    }

    private void ReturnItem(GameObject item, int row, int col)
    {
        Utils.SetActive(item, false);
        _pool.Enqueue(item);
    }

    private void UpdateItemData(GameObject item, int row, int col)
    {
        // Maps the cell's row and column to an index in the sorted list.
        int idx = grid_view.RowColToIndex(row, col);
        item.GetComponent<UnlockItem>().UpdateItem(unlock_list[idx], now_level);
    }

    private void AfterAddItem(GameObject item, int row, int col)
    {
    }

    /// <summary>
    /// Counts the leading entries the player already meets, relying on the ascending sort, and
    /// scrolls left by that many cell widths plus gaps. E.g. cellWidth 100, interval 20 and 3 met
    /// entries give 360. The move is capped at content width minus clip width, so it cannot pass
    /// the end.
    /// </summary>
    public void MoveScrollViewToRightPosition()
    {
        int posCnt = 0;
        for (int i = 0; i < unlock_list.Count; i++)
        {
            if (now_level >= unlock_list[i].player_level)
            {
                posCnt++;
            }
            else
            {
                break;
            }
        }

        // When no entry has been reached, the list stays at its start.
        if (posCnt == 0)
        {
            return;
        }

        float needMove = (grid_view.cellWidth + grid_view.horizontalInterval) * posCnt;

        needMove = System.Math.Min(needMove, scroll_view.bounds.size.x - scroll_view.panel.baseClipRegion.z);

        scroll_view.MoveRelative(new Vector3(-needMove, 0, 0));
    }
}
