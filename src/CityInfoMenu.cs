using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The chrome menu that shows the info view of a tapped city, building or map tile together with
/// its action buttons. Open(task, args) takes the view id in args[0] and hands all args to the
/// view's mediator; the view (an ICityInfoView) gives the button template and the object the
/// buttons go under, and its mediator sets the buttons with SetAllMenuItemInfos.
/// </summary>
public class CityInfoMenu : ChromeIconsMenu
{
    public class CityInfoMenuItemInfo
    {
        public string menuKey;
        public string iconName;
        public UIAtlas atlas;
        public System.Action clickHandler;
        /// <summary>
        /// The FTE trigger the button is registered under; empty for none.
        /// </summary>
        public string triggerName;
        public bool isEnabled;
        /// <summary>
        /// Run when the button is clicked while disabled, after the hint is shown.
        /// </summary>
        public System.Action disabledHandler;
        /// <summary>
        /// Why the button is disabled; shown when it is clicked.
        /// </summary>
        public string hint;
        public string costSprite;
        /// <summary>
        /// A line under the button, such as a march time.
        /// </summary>
        public string menuDesc;
        /// <summary>
        /// The cost shown on the button; zero shows none.
        /// </summary>
        public int costValue;

        public CityInfoMenuItemInfo(string menuKey, string iconName, UIAtlas atlas, System.Action clickHandler,
            string triggerName = null, bool isEnabled = true, System.Action disabledHandler = null, string hint = "",
            string costSprite = null)
        {
            this.menuKey = menuKey;
            this.iconName = iconName;
            this.atlas = atlas;
            this.clickHandler = clickHandler;
            this.triggerName = triggerName;
            this.isEnabled = isEnabled;
            this.disabledHandler = disabledHandler;
            this.hint = hint;
            this.costSprite = costSprite;
        }
    }

    /// <summary>
    /// The gap between two buttons.
    /// </summary>
    public float menuInterval = 10f;

    private bool _opening;
    private bool _closing;
    private List<CityInfoMenuItem> _items = new List<CityInfoMenuItem>();

    public bool Opening
    {
        get { return _opening; }
    }

    public bool Closing
    {
        get { return _closing; }
    }

    private ICityInfoView CurrentView
    {
        get { return _children.Count > 0 ? _children[_children.Count - 1] as ICityInfoView : null; }
    }

    public IEnumerator Open(UIAnimTask task, params object[] args)
    {
        _opening = true;
        _closing = false;
        yield return RemoveView();

        GUIViewId viewId = (GUIViewId)args[0];
        GameObject content = GetContent();
        yield return App.GUIMgr.AddSubviewCoroutine(this, content, viewId, Vector3.zero, null, args);
        if (_children.Count > 0)
        {
            _subView = _children[_children.Count - 1];
            subViewID = viewId;
            GUIAnchor childLayout = Utils.GetLayoutFromGUIView(_subView);
            GUIAnchor contentLayout = content.GetComponent<GUIAnchor>();
            if (childLayout != null && contentLayout != null)
            {
                childLayout.Position = GetPosition();
                childLayout.ParentAnchor = contentLayout;
            }
        }

        ICityInfoView view = CurrentView;
        if (view != null)
        {
            yield return view.LoadSubBuildingInfoViewCor();
            view.AfterOpening(MenuAnchor(view), _items.Count);
        }

        yield return OpeningAnimation();
        _opened = true;
        _opening = false;
    }

    public IEnumerator Close(UIAnimTask task)
    {
        _closing = true;
        _opening = false;
        yield return ClosingAnimation();
        yield return RemoveView();
        _opened = false;
        _closing = false;
    }

    /// <summary>
    /// An opening cut short; the next Open or Close clears what it left.
    /// </summary>
    public IEnumerator InterruptOpenCo()
    {
        _opening = false;
        yield break;
    }

    /// <summary>
    /// A closing cut short still ends closed.
    /// </summary>
    public IEnumerator InterruptCloseCo()
    {
        yield return RemoveView();
        _opened = false;
        _closing = false;
    }

    /// <summary>
    /// Replaces the buttons of the current view with one per info, laid out top down.
    /// </summary>
    public void SetAllMenuItemInfos(List<CityInfoMenuItemInfo> infos)
    {
        ClearItems();
        ICityInfoView view = CurrentView;
        if (view == null)
        {
            return;
        }
        GameObject template = view.GetMenuItemTemplate() is Component
            ? ((Component)view.GetMenuItemTemplate()).gameObject
            : view.GetMenuItemTemplate() as GameObject;
        GameObject menuGo = view.GetMenuGo();
        if (template == null || menuGo == null)
        {
            return;
        }
        template.SetActive(false);
        float y = 0f;
        foreach (CityInfoMenuItemInfo info in infos)
        {
            GameObject go = Object.Instantiate(template) as GameObject;
            // Named after its key, so each button can be told apart.
            go.name = info.menuKey;
            Utils.AddChildAndReset(menuGo, go);
            go.SetActive(true);
            CityInfoMenuItem item = go.GetComponent<CityInfoMenuItem>();
            item.SetData(info);
            GUIAnchor anchor = go.GetComponent<GUIAnchor>();
            if (anchor != null)
            {
                anchor.Position = new Vector2(anchor.Position.x, y);
            }
            else
            {
                go.transform.localPosition = new Vector3(0f, y, 0f);
            }
            y -= item.Height + menuInterval;
            _items.Add(item);
        }
    }

    /// <summary>
    /// Shows the changed info on the button made from it.
    /// </summary>
    public void UpdateOneMenuItemInfo(CityInfoMenuItemInfo info)
    {
        foreach (CityInfoMenuItem item in _items)
        {
            if (item != null && item.Info == info)
            {
                item.SetData(info);
            }
        }
    }

    /// <summary>
    /// The anchor of the buttons' region, which the view lays its own labels against.
    /// </summary>
    private static GUIAnchor MenuAnchor(ICityInfoView view)
    {
        GameObject menuGo = view.GetMenuGo();
        if (menuGo == null)
        {
            return null;
        }
        GUIAnchor anchor = menuGo.GetComponent<GUIAnchor>();
        if (anchor == null)
        {
            anchor = menuGo.AddComponent<GUIAnchor>();
        }
        return anchor;
    }

    private void ClearItems()
    {
        foreach (CityInfoMenuItem item in _items)
        {
            if (item != null)
            {
                Object.Destroy(item.gameObject);
            }
        }
        _items.Clear();
    }

    private IEnumerator RemoveView()
    {
        ClearItems();
        yield return App.GUIMgr.RmvAllSubviewsCoroutine(this);
        GameObject content = GetContent();
        if (content != null)
        {
            // A view whose adding was cut short has no mediator and is not among the children.
            Utils.DestroyAllChildren(content);
            while (content.transform.childCount > 0)
            {
                yield return null;
            }
        }
        _subView = null;
    }
}
