/*
 * Shows a bookmark dialog with a coordinate entry, a go-to button, four category toggles that show
 * counts, and a scrolling list of the selected category's bookmarks. Init fills the labels, toggle
 * data and input handlers, then connects the list view callbacks. SetData later swaps in the four
 * lists, updates the toggle counts and calls Refresh. Every list callback reads currPageType, so
 * switching category only needs a new page value and a reload. Rows are recycled through a queue,
 * and both go-to paths clamp coordinates to 0..511 before moving the map and closing the dialog.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class BookmarkListDialog : GUIDialog
{
    public UILabel lbtitle;
    public UIInput inputX;
    public UIInput inputY;
    public BookMarkListItem catetoryAll;
    public BookMarkListItem catetoryEnemy;
    public BookMarkListItem catetoryFriend;
    public BookMarkListItem catetoryFavor;
    public ListView bookMarkList;
    public GameObject bookmarkTipItemTemp;
    public GameObject btnGoto;
    public UILabel lbBtnGoto;
    public UILabel lbNoBookMark;
    /// <summary>
    /// Same height returned for every row by getItemHeightHandler.
    /// </summary>
    public float listItemHeight = 150;

    /// <summary>
    /// Replaced as a whole by SetData with the caller's list references; until then all four are
    /// empty, so every count is 0.
    /// </summary>
    private List<Bookmark> allList = new List<Bookmark>();
    private List<Bookmark> friendList = new List<Bookmark>();
    private List<Bookmark> enemyList = new List<Bookmark>();
    private List<Bookmark> favorList = new List<Bookmark>();
    /// <summary>
    /// Starts at ALL, the enum's first member, and picks which list GetItemCount and
    /// GetCurrDataList read.
    /// </summary>
    private BookmarkListMediator.BookMarkCatetoryPage currPageType;
    /// <summary>
    /// Hidden rows handed back by the list view; getItemHandler takes from here before cloning the
    /// template.
    /// </summary>
    private Queue<GameObject> objPool = new Queue<GameObject>();

    public void Init(int x,int y)
    {
        lbBtnGoto.text = DI18n.T("button.go_to");
        lbtitle.text = DI18n.T("button.bookmark");
        lbNoBookMark.text = DI18n.T("dialog.bookmark.list_empty");
        var allBookmark = new BookMarkListItemData();
        allBookmark.name = DI18n.T("dialog.bookmark.type.all");
        allBookmark.num = 0;
        // The identify values 0..3 follow the order of BookMarkCatetoryPage (ALL, Enemy, Friend,
        // Favor), because OnTglChange casts identify straight to that enum.
        allBookmark.identify = 0;
        var enemyBookmark = new BookMarkListItemData();
        enemyBookmark.name = DI18n.T("dialog.bookmark.type.enemy");
        enemyBookmark.num = 0;
        enemyBookmark.identify = 1;
        var friendBookmark = new BookMarkListItemData();
        friendBookmark.name = DI18n.T("dialog.bookmark.type.friend");
        friendBookmark.num = 0;
        friendBookmark.identify = 2;
        var favorBookmark = new BookMarkListItemData();
        favorBookmark.name = DI18n.T("dialog.bookmark.type.neutral");
        favorBookmark.num = 0;
        favorBookmark.identify = 3;
        catetoryAll.SetData(allBookmark);
        catetoryEnemy.SetData(enemyBookmark);
        catetoryFriend.SetData(friendBookmark);
        catetoryFavor.SetData(favorBookmark);
        catetoryAll.tglChangeHandler = OnTglChange;
        catetoryEnemy.tglChangeHandler = OnTglChange;
        catetoryFriend.tglChangeHandler = OnTglChange;
        catetoryFavor.tglChangeHandler = OnTglChange;
        // The inputs are filled before the onChange handlers are attached, so these assignments do
        // not pass through ValidInput.
        inputX.value = x.ToString();
        inputY.value = y.ToString();
        EventDelegate.Add(inputX.onChange, OnCoordInputChange);
        EventDelegate.Add(inputY.onChange, OnCoordInputChange);
        UIEventListener.Get(btnGoto).onClick = OnBtnGotoClick;
        InitListView();
    }

    void InitListView()
    {
        bookMarkList.getItemCountHandler = GetItemCount;
        // Returned rows are hidden and queued rather than destroyed, so scrolling reuses them.
        bookMarkList.returnItemHandler = (item, index) =>
        {
            item.SetActive(false);
            objPool.Enqueue(item);
        };
        bookMarkList.getItemHandler = (index) =>
        {
            GameObject item = null;
            // An empty pool clones the template; otherwise a queued row is reused. Either way the
            // row is reactivated.
            if (objPool.Count <= 0)
            {
                item = Instantiate(bookmarkTipItemTemp);
            }
            else
            {
                item = objPool.Dequeue();
            }
            item.SetActive(true);
            return item;
        };
        bookMarkList.updateItemDataHandler = (item, index) =>
        {
            // The row index is looked up in the current page's list on each bind. The goto and
            // edit handlers are set again each time because a pooled row may come from an earlier
            // bind.
            var usedList = GetCurrDataList();
            var bookmark = usedList[index];
            var tipInfo = item.GetComponent<BookmarkTipInfo>();
            tipInfo.gotoHandler = Goto;
            tipInfo.editHandler = EditHandler;
            tipInfo.SetData(bookmark);
        };
        bookMarkList.getItemHeightHandler = (index) =>
        {
            return listItemHeight;
        };
    }

    /// <summary>
    /// Must agree with GetCurrDataList. An unknown page gives a count of 0 here and a new empty
    /// list there, so the list shows nothing.
    /// </summary>
    int GetItemCount()
    {
        switch (currPageType)
        {
            case BookmarkListMediator.BookMarkCatetoryPage.ALL:
                return allList.Count;
            case BookmarkListMediator.BookMarkCatetoryPage.Enemy:
                return enemyList.Count;
            case BookmarkListMediator.BookMarkCatetoryPage.Friend:
                return friendList.Count;
            case BookmarkListMediator.BookMarkCatetoryPage.Favor:
                return favorList.Count;
            default:
                return 0;
        }
    }

    List<Bookmark> GetCurrDataList()
    {
        switch (currPageType)
        {
            case BookmarkListMediator.BookMarkCatetoryPage.ALL:
                return allList;
            case BookmarkListMediator.BookMarkCatetoryPage.Enemy:
                return enemyList;
            case BookmarkListMediator.BookMarkCatetoryPage.Friend:
                return friendList;
            case BookmarkListMediator.BookMarkCatetoryPage.Favor:
                return favorList;
            default:
                return new List<Bookmark>();
        }
    }

    /// <summary>
    /// Shows the empty label when the current page has no items, reloads the rows and scrolls back
    /// to the top unless resetPosition is false.
    /// </summary>
    public void Refresh(bool resetPosition = true)
    {
        var len = GetItemCount();
        lbNoBookMark.gameObject.SetActive(len <= 0);
        bookMarkList.ReloadData();
        if (resetPosition) bookMarkList.ResetPosition();
    }

    public void OnTglChange(int identify)
    {
        // Casting the toggle identify value to the page enum; picking the current page again is
        // ignored, so the list is neither reloaded nor scrolled.
        var identity = (BookmarkListMediator.BookMarkCatetoryPage) identify;
        if (identity != currPageType)
        {
            currPageType = identity;
            Refresh();
        }
    }

    /// <summary>
    /// The lists are kept by reference, so the dialog shows whatever the caller's lists hold at the
    /// next reload. Each list's Count feeds its toggle's number.
    /// </summary>
    public void SetData(List<Bookmark> allList, List<Bookmark> enemyList, List<Bookmark> friendList, List<Bookmark> favorList,bool resetPosition = true)
    {
        this.allList = allList;
        this.favorList = favorList;
        this.friendList = friendList;
        this.enemyList = enemyList;

        catetoryAll.SetNum(allList.Count);
        catetoryEnemy.SetNum(enemyList.Count);
        catetoryFriend.SetNum(friendList.Count);
        catetoryFavor.SetNum(favorList.Count);

        Refresh(resetPosition);
    }

    /// <summary>
    /// Parses the field, clamps it to 0..511 and writes the normalized text back. A failed parse
    /// leaves num at 0. For example, "600" becomes 511, "-3" becomes 0 and "abc" becomes 0.
    /// </summary>
    int ValidInput(UIInput input)
    {
        var num = 0;
        if(int.TryParse(input.value, out num))
        {
            num = Mathf.Clamp(num, 0, 511);
        }
        input.value = num.ToString();
        return num;
    }

    void OnBtnGotoClick(GameObject go)
    {
        var X = ValidInput(inputX);
        var Y = ValidInput(inputY);
        // With no current map view nothing happens, and the dialog stays open.
        if (MapView.Current)
        {
            Coord mapPos = new Coord(X, Y);
            // At Lod1 the map switches to Lod0 centred on the coordinate; otherwise it pans there.
            // In both cases the tile is highlighted.
            if(MapView.Current.State == MapView.LodState.Lod1)
            {
                MapView.Current.SwithToLod0ByCoord(mapPos);
            }
            else
            {
                MapView.Current.GoTo(mapPos);
            }
            MapView.Current.ShowHighLight(mapPos);
            CloseSelf();
        }
    }

    /// <summary>
    /// Runs on every edit, so the text is rewritten as the user types. Typing "5110" becomes "511",
    /// and clearing the field becomes "0".
    /// </summary>
    void OnCoordInputChange()
    {
        ValidInput(inputX);
        ValidInput(inputY);
    }

    /// <summary>
    /// Row callback for a bookmark's go-to button. It clamps to the same 0..511 range as
    /// ValidInput, then navigates like OnBtnGotoClick.
    /// </summary>
    void Goto(int x,int y)
    {
        if (x >= 512) x = 511;
        if (y >= 512) y = 511;
        if (x < 0) x = 0;
        if (y < 0) y = 0;        

        if (MapView.Current)
        {
            Coord mapPos = new Coord(x, y);
            if(MapView.Current.State == MapView.LodState.Lod1)
            {
                MapView.Current.SwithToLod0ByCoord(mapPos);
            }
            else
            {
                MapView.Current.GoTo(mapPos);
            }
            MapView.Current.ShowHighLight(mapPos);
            CloseSelf();
        }
    }

    void EditHandler(Bookmark bookmark)
    {
        // Opens the edit dialog with an object array holding the Edit mode and the bookmark.
        App.GUIMgr.OpenDialog(GUIDialogId.BookmarkEdit, new object[] { BookmarkProxy.BookMarkEditMode.Edit, bookmark }, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }
}
