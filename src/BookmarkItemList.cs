/*
 * Virtualised list of bookmark rows inside one category section. It keeps its own copy of the
 * bookmarks and answers ListView callbacks for count, height, creating, filling and returning
 * rows. Hidden row objects are recycled through a queue rather than destroyed. InitListView must
 * run first to register these callbacks. A bookmark added through AddBookmark is marked only
 * during the reload it triggers, so its row can fade in.
 */
using UnityEngine;
using System.Collections;
using proto_structs;
using System.Collections.Generic;
using System;

/// <summary>
/// 章节面板中的一个资料列表
/// </summary>
public class BookmarkItemList : MonoBehaviour
{

    public ListView listView;
    public GameObject itemTemplate;

    /// <summary>
    /// item 编辑发生点击时触发
    /// </summary>
    public Action<Bookmark> hdlItemEditClicked;
    public Action<Bookmark> hdlItemGotoClicked;

    private List<BookmarkItem> _activeItems = new List<BookmarkItem>();
    private Queue<GameObject> _pool = new Queue<GameObject>();
    private List<Bookmark> _bookmarks = new List<Bookmark>();
    private Bookmark _newlyAdded;
    public int itemHeight=80;


    public void InitListView()
    {
        listView.getItemCountHandler = OnGetItemCount;
        listView.getItemHeightHandler = OnGetItemHeight;
        listView.getItemHandler = OnGetItem;
        listView.updateItemDataHandler = OnUpdateItem;
        listView.returnItemHandler = OnReturnItem;
        listView.afterAddItemHandler = OnAfterAddItem;
        listView.ReloadData();
    }

    public void SetData(List<Bookmark> bookmarks)
    {
        _bookmarks.Clear();
        // The entries are copied, so later changes to the caller's list are not seen until the
        // next SetData.
        _bookmarks.AddRange(bookmarks);
        listView.ReloadData();
    }

    public void AddBookmark(Bookmark bookmark)
    {
        _bookmarks.Add(bookmark);
        // _newlyAdded is set only around the synchronous ReloadData call, where OnGetItem and
        // OnAfterAddItem read it, and it is cleared right after.
        _newlyAdded = bookmark;
        listView.ReloadData();
        _newlyAdded = null;
    }

    public void RmvBookmark(Bookmark bookmark)
    {
        // Removal matches by coordinates, so every entry at the same x and y is dropped.
        _bookmarks.RemoveAll(bm => bm.x == bookmark.x && bm.y == bookmark.y);
        listView.ReloadData();
    }

    private int OnGetItemCount()
    {
        if (_bookmarks != null)
        {
            return _bookmarks.Count;
        }
        return 0;
    }

    private float OnGetItemHeight(int index)
    {
        return itemHeight;
    }

    private GameObject OnGetItem(int index)
    {
        GameObject newObj = null;

        // A pooled row is reused when one is available; otherwise a new copy of the template is
        // instantiated.
        if (_pool.Count > 0)
        {
            newObj = _pool.Dequeue();
        }
        else
        {
            newObj = GameObject.Instantiate(itemTemplate) as GameObject;
        }
        BookmarkItem item = newObj.GetComponent<BookmarkItem>();
        item.hdlBtnEditClicked = hdlItemEditClicked;
        item.hdlBtnGotoClicked = hdlItemGotoClicked;

        newObj.GetComponent<UIPanel>().alpha = 0;
        newObj.SetActive(true);
        _activeItems.Add(item);

        // Rows start at alpha 0, and every row except the one for the newly added bookmark is made
        // visible at once. That row is left for OnAfterAddItem to fade in.
        if (_newlyAdded == null
            || _newlyAdded.x != _bookmarks[index].x
            || _newlyAdded.y != _bookmarks[index].y)
        {
            newObj.GetComponent<UIPanel>().alpha = 1;
        }
        return newObj;
    }

    private void OnUpdateItem(GameObject item, int index)
    {
        item.GetComponent<UIPanel>().alpha = 1;
        item.SetActive(true);
        item.GetComponent<UIPanel>().RebuildAllDrawCalls();
        BookmarkItem bmItem = item.GetComponent<BookmarkItem>();
        bmItem.SetData(_bookmarks[index]);
    }

    private void OnReturnItem(GameObject item, int index)
    {
        // Returned rows are deactivated, queued for reuse by OnGetItem, and removed from
        // _activeItems.
        item.SetActive(false);
        _pool.Enqueue(item);

        BookmarkItem bmItem = item.GetComponent<BookmarkItem>();
        _activeItems.Remove(bmItem);
    }

    private void OnAfterAddItem(GameObject item, int index)
    {
        if (_newlyAdded == null)
        {
            return;
        }

        Bookmark bm = item.GetComponent<BookmarkItem>().bookmark;
        if (bm.x == _newlyAdded.x && bm.y == _newlyAdded.y) {
            // The matching row fades from alpha 0 to 1 in a task run by TaskMgr, so this method
            // returns before the fade ends.
            var anim = new UIPanelAlphaAnimation(item.GetComponent<UIPanel>(), 0, 1, 2);
            App.TaskMgr.Exec(anim.DoAnimation());
        }

    }
}
