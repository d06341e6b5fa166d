/*
 * Drives BookmarkView, a folding stack of three category panels: favorites, friends and enemies.
 * Opening asks the proxy for the bookmark list. BookmarksReceived destroys and rebuilds every
 * panel, sizing them from the template header and the content area. Add, remove and update events
 * change only the affected panel when their parameter carries bookmark data; otherwise they fall
 * back to a full rebuild. Clicking a folded header unfolds it while the open panel folds. Clicks
 * outside the view, or on the scene, flip the map menu's bookmark toggle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

public class BookmarkMediator : Mediator<BookmarkView>
{
    /// <summary>
    /// Filled only by AddCategoryToContent during a rebuild; the event handlers index it directly
    /// by a bookmark's category.
    /// </summary>
    private Dictionary<proto_structs.BookmarkCategory, BookmarkCategory> _categories = new Dictionary<proto_structs.BookmarkCategory, BookmarkCategory>();
    private int _maxCategoryHeight;
    private int _minCategoryHeight;
    /// <summary>
    /// Given to every panel as its fold and unfold duration.
    /// </summary>
    private float _foldDuration = 0.6f;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.BookmarkAdded, OnBookmarkAdded);
        AddListener(EventId.BookmarkRemoved, OnBookmarkRemoved);
        AddListener(EventId.BookmarkUpdated, OnBookmarkUpdated);
        AddListener(EventId.BookmarksReceived, OnBookmarksReceived);
        AddListener(EventId.NGUIEvent, OnNguiInput);
    }

    public override void OnOpen(object param)
    {
        // Scene clicks are listened to only once the view opens; the other events are registered
        // at registration.
        AddListener(EventId.SceneClick, OnSceneClick);

        if (MapView.Current != null)
        {
            // The goto handler is set only if a map view exists when the view opens.
            View.hdlGoto = c => MapView.Current.MoveTo(c);
        }

        App.ProxyMgr.BookmarkProxy.RequestGetBookmarkList();
    }

    void OnNguiInput(object param)
    {
        var e = param as GUIMgr.NGUIEvent;
        // Any click outside BookmarkView flips the toggle. The toggle named "tglBookmark" is
        // excluded because its own click already changes it.
        if (e.funcName == "OnClick")
        {
            if (e.go.GetComponentInParent<BookmarkView>() == null && e.go.name != "tglBookmark")
            {
                var tgl = App.GUIMgr.MainChrome.mapMenu.tglBookmark;
                tgl.value = !tgl.value;
            }
        }
    }

    private void OnSceneClick(object param)
    {
        var tgl = App.GUIMgr.MainChrome.mapMenu.tglBookmark;
        tgl.value = !tgl.value;
    }

    /// <summary>
    /// Clones the panel template, connects the edit, goto and header handlers, and sets the fold
    /// limits and duration. It then parents the panel under the content and starts it at minHeight
    /// if folded, otherwise at maxHeight.
    /// </summary>
    private BookmarkCategory AddCategoryToContent(proto_structs.BookmarkCategory catType, int maxHeight, int minHeight, bool folded, List<Bookmark> bookmarks, GUIAnchor parentAnchor)
    {
        var category = UnityEngine.Object.Instantiate(View.bookmarkCategoryTemp);
        category.gameObject.SetActive(true);
        category.bookmarkList.hdlItemEditClicked = OnBookmarkItemEditClicked;
        category.bookmarkList.hdlItemGotoClicked = OnBookmarkItemGotoClicked;
        category.gameObject.name = catType.ToString();
        category.bookmarkList.InitListView();
        category.hdlHeaderClicked = OnBookmarkCategoryHeaderClicked;
        category.maxHeight = maxHeight;
        category.minHeight = minHeight;
        category.folded = folded;
        category.duration = _foldDuration;
        Utils.AddChildAndReset(View.content, category.gameObject);
        var categoryAnchor = category.gameObject.GetComponent<GUIAnchor>();
        categoryAnchor.Height = folded ? minHeight : maxHeight;

        // With a parent anchor, this panel is anchored Bottom to the parent's Top, so panels chain
        // in the order they are created.
        if (parentAnchor != null)
        {
            categoryAnchor.ParentAnchor = parentAnchor;
            categoryAnchor.anchorType = GUIAnchor.AnchorType.Bottom;
            categoryAnchor.attachmentAnchorType = GUIAnchor.AnchorType.Top;
        }

        category.SetData(catType, bookmarks);
        // Dictionary.Add throws on a duplicate key, so _categories must be cleared before building
        // again, as OnBookmarksReceived does.
        _categories.Add(catType, category);
        return category;
    }

    private void OnBookmarkAdded(object param)
    {
        // A parameter that is not a Bookmark, such as null, falls back to a full rebuild.
        var bookmark = param as Bookmark;
        if (bookmark == null)
        {
            OnBookmarksReceived(param);
            return;
        }
        _categories[bookmark.category].AddBookmark(bookmark);
    }

    private void OnBookmarkUpdated(object param)
    {
        var pair = param as Tupple<Bookmark, Bookmark>;
        if (pair == null)
        {
            OnBookmarksReceived(param);
            return;
        }
        // The first item is the bookmark's old state and the second its new one. If the category
        // is unchanged the panel updates in place; otherwise the bookmark leaves the old panel and
        // joins the new one.
        if (pair.Item1.category == pair.Item2.category)
        {
            _categories[pair.Item1.category].UpdateBookmark(pair.Item2);
        }
        else
        {
            _categories[pair.Item1.category].RemoveBookmark(pair.Item1);
            _categories[pair.Item2.category].AddBookmark(pair.Item2);
        }
    }

    private void OnBookmarkRemoved(object param)
    {
        var bookmark = param as Bookmark;
        if (bookmark == null)
        {
            OnBookmarksReceived(param);
            return;
        }
        _categories[bookmark.category].RemoveBookmark(bookmark);
    }

    private void OnBookmarksReceived(object param)
    {
        if (gameObject == null)
        {
            return;
        }

        foreach (var kv in _categories)
        {
            UnityEngine.Object.Destroy(kv.Value.gameObject);
        }
        _categories.Clear();

        var favorites = App.ProxyMgr.BookmarkProxy.Favorites();
        var friends = App.ProxyMgr.BookmarkProxy.Friends();
        var enemies = App.ProxyMgr.BookmarkProxy.Enemies();

        var headerTemp = View.bookmarkCategoryTemp;
        var header = headerTemp.header;
        var headerAnchor = header.GetComponent<GUIAnchor>();
        var headerAnchorMargin = 20;
        // Folded height is the header height minus 10. The open panel gets what remains of the
        // content after a 20 margin and two folded panels. For example, a header of 60 and content
        // of 400 give a min of 50 and a max of 400 - 20 - 100 = 280.
        _minCategoryHeight = (int) (headerAnchor.Size.y) - 10;
        var contentAnchor = View.content.GetComponent<GUIAnchor>();
        _maxCategoryHeight = (int) (contentAnchor.Size.y - headerAnchorMargin - 2 * _minCategoryHeight);

        // Favorites start open and the other two folded. Friends anchor to favorites and enemies
        // to friends, so the creation order is required.
        var favorCat = AddCategoryToContent(proto_structs.BookmarkCategory.FAVOR, _maxCategoryHeight, _minCategoryHeight, false, favorites, null);
        var friendCat = AddCategoryToContent(proto_structs.BookmarkCategory.FRIEND, _maxCategoryHeight, _minCategoryHeight, true, friends, favorCat.gameObject.GetComponent<GUIAnchor>());
        var enemyCat = AddCategoryToContent(proto_structs.BookmarkCategory.ENEMY, _maxCategoryHeight, _minCategoryHeight, true, enemies, friendCat.gameObject.GetComponent<GUIAnchor>());
    }

    private void OnBookmarkCategoryHeaderClicked(proto_structs.BookmarkCategory cat)
    {
        // Clicking an already open header does nothing. The first unfolded panel found is folded,
        // which under the one-open layout from a rebuild is the panel that was open.
        if (!_categories[cat].folded) return;

        var unfoldTask = _categories[cat].Unfold();
        IEnumerator foldTask = null;
        foreach (var kv in _categories)
        {
            if (!kv.Value.folded)
            {
                foldTask = kv.Value.Fold();
                break;
            }
        }
        // The unfold and fold coroutines go into one MultiTask that the task manager executes.
        var task = new MultiTask();
        task.AddSubTask(unfoldTask);
        task.AddSubTask(foldTask);
        App.TaskMgr.Exec(task.Exec());
    }

    private void OnBookmarkItemEditClicked(Bookmark bm)
    {
        // Unlike the list dialog, this passes the bookmark alone as the edit dialog's parameter.
        App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, bm, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }

    private void OnBookmarkItemGotoClicked(Bookmark bm)
    {
        // The bookmark's coordinates are cast to int for the Coord.
        MapView.Current.MoveTo(new Coord((int)bm.x, (int)bm.y));
    }
}
