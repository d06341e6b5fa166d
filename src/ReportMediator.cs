/*
 * OnOpen loads the shared coordinate model and shows the first report. ShowReport either requests
 * missing content, which OnReportContentReceived picks up, or runs ShowReportCo. That coroutine
 * swaps in the subview the mail type needs and hands it the report through SetReportData. The
 * last, next and delete buttons move _mailVO by its index in _mailList; NextReport can append the
 * next page first. OnRemove unloads the model under the same key it was loaded with.
 */
using System.Collections;
using UnityEngine;
using proto_structs;

/// <summary>
/// Report dialog: shows one report of a loaded page list in the report view its mail type needs
/// (a subview of the dialog), steps to the previous and next report, and deletes it. A report
/// whose content is not stored yet is fetched first.
/// </summary>
public class ReportMediator : Mediator<ReportDialog>
{
    const string COORD_MODEL_PREFAB = "BattleReportCoord";

    MailList _mailList;
    MailVo _mailVO;
    GameObject _coordModel;
    /// <summary>
    /// Which report subview is present, so a report of the same type reuses it instead of
    /// rebuilding it.
    /// </summary>
    GUIViewId _shownViewId = GUIViewId.None;
    /// <summary>
    /// Set while a coroutine is removing or adding subviews; a second ShowReportCo waits on it.
    /// </summary>
    bool _switching;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.ReportContentReceived, OnReportContentReceived);
        UIEventListener.Get(View.btnLast.gameObject).onClick += LastReport;
        UIEventListener.Get(View.btnNext.gameObject).onClick += NextReport;
        UIEventListener.Get(View.btnRemove.gameObject).onClick += Delete;
    }

    public override void OnOpen(object param)
    {
        // param is the page list and the id of the report to show, as the report box sends it.
        var p = param as Tupple<MailList, string>;
        _mailList = p.Item1;
        _mailVO = _mailList.GetMailVoById(p.Item2);
        // One model, loaded synchronously, shared by every report subview through SetCoordModel.
        _coordModel = App.ResMgr.LoadSync<GameObject>(COORD_MODEL_PREFAB);

        View.Init();
        ShowReport();
    }

    public override void OnRemove()
    {
        if (_coordModel != null)
        {
            App.ResMgr.Unload(COORD_MODEL_PREFAB, typeof(GameObject));
            _coordModel = null;
        }
        base.OnRemove();
    }

    /// <summary>
    /// Mail types not listed map to None. ShowReportCo then removes any subview and shows nothing.
    /// </summary>
    public static GUIViewId GetReportViewId(MailType mailType)
    {
        switch (mailType)
        {
            case MailType.PVP_BATTLE_REPORT:
            case MailType.PVE_BATTLE_REPORT:
                return GUIViewId.BattleReportView;
            case MailType.SPY_MAIL:
                return GUIViewId.SpyReportView;
            case MailType.SPYED_MAIL:
                return GUIViewId.SpiedReportView;
            case MailType.GATHER_REPORT:
                return GUIViewId.ResourceReportView;
            case MailType.TRANSPORT_REPORT:
                return GUIViewId.TransportReportView;
            case MailType.REINFORCE:
                return GUIViewId.ReinforceReportView;
            case MailType.TREASURE_REPORT:
                return GUIViewId.TreasureReportView;
            case MailType.TRANS_TROOP_REPORT:
                return GUIViewId.TransportArmyView;
            default:
                return GUIViewId.None;
        }
    }

    void UpdateBtnState()
    {
        int index = _mailList.GetMailIndexById(_mailVO.id);
        bool hasLast = index > 0;
        // Next stays on past the last loaded report while pages remain. For example, at index 19
        // of 20 on page 1 of 3, next is enabled and NextReport loads page 2.
        bool hasNext = _mailList.currentPage < _mailList.totalPage || index < _mailList.GetCount() - 1;
        View.btnLast.isEnabled = hasLast;
        View.btnNext.isEnabled = hasNext;
        View.arrowLast.color = hasLast ? View.btnEnableColor : Color.grey;
        View.arrowNext.color = hasNext ? View.btnEnableColor : Color.grey;
    }

    void ShowReport()
    {
        UpdateBtnState();
        // Buttons are already updated; the view is filled when the requested content arrives.
        if (_mailVO.ReportContent == null)
        {
            App.ProxyMgr.MailProxy.GetReportContent(_mailVO.id);
            return;
        }
        App.TaskMgr.Exec(ShowReportCo(_mailVO));
    }

    void OnReportContentReceived(object param)
    {
        // A reply for a report left before it came stays off the report shown now.
        var rp = param as RpReportContent;
        var content = rp.reportContent;
        // The reply is dropped when it has no content, when the shown report already has content,
        // or when its id is not the shown report's.
        if (content == null || _mailVO == null || _mailVO.ReportContent != null || rp.reportNotificationId != _mailVO.id)
        {
            return;
        }
        _mailVO.ReportContent = content;
        App.TaskMgr.Exec(ShowReportCo(_mailVO));
    }

    IEnumerator ShowReportCo(MailVo vo)
    {
        while (_switching)
        {
            yield return null;
        }
        _switching = true;
        GUIViewId viewId = GetReportViewId(vo.mailType);
        // Subviews are removed only when the needed view type differs from the shown one.
        if (_shownViewId != viewId && View.ChildrenViews.Count > 0)
        {
            yield return App.GUIMgr.RmvAllSubviewsCoroutine(View);
        }
        if (viewId == GUIViewId.None)
        {
            _shownViewId = viewId;
            _switching = false;
            yield break;
        }
        // Adds the subview when none is left, either after the removal above or on the first
        // report.
        if (View.ChildrenViews.Count == 0)
        {
            yield return App.GUIMgr.AddSubviewCoroutine(View, View.gameObject, viewId, Vector3.zero, null);
            _shownViewId = viewId;
        }
        // The subview is in place: the switch ends before the view takes the data.
        _switching = false;
        // Checked again because the dialog can close during the yields.
        if (View != null && View.ChildrenViews.Count > 0)
        {
            SetReportData(View.ChildrenViews[0].gameObject, vo);
        }
    }

    /// <summary>
    /// Tries each report mediator in turn; the first found gets the coordinate model and then the
    /// data. A subview with none of them is left untouched.
    /// </summary>
    void SetReportData(GameObject go, MailVo vo)
    {
        var battle = go.GetComponent<BattleReportMediator>();
        if (battle != null) { battle.SetCoordModel(_coordModel); battle.SetData(vo); return; }
        var spy = go.GetComponent<SpyReportMediator>();
        if (spy != null) { spy.SetCoordModel(_coordModel); spy.SetData(vo); return; }
        var spied = go.GetComponent<SpiedReportMediator>();
        if (spied != null) { spied.SetCoordModel(_coordModel); spied.SetData(vo); return; }
        var resource = go.GetComponent<ResourceReportMediator>();
        if (resource != null) { resource.SetCoordModel(_coordModel); resource.SetData(vo); return; }
        var transport = go.GetComponent<TransportReportMediator>();
        if (transport != null) { transport.SetCoordModel(_coordModel); transport.SetData(vo); return; }
        var reinforce = go.GetComponent<ReinforceReportMediator>();
        if (reinforce != null) { reinforce.SetCoordModel(_coordModel); reinforce.SetData(vo); return; }
        var treasure = go.GetComponent<TreasureReportMediator>();
        if (treasure != null) { treasure.SetCoordModel(_coordModel); treasure.SetData(vo); return; }
        var army = go.GetComponent<TransportArmyReportMediator>();
        if (army != null) { army.SetCoordModel(_coordModel); army.SetData(vo); }
    }

    void ShowMail(int index)
    {
        // The report moved to is marked read through a one-item bulk read.
        _mailVO = _mailList.GetMailVoByIndex(index);
        var tl = new System.Collections.Generic.List<MailVo>();
        tl.Add(_mailVO);
        App.ProxyMgr.MailProxy.BulkReadMails(tl);
        ShowReport();
    }

    /// <summary>
    /// The newer report: the list is newest first, so one index up.
    /// </summary>
    void LastReport(GameObject go)
    {
        int idx = _mailList.GetMailIndexById(_mailVO.id);
        if (idx > 0)
        {
            ShowMail(idx - 1);
        }
    }

    /// <summary>
    /// The older report, loading the next page when this one is the last loaded.
    /// </summary>
    void NextReport(GameObject go)
    {
        int idx = _mailList.GetMailIndexById(_mailVO.id);
        if (idx == -1)
        {
            return;
        }
        // Past the last loaded report with pages left: the next page is appended and the paging
        // fields advance, with totalPage taken from the page just loaded.
        int nextIdx = idx + 1;
        if (nextIdx >= _mailList.GetCount() && _mailList.currentPage < _mailList.totalPage)
        {
            MailList page = App.ProxyMgr.MailProxy.SelectTotalMessageByTypeAndPage(MailCategory.MAIL_CATEGORY_REPORTS, _mailList.currentPage + 1);
            _mailList.AddData(page);
            _mailList.currentPage++;
            _mailList.totalPage = page.totalPage;
        }
        // If the page added nothing, the index is still out of range and the report stays as it
        // is.
        if (nextIdx < _mailList.GetCount())
        {
            ShowMail(nextIdx);
        }
    }

    void Delete(GameObject go)
    {
        // A report that cannot be deleted only shows the unreceived-attachment notice; a deleted
        // one closes the dialog once the proxy calls back.
        if (_mailVO.CanBeDeleted())
        {
            App.ProxyMgr.MailProxy.DeleteMail(_mailVO.id, () =>
            {
                View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
            });
        }
        else
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.attachment_not_received"), null);
        }
    }
}
