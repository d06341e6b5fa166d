/*
 * Base for dialogs: holds the id the GUI manager uses to close the dialog, and a sorting order
 * that is pushed to the GameObject whenever it is set.
 */
using UnityEngine;

/// <summary>
/// Dialog type of GUIView.
/// </summary>
public class GUIDialog : GUIView
{
    public GUIDialogId dialogId;
    public int style;

    /// <summary>
    /// Default order is 1000; reading SortingOrder returns only this cached value and does not
    /// query the GameObject.
    /// </summary>
    protected int _sortingOrder = 1000;

    public int SortingOrder
    {
        set
        {
            _sortingOrder = value;
            Utils.MatchSortingOrder(_sortingOrder, gameObject);
        }
        get
        {
            return _sortingOrder;
        }
    }

    // Close self in very simple way.
    public virtual void CloseSelf(
        GUIMgr.GUIDialogWaitOption waitOption = GUIMgr.GUIDialogWaitOption.IfFailIgnore,
        System.Action afterClose = null)
    {
        var closeRequest = new GUIMgr.GUIDialogCloseRequest();
        {
            closeRequest.dialogId = this.dialogId;
            closeRequest.waitOption = waitOption;
            closeRequest.afterClosed = afterClose;
        }

        App.GUIMgr.CloseDialog(closeRequest);
    }
}
