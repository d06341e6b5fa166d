/*
 * A dialog that lists the visible activities in a recycled ListView and shows the chosen
 * activity's content beside it. Init wires the list handlers to the shared manager's visible list
 * and loads the row template asynchronously. SetData refreshes the manager's lists, reloads the
 * list, selects a row, and restarts a repeating timer that updates every created row. Selecting a
 * row removes the previous activity's subview. It then adds a GUI subview, or, when the activity
 * has a layout name, posts a Lua "activityShow" event. While a subview is loading, isLoading
 * blocks closing and further clicks.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityDialog : GUIDialog
{
    public UIButton buttonClose;
    public UILabel lblTitle;
    public ListView listActivityMenuList;
    public Transform transSubViewRoot;
    readonly Vector3 VIEW_OFFSET = new Vector3(460, -80, 0);
    public float ITEM_HEIGHT = 115;

    ActivityListItem itemTemplate;
    /// <summary>
    /// Pooled rows are hidden ones the list handed back. itemList keeps every row ever
    /// instantiated, including pooled ones, so SetData and UpdateTime touch hidden rows too.
    /// </summary>
    Queue<ActivityListItem> itemPool = new Queue<ActivityListItem>();
    List<ActivityListItem> itemList = new List<ActivityListItem>();

    ActivityType selectedType;
    ActivityType currentType;
    ActivityDataManager dataManager = ActivityDataManager.GetInstance();
    
    bool isLoading = false;

    /// <summary>
    /// -1 means no timer is running; the checks test for a positive id.
    /// </summary>
    int timerId = -1;

    public ActivityDialog()
    {

    }

    public void Init()
    {
        lblTitle.text = DI18n.T("dialog.event.title");
        UIEventListener.Get(buttonClose.gameObject).onClick = OnClose;

        // Reuses a pooled row when possible, otherwise clones the template. The click handler is
        // attached only at creation, because pooled rows already have it. itemTemplate stays null
        // until the load callback in Init runs.
        listActivityMenuList.getItemHandler = (int index) =>
            {
                ActivityListItem item = null;

                if (itemPool.Count > 0)
                {
                    item = itemPool.Dequeue();
                }
                else
                {
                    GameObject go = GameObject.Instantiate(itemTemplate.gameObject);
                    item = go.GetComponent<ActivityListItem>();
                    UIEventListener.Get(item.gameObject).onClick = OnItemClick;
                    itemList.Add(item);
                }

                item.gameObject.SetActive(true);
                item.Init();
                return item.gameObject;
            };

        // Returned rows are hidden and queued for reuse rather than destroyed.
        listActivityMenuList.returnItemHandler = (GameObject item, int index) =>
            {
                item.SetActive(false);
                itemPool.Enqueue(item.GetComponent<ActivityListItem>());
            };

        listActivityMenuList.getItemCountHandler = () =>
            {
                return dataManager.activityList.Count;
            };

        listActivityMenuList.getItemHeightHandler = (int index) =>
            {
                return ITEM_HEIGHT;
            };

        // A row is drawn as selected when its type matches selectedType.
        listActivityMenuList.updateItemDataHandler = (GameObject item, int index) =>
            {
                ActivityListItem listItem = item.GetComponent<ActivityListItem>();

                ActivityData actData = dataManager.activityList[index];
                listItem.SetData(actData, this.selectedType == actData.type);
            };

        App.ResMgr.LoadAsync<GameObject>(this, "ActivityListItem",
            (GameObject obj) =>
                {
                    itemTemplate = obj.GetComponent<ActivityListItem>();
                });
    }

    public void SetData(ActivityType type)
    {
        // With NONE, the first entry of the visible list as it stood before the rebuild below
        // becomes selected.
        if (type != ActivityType.NONE)
            selectedType = type;
        else if (dataManager.activityList.Count > 0)
            selectedType = dataManager.activityList[0].type;
        
        // The check must run before the rebuild so the show flags reflect current open states.
        dataManager.CheckRecreateAll();
        dataManager.RecreateAllActivities();
        listActivityMenuList.ReloadData();

        bool bValid = false;
        // Each created row holding that type is clicked. A click is ignored while an earlier one
        // is still waiting for a subview to load.
        if (type != ActivityType.NONE)
        {
            foreach (ActivityListItem item in itemList)
            {
                if (item.activityData.type == type)
                {
                    OnItemClick(item.gameObject);
                    bValid = true;
                }
            }
        }

        if (!bValid && itemList.Count > 0)
        {
            OnItemClick(itemList[0].gameObject);
        }

        // Any earlier timer is destroyed first so only one repeating UpdateTime call is active.
        if (timerId > 0)
        {
            TimerManager.Instance().DestroyTimer(timerId);
        }
        timerId = TimerManager.Instance().RepeatCallFunc(UpdateTime, 1, 0);
    }

    public void Dispose()
    {
        UIEventListener.Get(buttonClose.gameObject).onClick = null;
        ActivityData actData = dataManager.GetActivityData(selectedType);
        // Tells Lua the selected activity is being hidden as the dialog goes away.
        App.EventMgr.PostLuaEvent("activityHide", selectedType);

        if (timerId > 0)
        {
            TimerManager.Instance().DestroyTimer(timerId);
        }

        // The template is unloaded only if its load callback ran.
        if (itemTemplate != null)
        {
            itemTemplate = null;
            App.ResMgr.Unload("ActivityListItem", typeof(GameObject));
        }

        itemPool.Clear();
        itemList.Clear();
    }

    void UpdateTime(float dt)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].UpdatePerSecond();
        }
    }

    #region OnClick
    void OnClose(GameObject go)
    {
        // Closing is refused while a subview load is in progress.
        if (isLoading)
            return;

        CloseSelf();
    }

    void OnItemClick(GameObject go)
    {
        if (isLoading)
            return;

        this.isLoading = true;

        // The previous activity's subview is removed and Lua is told it is hidden before the new
        // one is shown.
        if (currentType != ActivityType.NONE)
        {
            ActivityData actData = dataManager.GetActivityData(currentType);
            App.GUIMgr.RmvSubview(this, actData.subViewID);
            App.EventMgr.PostLuaEvent("activityHide", currentType );
        }

        ActivityListItem item = go.GetComponent<ActivityListItem>();
        ActivityData data = item.activityData;
        selectedType = data.type;
        currentType = selectedType;

        // With no layout name, a GUI subview is added and the row is marked selected only in the
        // load callback, which also clears isLoading. Otherwise Lua is told to show the activity
        // and loading ends immediately.
        if (data.layoutName == null)
        {
            App.GUIMgr.AddSubview(this, this.gameObject, data.subViewID, Vector3.zero,
                (GUIView view) =>
                {
                    Utils.AddChildAndReset(transSubViewRoot.gameObject, view.gameObject);
                    item.SetSelected(true);
                    isLoading = false;
                });
        }
        else
        {
            isLoading = false;
            item.SetSelected(true);
            App.EventMgr.PostLuaEvent("activityShow", selectedType);
        }
    }
    #endregion

    public void UpdateView()
    {
        if (isLoading)
            return;

        // Rebuilds only when some activity opened or closed. SetData with NONE moves the selection
        // to the first visible activity.
        if (dataManager.CheckRecreateAll())
        {
            SetData(ActivityType.NONE);
        }
    }
}
