/*
 * Connects BookmarkListDialog to BookmarkProxy. On open it reads a Coord from the parameter, fills
 * the dialog's inputs with it and asks the proxy for the bookmark list. Every bookmark event
 * reloads all four lists from the proxy and passes them to View.SetData. Removals keep the scroll
 * position, updates use the bool carried by the event, and additions or a received list scroll
 * back to the top.
 */
using proto_structs;
using UnityEngine;

public class BookmarkListMediator : Mediator<BookmarkListDialog>
{
    /// <summary>
    /// Order matters: the dialog's toggle identify values 0..3 are cast directly to these members.
    /// </summary>
    public enum BookMarkCatetoryPage
    {
        ALL,
        Enemy,
        Friend,
        Favor
    }

    public override void OnRegister()
    {
        base.OnRegister();
        RegisterListener();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // The open parameter must be a boxed Coord; the unboxing cast throws for anything else.
        var coord = (Coord)param;
        View.Init(coord.x, coord.y);
        RefreshData();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    void RegisterListener()
    {
        AddListener(EventId.BookmarkAdded, OnBookMarkAdd);
        AddListener(EventId.BookmarkRemoved, OnBookMarkRm);
        AddListener(EventId.BookmarksReceived, OnBookMarkReceive);
        AddListener(EventId.BookmarkUpdated, OnBookMarkUpdate);
    }

    private void OnBookMarkAdd(object param)
    {
        UpdateData();
    }

    private void OnBookMarkRm(object param)
    {
        UpdateData(false);
    }

    private void OnBookMarkUpdate(object param)
    {
        // The update event's parameter must be a boxed bool that says whether to scroll back to
        // the top.
        var resetPosition = (bool)param;
        UpdateData(resetPosition);
    }

    void OnBookMarkReceive(object param)
    {
        UpdateData();
    }

    void ReqBookMarkList()
    {
        App.ProxyMgr.BookmarkProxy.RequestGetBookmarkList();
    }

    void UpdateData(bool resetPosition = true)
    {
        var all = App.ProxyMgr.BookmarkProxy.AllMarks();
        var enemies = App.ProxyMgr.BookmarkProxy.Enemies();
        var friends = App.ProxyMgr.BookmarkProxy.Friends();
        var favors = App.ProxyMgr.BookmarkProxy.Favorites();
        View.SetData(all, enemies, friends, favors, resetPosition);
    }

    void RefreshData()
    {
        ReqBookMarkList();
    }
}
