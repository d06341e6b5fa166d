/*
 * One collapsible section of the bookmark panel for a single category. It keeps its own bookmark
 * list and passes every add, update and removal on to its BookmarkItemList child. The header label
 * is rebuilt after each change. Fold and Unfold animate the section's height between minHeight and
 * maxHeight, and header clicks are forwarded with the category to hdlHeaderClicked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

/// <summary>
/// 面板中的一个章节
/// </summary>
public class BookmarkCategory : MonoBehaviour
{
    public delegate void OnHeaderClick(proto_structs.BookmarkCategory cat);

    public UILabel lblCategory;
    public BookmarkItemList bookmarkList;
    public GameObject header;

    private proto_structs.BookmarkCategory _category;
    /// <summary>
    /// This holds the caller's list by reference, so AddBookmark and RemoveBookmark also change the
    /// list that was passed to SetData. SetData must run before any other method uses it.
    /// </summary>
    private List<Bookmark> _bookmarks;

    /// <summary>
    /// 是否是收起状态
    /// </summary>
    public bool folded = false;

    public OnHeaderClick hdlHeaderClicked;

    public int minHeight;
    public int maxHeight;
    public float duration;

    public void SetData(proto_structs.BookmarkCategory category, List<proto_structs.Bookmark> bookmarks)
    {
        _category = category;
        _bookmarks = bookmarks;

        RefreshUI();
        bookmarkList.SetData(_bookmarks);
    }

    public void AddBookmark(proto_structs.Bookmark bookmark)
    {
        _bookmarks.Add(bookmark);

        RefreshUI();
        bookmarkList.AddBookmark(bookmark);
    }

    public void UpdateBookmark(proto_structs.Bookmark bookmark)
    {
        // Bookmarks are matched by x/y coordinates, not by id. Only category and desc are copied
        // onto the stored entry, and then the whole child list is reloaded.
        Bookmark bm = _bookmarks.Find(b => b.x == bookmark.x && b.y == bookmark.y);
        bm.category = bookmark.category;
        bm.desc = bookmark.desc;
        RefreshUI();
        bookmarkList.SetData(_bookmarks);
    }

    public void RemoveBookmark(proto_structs.Bookmark bookmark)
    {
        _bookmarks.RemoveAll(b => b.x == bookmark.x && b.y == bookmark.y);
        RefreshUI();
        bookmarkList.RmvBookmark(bookmark);
    }
       

    public void RefreshUI()
    {
        string category = string.Empty;
        if (_category== proto_structs.BookmarkCategory.FAVOR)
        {
            category = "Favorite";
        }
        else if (_category == proto_structs.BookmarkCategory.FRIEND)
        {
            category = "Friends";
        }
        else if (_category == proto_structs.BookmarkCategory.ENEMY)
        {
            category = "Enemies";
        }
        // For example, FAVOR with 3 bookmarks gives "Favorite [3]". A category other than the
        // three listed gives just " [3]".
        category = category + " [" + _bookmarks.Count + "]";
        lblCategory.text = category;
    }

    public IEnumerator Fold()
    {
        folded = true;
        // Fold and Unfold set folded before the resize starts, so the flag shows the target state
        // during the animation. Both must be driven as coroutines.
        yield return ResizeHeightCoroutine(duration, maxHeight, minHeight);
    }

    public IEnumerator Unfold()
    {
        folded = false;
        yield return ResizeHeightCoroutine(duration, minHeight, maxHeight);
    }

    IEnumerator ResizeHeightCoroutine(float duration, int from, int to)
    {
        GUIAnchor layout = GetComponent<GUIAnchor>();
        Vector2 fromSize = new Vector2(layout.Width, from);
        Vector2 toSize = new Vector2(layout.Width, to);
        GUIAnchorScaleAnimation anim = new GUIAnchorScaleAnimation(layout, fromSize, toSize, duration);
        anim.easeType = GoEaseType.Linear;
        // Width stays fixed and only the height animates, linearly. GUIMgr keeps mouse input
        // disabled while the animation runs.
        yield return App.GUIMgr.ExecMouseDisabledTask(anim.DoAnimation());
    }

    public void OnHeaderClicked()
    {
        if (hdlHeaderClicked != null)
        {
            hdlHeaderClicked(_category);
        }
    }
    
}
