/*
 * Drives the report mailbox view. It loads report pages one at a time into an accumulated MailList
 * and passes the list to the view. It handles edit mode, where toggled items are collected for
 * deletion, and opens a report dialog when an item is read. A MailDeleted event that arrives while
 * the view is inactive sets a flag. The next return from a report then reloads the list from the
 * first page instead of only refreshing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class ReportboxMediator : Mediator<ReportboxView>
{
	/// <summary>
	/// Set by a delete event that arrives while the view is inactive; checked and cleared after a
	/// report dialog closes.
	/// </summary>
	private bool mHasDeleteMailWhenHide;

	/// <summary>
	/// Pages loaded so far. Setting it to null makes the next RequestNewReports start again from an
	/// empty list.
	/// </summary>
	private MailList _mailList = new MailList();

	public ReportboxMediator()
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
		AddListeners();
	}

	/// <summary>
	/// 请求邮件列表并显示
	/// </summary>
	public override void OnOpen(object param)
	{
		View.Init();
		RequestNewReports();
	}

	private void AddListeners()
	{
		View.readHandler = ReadThisMail;
		View.requestNewReportHandler = RequestNewReports;
        View.prepare2deleteHandler = Add2Prepare2Delete;
        UIEventListener.Get(View.btnEdit.gameObject).onClick += Switch2EditIn;
        UIEventListener.Get(View.btnDelete.gameObject).onClick += DeleteMails;
        UIEventListener.Get(View.btnDeleteAll.gameObject).onClick += DeleteAllMails;

		AddListener(EventId.MailDeleted, OnReportDelete);
	}

    /// <summary>
    /// The toggle state decides whether the item's VO joins or leaves the pending-delete set; the
    /// delete button is then updated.
    /// </summary>
    private void Add2Prepare2Delete(GameObject go)
    {
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle.value)
        {
            View.prepare2Delete.Add(go.GetComponentInParent<ReportItem>().VO);
        }
        else
        {
            View.prepare2Delete.Remove(go.GetComponentInParent<ReportItem>().VO);
        }
        
        View.UpdateDeleteButton();
    }

    /// <summary>
    /// Does nothing while the list is empty; otherwise flips between entering and leaving edit
    /// mode.
    /// </summary>
    private void Switch2EditIn(GameObject go)
    {
        if (View.reports.Count == 0)
        {
            return;
        }

        if (View.curState == MailboxViewState.EDIT_OUT)
        {
            View.curState = MailboxViewState.EDIT_IN;
            View.PlayOpenEditAnim();
        }
        else
        {
            Switch2EditOut();
        }

    }

    private void Switch2EditOut()
    {
        View.curState = MailboxViewState.EDIT_OUT;
        View.prepare2Delete.Clear();
        View.CloseEdit();
    }

    /// <summary>
    /// Only items that pass CanBeDeleted are sent. If any were skipped, a notice is shown, but the
    /// rest are still deleted.
    /// </summary>
    private void DeleteMails(GameObject go) 
    {
        List<string> lst2Delete = new List<string>();
        foreach (MailVo vo in View.prepare2Delete)
        {
            if (vo.CanBeDeleted())
            {
                lst2Delete.Add(vo.id);
            }
        }

        if (lst2Delete.Count < View.prepare2Delete.Count)
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.attachment_not_received"), null);
        }

        App.ProxyMgr.MailProxy.BulkDeleteMails(lst2Delete.ToArray());
        View.prepare2Delete.Clear();

        Switch2EditOut();

        // The list is cleared and reloaded so the deleted reports drop out of it.
        _mailList = null;
        RequestNewReports();
        View.reportList.ResetPosition();
    }

    private void DeleteAllMails(GameObject go)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.delete_all_reports"), () =>
        {
            App.ProxyMgr.MailProxy.DeleteAllByType(proto_structs.MailCategory.MAIL_CATEGORY_REPORTS);    

            Switch2EditOut();   

            _mailList = null;
            RequestNewReports();
        }));
    }

	public void RequestNewReports()
	{
        if (_mailList == null)
		{
			_mailList = new MailList();
		}
		
		// Fetches the next page while the total is -1 or pages remain; e.g. currentPage 2 of 3
		// fetches page 3, then stops at 3 of 3.
		if (_mailList.totalPage == -1 || _mailList.currentPage < _mailList.totalPage)
        {
            MailList lastMailList = App.ProxyMgr.MailProxy.SelectTotalMessageByTypeAndPage(MailCategory.MAIL_CATEGORY_REPORTS, _mailList.currentPage + 1);
            _mailList.AddData(lastMailList);
            _mailList.currentPage++;
            _mailList.totalPage = lastMailList.totalPage;
		
			View.SetData(_mailList.GetMailList());
		}
	}

	/// <summary>
	/// Reads the this mail.
	/// </summary>
	/// <param name="go">Go.</param>
	public void ReadThisMail(GameObject go)
	{
		ReportItem reportItem = go.GetComponent<ReportItem>();
		// The dialog receives the whole loaded list together with the id of the chosen report.
		Tupple<MailList, string> oneMailTupple = new Tupple<MailList, string>();
		oneMailTupple.Item1 = _mailList;
		oneMailTupple.Item2 = reportItem.VO.id;

		List<MailVo> tl = new List<MailVo>();
		tl.Add(reportItem.VO);
		App.ProxyMgr.MailProxy.BulkReadMails(tl);
        App.SoundMgr.Play("se_other_page");
        // The chrome is hidden before the dialog opens; ReturnAfterRead is passed as the coroutine
        // for when the reader returns.
        App.GUIMgr.OpenDialog(GUIDialogId.Report, oneMailTupple, BeforeOpenReportDialog(), ReturnAfterRead(reportItem), GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
	}

    private IEnumerator BeforeOpenReportDialog()
    {
        App.GUIMgr.MainChrome.HideExcept(null);
        yield break;
    }

    /// <summary>
    /// Restores the chrome. If a delete happened while the view was hidden, it reloads from
    /// scratch; otherwise it only redraws the current list.
    /// </summary>
    private IEnumerator ReturnAfterRead(ReportItem reportItem)
	{
        App.GUIMgr.MainChrome.ResumeFromHide();

        if (mHasDeleteMailWhenHide)
        {
            mHasDeleteMailWhenHide = false;
            _mailList = null;
            RequestNewReports();
        }
        else
        {
            View.UpdateReportList();
        }

		yield break;
	}

	/// <summary>
	/// Deletes that arrive while the view is active are ignored here; only the hidden case is
	/// recorded.
	/// </summary>
	private void OnReportDelete(object param)
	{
		if (!this.gameObject.activeInHierarchy)
		{
			mHasDeleteMailWhenHide = true;
		}
	}
}
