using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The bottom console of the main chrome: the march team slots (navMenu) and the mail and report
/// buttons. A button unfolds the console over the other menus with the mailbox or the report box
/// attached to its content; OnExpandClick folds it back (or unfolds the mailbox when folded).
/// </summary>
public class ConsoleMenu : ChromeIconsMenu
{
    public ConsoleNavigationMenu navMenu;
    public ConsoleMenuButton btnMail;
    public ConsoleMenuButton btnReport;
    public GameObject expandedContent;

    public Action<GUIViewId> hdlExpanded;
    public Action hdlFolded;

    bool _folded = true;
    bool _switching;
    GUIViewId _expandedViewId = GUIViewId.None;

    public bool Folded { get { return _folded; } }
    public GUIViewId ExpandedViewId { get { return _expandedViewId; } }

    void Awake()
    {
        UIEventListener.Get(btnMail.sprBackground.gameObject).onClick = go => OnMailClick();
        UIEventListener.Get(btnReport.sprBackground.gameObject).onClick = go => OnReportClick();
    }

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        Utils.SetActive(expandedContent, false);
    }

    protected override GameObject GetContent()
    {
        return subViewContent != null ? subViewContent : expandedContent;
    }

    public void OnMailClick()
    {
        Expand(GUIViewId.MailboxView);
    }

    public void OnReportClick()
    {
        Expand(GUIViewId.ReportboxView);
    }

    /// <summary>
    /// Folds an unfolded console; a folded one unfolds on the mailbox.
    /// </summary>
    public void OnExpandClick()
    {
        if (_folded)
        {
            Expand(GUIViewId.MailboxView);
        }
        else
        {
            Fold();
        }
    }

    /// <summary>
    /// Unfolds the console on viewId; when it is already unfolded on another view it switches to
    /// it, and on the same view it folds.
    /// </summary>
    public void Expand(GUIViewId viewId)
    {
        if (_switching)
        {
            return;
        }
        if (!_folded)
        {
            if (_expandedViewId == viewId)
            {
                Fold();
            }
            else
            {
                _expandedViewId = viewId;
                SwitchView(viewId, false);
            }
            return;
        }
        _folded = false;
        _expandedViewId = viewId;
        Utils.SetActive(expandedContent, true);
        var mainChrome = _parent as MainChrome;
        if (mainChrome != null)
        {
            mainChrome.HideExcept(typeof(ConsoleMenu));
        }
        App.TaskMgr.Exec(ExpandCo(viewId));
        if (hdlExpanded != null)
        {
            hdlExpanded(viewId);
        }
    }

    IEnumerator ExpandCo(GUIViewId viewId)
    {
        _switching = true;
        yield return App.GUIMgr.RmvAllSubviewsCoroutine(this);
        yield return AttachGUIView(viewId, false);
        _switching = false;
    }

    public void Fold()
    {
        if (_folded)
        {
            return;
        }
        _folded = true;
        _expandedViewId = GUIViewId.None;
        App.TaskMgr.Exec(FoldCo());
        var mainChrome = _parent as MainChrome;
        if (mainChrome != null)
        {
            mainChrome.ResumeFromHide();
        }
        if (hdlFolded != null)
        {
            hdlFolded();
        }
    }

    IEnumerator FoldCo()
    {
        _switching = true;
        yield return DettachGUIView();
        Utils.SetActive(expandedContent, false);
        _switching = false;
    }
}
