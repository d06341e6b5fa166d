/*
 * Frame that hosts a dialog's content view under Content and sizes its own layout from that
 * content's GUIAnchor. Subclasses override the empty hooks for attach steps, opening and closing
 * coroutines, close button hiding and style updates.
 */
using UnityEngine;
using System.Collections;

public class GUIDialogTemplate : GUIView
{
    public Transform Content;
    public GUIAnchor layout;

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

    public void AttachContent(GameObject contentView) {
        Utils.AddChildAndReset(Content.gameObject, contentView);

        // Content without a GUIAnchor leaves the layout size and content position untouched here.
        var anchor = contentView.GetComponent<GUIAnchor>();
        if (anchor != null) {
            Utils.GetLayoutFromGUIView(this).Size = anchor.Size;
            // Keeps the current z; x and y come from the anchor position.
            contentView.transform.localPosition = new Vector3(
                        anchor.position.x, anchor.position.y,
                        contentView.transform.localPosition.z);
        }
    }

    public void UpdateContentSize() {
        // Expects AttachContent to have run: it reads the first child of Content, and GetChild
        // throws if there is none.
        var contentView = Content.GetChild(0);
        var anchor = contentView.GetComponent<GUIAnchor>();
        if (anchor != null) {
            Utils.GetLayoutFromGUIView(this).Size = anchor.Size;
        }
    }

    public virtual void BeforeAttachToUITree() {

    }

    public virtual void AfterAttachToUITree() {
    }

    public virtual IEnumerator OpeningAnimation() {
        yield break;
    }
    
    public virtual IEnumerator ClosingAnimation() {
        yield break;
    }

    public virtual void HideCloseButton() {

    }

    public virtual void UpdateStyle(int style) {

    }
}
