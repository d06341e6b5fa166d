/*
 * Shows one toggle row for each RenderType value, with the on/off state that SwitchManager
 * reports, and passes row clicks on to hdlOnItemClick. Init must run first: it hides the template
 * and wires the ListView handlers, and RefreshData then rebuilds the data and reloads the list.
 * Rows are recycled through a queue instead of being destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PerformanceDialog : GUIDialog
{
    public ListView listView;
    public PerformanceItem itemTemplate;
    public Action<RenderType, bool> hdlOnItemClick;

    private Queue<PerformanceItem> mCache = new Queue<PerformanceItem>();
    private List<ItemData> mDatas = new List<ItemData>();


    public void Init()
    {
        itemTemplate.gameObject.SetActive(false);
        InitListView();
        RefreshData();
    }

    public void RefreshData()
    {
        mDatas.Clear();
        // One entry for each enum value, in ascending value order, so a new RenderType adds a row
        // without other changes.
        var arr = Enum.GetValues(typeof(RenderType));
        for (int i = 0; i < arr.Length; i++)
        {
            RenderType type = (RenderType)arr.GetValue(i);
            ItemData data = new ItemData();
            data.renderType = type;
            data.isOpen = SwitchManager.Instance.GetRenderState(type);
            mDatas.Add(data);
        }
        listView.ReloadData();
    }

    private void InitListView()
    {
        listView.getItemCountHandler = () =>
        {
            return mDatas.Count;
        };

        listView.getItemHeightHandler = (index) =>
        {
            return 80;
        };

        listView.getItemHandler = (index) =>
        {
            GameObject goCurCell = null;
            // Reuses a returned row when one is queued; only new instances get OnItemClick, so
            // recycled rows keep the handler they received at creation.
            if (mCache.Count > 0)
            {
                var cell = mCache.Dequeue();
                goCurCell = cell.gameObject;
            }
            else
            {
                var cell = GameObject.Instantiate(itemTemplate);
                cell.Init(OnItemClick);
                goCurCell = cell.gameObject;
            }

            goCurCell.SetActive(true);
            return goCurCell;
        };

        // Rows that leave the view are hidden and queued so that getItemHandler can reuse them.
        listView.returnItemHandler = (item, index) =>
           {
               item.SetActive(false);
               mCache.Enqueue(item.GetComponent<PerformanceItem>());
           };

        listView.updateItemDataHandler = (obj, index) =>
          {
              PerformanceItem item = obj.GetComponent<PerformanceItem>();
              item.SetData(mDatas[index].renderType, mDatas[index].isOpen);
          };
    }

    private void OnItemClick(RenderType type, bool isOpen)
    {
        // Clicks are dropped while no handler is set.
        if (hdlOnItemClick != null)
            hdlOnItemClick(type, isOpen);
    }


    private class ItemData
    {
        public RenderType renderType;
        public bool isOpen = false;
    }
}
