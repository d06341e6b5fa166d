/*
 * Shows a building's per-level details as a virtualized list with a title row above it. Init must
 * run before SetData: it hooks the list's count, height, update, return and get callbacks to this
 * view and clones the template into titleParent as the title row that SetData fills. SetData
 * stores the level data, measures every row's height once, then reloads the list. The list then
 * pulls rows through GetItem and gives them back through ReturnItem, which share a queue of
 * inactive rows for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingLevelInfoView : GUIDialog
{
	public class BuildingLevelItemInfo
    {
        public List<string> infoStrList = new List<string>();
        public float itemHeight;
    }

    public class BuildingLevelInfo
    {
        public int curLevel;
        public string buildingName;
        public List<string> titleInfo = new List<string>();
        public List<BuildingLevelItemInfo> buildInfoList = new List<BuildingLevelItemInfo>();
    }

    private BuildingLevelInfo mBuildInfo;

    public UILabel lblTitle;
    public BuildingLevelInfoListItem listItemTemplate;
    public ListView listView;
    public GameObject titleParent;
    private BuildingLevelInfoListItem mTitle;
    private Queue<GameObject> mPool = new Queue<GameObject>();

    public void Init()
    {
        listView.getItemCountHandler = GetItemCount;
        listView.getItemHeightHandler = GetItemHeight;
        listView.updateItemDataHandler = UpdateItem;
        listView.returnItemHandler = ReturnItem;
        listView.getItemHandler = GetItem;
        listItemTemplate.Init();
        // title.
        mTitle = GameObject.Instantiate<GameObject>(listItemTemplate.gameObject).GetComponent<BuildingLevelInfoListItem>();
        Utils.SetActive(mTitle.gameObject, true);
        Utils.AddChildAndReset(titleParent, mTitle.gameObject, true, true);
    }

    public void SetData(BuildingLevelInfo levelInfo)
    {
        mBuildInfo = levelInfo;
        mTitle.SetTitle(levelInfo.titleInfo);
        Utils.SetActive(listItemTemplate.gameObject, true);
        for (int i = 0; i < mBuildInfo.buildInfoList.Count; ++i)
        {
            // Heights are measured once per SetData, so GetItemHeight is only a lookup; the
            // template is active only while this loop runs and is hidden again afterwards.
            mBuildInfo.buildInfoList[i].itemHeight = BuildingLevelInfoListItem.GetItemHeight(mBuildInfo.buildInfoList[i].infoStrList);
        }
        Utils.SetActive(listItemTemplate.gameObject, false);
        lblTitle.text = levelInfo.buildingName;
        lblTitle.GetComponent<GUIAnchor>().SetDirty();
        listView.ReloadData();
    }

    private int GetItemCount()
    {
        return mBuildInfo.buildInfoList.Count;
    }

    private float GetItemHeight(int index)
    {
        // Adds 20 units of spacing to the stored height, so a row measured at 80 takes a 100-unit
        // slot, while UpdateItem passes the item the unpadded 80.
        return mBuildInfo.buildInfoList[index].itemHeight + 20.0f;
    }

    private void UpdateItem(GameObject item, int index)
    {
        BuildingLevelInfoListItem theItem = item.GetComponent<BuildingLevelInfoListItem>();
        // Row indices start at zero and curLevel counts from one, so with curLevel 3 the row at
        // index 2 is the one flagged as current.
        theItem.SetData(mBuildInfo.buildInfoList[index].infoStrList, mBuildInfo.buildInfoList[index].itemHeight, index + 1 == mBuildInfo.curLevel);
    }

    private void ReturnItem(GameObject item, int index)
    {
        // Returned rows are hidden and queued for GetItem to reuse instead of being destroyed.
        Utils.SetActive(item, false);
        mPool.Enqueue(item);
    }

    private GameObject GetItem(int idnex)
    {
        GameObject item = null;
        // Pooled rows are reused first and a fresh clone is made only when the queue is empty;
        // both are activated because pooled rows were hidden on return.
        if (mPool.Count > 0)
        {
            item = mPool.Dequeue();
        }
        else
        {
            item = GameObject.Instantiate(listItemTemplate.gameObject) as GameObject;
        }
        Utils.SetActive(item, true);
        return item;
    }
}
