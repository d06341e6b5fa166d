using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every screen piece that GUIMgr opens: dialogs, templates, chrome menus and the views
/// added into them as subviews. A view keeps the subviews GUIMgr added into it, so they can be
/// found by id and removed before the view itself goes. Its layout is the GUIAnchor on its object
/// (Utils.GetLayoutFromGUIView).
/// </summary>
[RequireComponent(typeof(GUIAnchor))]
public class GUIView : MonoBehaviour
{
    /// <summary>
    /// The id GUIMgr registered the view under; set when it is added as a subview.
    /// </summary>
    public GUIViewId viewId;

    /// <summary>
    /// Subviews in the order they were added.
    /// </summary>
    protected List<GUIView> _children = new List<GUIView>();

    public List<GUIView> ChildrenViews
    {
        get { return _children; }
    }

    public void AddSubView(GUIView child)
    {
        if (child != null && !_children.Contains(child))
        {
            _children.Add(child);
        }
    }

    public void RmSubView(GUIView child)
    {
        _children.Remove(child);
    }

    /// <summary>
    /// Runs before GUIMgr removes this view from its parent; subclasses wait here for their own
    /// animations to stop.
    /// </summary>
    public virtual IEnumerator BeforeRemove()
    {
        yield break;
    }
}
