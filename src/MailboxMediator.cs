using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

/// <summary>
/// Mediator for the player mailbox, in the pattern of the report box: it pages mails into
/// _mailList, opens a mail on click, writes a new mail, claims every unclaimed attachment and keeps
/// the mails ticked for deletion while in edit mode.
/// </summary>
public class MailboxMediator : Mediator<MailboxView>
{
    /// <summary>
    /// Set when a mail is deleted while this view is hidden; consumed on return from the mail
    /// dialog, where it forces a reload from page one.
    /// </summary>
    private bool mHasDeleteMailWhenHide;

    /// <summary>
    /// Setting this to null makes RequestNewMails start again from page one.
    /// </summary>
    private MailList _mailList = new MailList();

    public override void OnRegister()
    {
        base.OnRegister();
        AddListeners();
    }

    public override void OnOpen(object param)
    {
        // The view is initialised before the first page arrives.
        View.Init();
        RequestNewMails();
    }

    private void AddListeners()
    {
        View.readHandler = ReadThisMail;
        View.requestNewMailsHandler = RequestNewMails;
        View.prepare2deleteHandler = Add2Prepare2Delete;
        UIEventListener.Get(View.btnEdit.gameObject).onClick += Switch2EditIn;
        UIEventListener.Get(View.btnWrite.gameObject).onClick += WriteMail;
        UIEventListener.Get(View.btnDelete.gameObject).onClick += DeleteMails;
        UIEventListener.Get(View.btnDeleteAll.gameObject).onClick += DeleteAllMails;
        UIEventListener.Get(View.btn_collect_all.gameObject).onClick += CollectAll;

        AddListener(EventId.MailDeleted, OnMailDelete);
        AddListener(EventId.MailsReceived, OnMailsReceived);
    }

    private void Add2Prepare2Delete(GameObject go)
    {
        UIToggle toggle = go.GetComponent<UIToggle>();
        // The toggle sits inside a MailItem whose VO is the mail.
        MailVo vo = go.GetComponentInParent<MailItem>().VO;
        if (toggle.value)
        {
            // Keeps each mail in the list at most once.
            if (!View.prepare2Delete.Contains(vo))
                View.prepare2Delete.Add(vo);
        }
        else
        {
            View.prepare2Delete.Remove(vo);
        }
        View.UpdateDeleteButton();
    }

    private void Switch2EditIn(GameObject go)
    {
        // Edit mode is not entered when no mails are loaded.
        if (View.mails.Count == 0)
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

    private void WriteMail(GameObject go)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.NewMail, null);
    }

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

        // Mails that cannot be deleted are left out and the player is told. The others are still
        // deleted.
        if (lst2Delete.Count < View.prepare2Delete.Count)
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.attachment_not_received"), null);
        }

        App.ProxyMgr.MailProxy.BulkDeleteMails(lst2Delete.ToArray());
        View.prepare2Delete.Clear();

        // Edit mode is left before reloading so the ticks are cleared.
        Switch2EditOut();

        // The pages are reloaded from the top, and the list scrolls back to its start.
        _mailList = null;
        RequestNewMails();
        View.mailList.ResetPosition();
    }

    private void DeleteAllMails(GameObject go)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.delete_all_mails"), () =>
        {
            App.ProxyMgr.MailProxy.DeleteAllByType(MailCategory.MAIL_CATEGORY_MAILS);

            Switch2EditOut();

            _mailList = null;
            RequestNewMails();
        }));
    }

    /// <summary>
    /// Claims the attachments of every loaded mail that has one left unclaimed.
    /// </summary>
    private void CollectAll(GameObject go)
    {
        List<MailVo> toClaim = new List<MailVo>();
        foreach (MailVo vo in View.mails)
        {
            if (vo.HasAttachment() && !vo.HasClaimed())
            {
                toClaim.Add(vo);
            }
        }
        // With nothing to claim, no request is sent and no sound plays.
        if (toClaim.Count == 0)
        {
            return;
        }
        App.ProxyMgr.MailProxy.BulkClaimAttachments(toClaim);
        App.SoundMgr.Play("se_other_reward");
        View.RefreshActiveItems();
    }

    public void RequestNewMails()
    {
        if (_mailList == null)
        {
            _mailList = new MailList();
        }

        // A totalPage of -1 always loads, and loading stops after the last page. For example,
        // currentPage 2 with totalPage 3 fetches page 3. The view gets every page loaded so far.
        if (_mailList.totalPage == -1 || _mailList.currentPage < _mailList.totalPage)
        {
            MailList lastMailList = App.ProxyMgr.MailProxy.SelectTotalMessageByTypeAndPage(MailCategory.MAIL_CATEGORY_MAILS, _mailList.currentPage + 1);
            _mailList.AddData(lastMailList);
            _mailList.currentPage++;
            _mailList.totalPage = lastMailList.totalPage;

            View.SetData(_mailList.GetMailList());
        }
    }

    public void ReadThisMail(GameObject go)
    {
        MailItem mailItem = go.GetComponent<MailItem>();
        // The dialog receives the whole loaded list and the id of the mail clicked.
        Tupple<MailList, string> oneMailTupple = new Tupple<MailList, string>();
        oneMailTupple.Item1 = _mailList;
        oneMailTupple.Item2 = mailItem.VO.id;

        List<MailVo> tl = new List<MailVo>();
        tl.Add(mailItem.VO);
        // The mail is marked read before the dialog opens.
        App.ProxyMgr.MailProxy.BulkReadMails(tl);
        App.SoundMgr.Play("se_other_page");
        App.GUIMgr.OpenDialog(GUIDialogId.Mail, oneMailTupple, BeforeOpenMailDialog(), ReturnAfterRead(), GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
    }

    private IEnumerator BeforeOpenMailDialog()
    {
        App.GUIMgr.MainChrome.HideExcept(null);
        yield break;
    }

    private IEnumerator ReturnAfterRead()
    {
        App.GUIMgr.MainChrome.ResumeFromHide();

        // The list is reloaded only if a mail was deleted while hidden. Otherwise only the visible
        // rows are redrawn.
        if (mHasDeleteMailWhenHide)
        {
            mHasDeleteMailWhenHide = false;
            _mailList = null;
            RequestNewMails();
        }
        else
        {
            View.RefreshActiveItems();
        }
        yield break;
    }

    private void OnMailDelete(object param)
    {
        // Only deletions made while hidden are noted. The reload waits until ReturnAfterRead.
        if (!this.gameObject.activeInHierarchy)
        {
            mHasDeleteMailWhenHide = true;
        }
    }

    /// <summary>
    /// New mails from the server are stored by the proxy; the pages are read again from the top.
    /// </summary>
    private void OnMailsReceived(object param)
    {
        // The proxy has already stored the new mails, so reading from page one shows them first.
        _mailList = null;
        RequestNewMails();
    }
}
