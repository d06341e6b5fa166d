/*
 * Feeds a ListView from a list of reinforce teams, recycling row objects through a queue. SetData
 * installs the callbacks and reloads; the ListView then asks for rows with GetItem, fills them
 * with UpdateItem and hands them back with ReturnItem.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class ReinforceHallListView : MonoBehaviour
{
    private List<RpReinforceTeam> mReinforceTeams;
    private Queue<ReinforceHallListItem> mPool = new Queue<ReinforceHallListItem>();

    public ListView listView;
    public ReinforceHallListItem listItemTemplate;
    /// <summary>
    /// Every row uses this same height.
    /// </summary>
    public float itemHeight = 551f;
    public Action<string> hdlRepatriateBtnClicked;
    public Action<string> hdlPlayerClicked;

    public void SetData(List<RpReinforceTeam> reinforceTeams)
    {
        listView.getItemCountHandler = GetItemCount;
        listView.getItemHeightHandler = GetItemHeight;
        listView.returnItemHandler = ReturnItem;
        listView.updateItemDataHandler = UpdateItem;
        listView.getItemHandler = GetItem;

        mReinforceTeams = reinforceTeams;
        listView.ReloadData();
    }

    private int GetItemCount()
    {
        return mReinforceTeams.Count;
    }

    private float GetItemHeight(int index)
    {
        return itemHeight;
    }

    private void ReturnItem(GameObject obj, int index)
    {
        // Returned rows are hidden and queued for reuse instead of being destroyed.
        mPool.Enqueue(obj.GetComponent<ReinforceHallListItem>());
        Utils.SetActive(obj, false);
    }

    private void UpdateItem(GameObject obj, int index)
    {
        ReinforceHallListItem item = obj.GetComponent<ReinforceHallListItem>();
        item.SetData(mReinforceTeams[index]);
    }

    private GameObject GetItem(int index)
    {
        GameObject obj = null;
        if (mPool.Count > 0)
        {
            obj = mPool.Dequeue().gameObject;
        }
        else
        {
            // Only freshly created rows get the click callbacks and listener; pooled rows keep the
            // ones set at creation, so the handlers must be set before the first GetItem.
            ReinforceHallListItem item = Instantiate(listItemTemplate.gameObject).GetComponent<ReinforceHallListItem>();
            item.hdlRepatriateBtnClicked = hdlRepatriateBtnClicked;
            item.hdlPlayerClicked = hdlPlayerClicked;
            item.AddListener();

            obj = item.gameObject;
        }

        Utils.SetActive(obj, true);
        return obj;
    }
}
