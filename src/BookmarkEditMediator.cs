/*
 * Mediator for the bookmark edit view. OnOpen attaches the add, update and remove handlers, then
 * fills the view from one of three inputs: a Bookmark, a Coord, or an object array holding an edit
 * mode and a Bookmark. Each handler sends the change through BookmarkProxy, shows a toaster when
 * the request's callback runs, and closes the view.
 */
using System;
using UnityEngine;
using proto_structs;

public class BookmarkEditMediator : Mediator<BookmarkEditView> {

    private BookmarkProxy.BookMarkEditMode editMode;

    public override void OnOpen(object param) {
        View.addHandler = OnAdd;
        View.updateHandler = OnUpdate;
        View.removeHandler = OnRmv;

        View.Init();
        //入口1 Coord
        //入口2 Bookmark
        if (param is Bookmark) {
            Bookmark mark = param as Bookmark;
            View.SetData(mark);

        } else if (param is Coord) {
            Coord coord = (Coord)param;
            View.SetData(coord);

        } else if (param is object[]) {
            object[] objParams = param as object[];

            // The array form needs the mode first, stored as an int, and the bookmark second.
            // Fewer than two entries logs an error and leaves the view initialised but unfilled.
            if (objParams == null || objParams.Length < 2) {
                DebugLogger.LogError("Error param !!!");
                return;
            }

            editMode = (BookmarkProxy.BookMarkEditMode)(int)objParams[0];
            Bookmark mark = objParams[1] as Bookmark;
            View.SetData(mark, editMode);
        }
    }

    public void OnAdd(Bookmark bm) {
        App.ProxyMgr.BookmarkProxy.CreateBookmark(bm, () => {
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.bookmark_save"));
        });

        // The view closes right away and does not wait for the callback that shows the toaster.
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }


    public void OnUpdate(Bookmark bm) {
        //数据库中的数据
        Bookmark oldBm = App.ProxyMgr.BookmarkProxy.GetBookMarkData(bm.id);
        // A request is sent only when a stored copy exists and IsChanged reports a difference. The
        // local copy is overwritten through RawUpdateBookMark only inside the request's callback.
        if (oldBm != null && BookmarkProxy.IsChanged(bm, oldBm)) {
            App.ProxyMgr.BookmarkProxy.UpdateBookmark(bm, () => {
                App.ProxyMgr.BookmarkProxy.RawUpdateBookMark(bm);
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.bookmark_change"));
            });
        }

        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
    }

    public void OnRmv(Bookmark bm) {
       
        string rmvMsg = string.Empty;

        rmvMsg = DI18n.T("dialog.bookmark.delete"); ;

        // Deletion first goes through a DoubleConfirm dialog. The delete request and the closing
        // of this view run only when that action is invoked.
        Tupple<string, Action> tuple = new Tupple<string, Action>(rmvMsg, new Action(() => {

            App.ProxyMgr.BookmarkProxy.RmBookmark(bm, () => {
                App.ProxyMgr.BookmarkProxy.RawDeleteBookMark(bm.id);
                App.GUIMgr.ShowTextToaster(DI18n.T("toaster.bookmark_delete"));
            });

            View.CloseSelf(GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        }));

        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, tuple, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }
}
