/*
 * Drives the mail detail dialog for one mail at a time, taken from a shared MailList. OnOpen picks
 * the mail by id. Its content is shown at once if cached, or requested from the mail proxy, with
 * the reply arriving through the MailContentReceived listener. Showing content caches it on the
 * MailVo and marks the mail read. The arrow buttons walk the list by index, loading the next page
 * into the same MailList when the end of the loaded mails is reached.
 */
using UnityEngine;
using proto_structs;

public class MailMediator : Mediator<MailDialog>
{
	private MailVo 	_mailVO;
	private MailList _mailList;


	public override void OnRegister ()
	{
		base.OnRegister ();
		AddButtonListener();
		AddListener(EventId.MailContentReceived, param =>
		{
			// A reply for a mail left before it came stays off the mail shown now.
			RpMailContent rp = param as RpMailContent;
			if (rp.reportNotificationId == _mailVO.id)
				OnMailContentReceived(rp.mailContent);
		});
    }

	public override void OnOpen (object param)
	{
		// param must be a Tupple of the MailList and the id of the mail to open.
		Tupple<MailList, string> timer = param as Tupple<MailList, string>;
		_mailList = timer.Item1;
		string id = timer.Item2;
		_mailVO = _mailList.GetMailVoById(id);
		UpdateBtnState();

		View.showGiftInfoHandler = ShowGiftInfo;
		View.Init();
		
		if (_mailVO.MailContent != null) 
		{
			this.OnMailContentReceived(_mailVO.MailContent);
		}
		else
		{
			// Otherwise the content is requested; the MailContentReceived listener passes the
			// reply for this mail to OnMailContentReceived, which shows it.
			App.ProxyMgr.MailProxy.GetMailContent(_mailVO.id);
		}
	}

	private void AddButtonListener()
	{
		UIEventListener.Get (View.btnDelete.gameObject).onClick += Delete;
		UIEventListener.Get (View.sprPlayer.gameObject).onClick += OnIconClicked;
		UIEventListener.Get (View.btnReply.gameObject).onClick += Reply;
		UIEventListener.Get (View.btnCollectAll.gameObject).onClick += CollectAllGift;
		UIEventListener.Get (View.btnLast.gameObject).onClick += NextMail;
		UIEventListener.Get (View.btnNext.gameObject).onClick += PreMail;
	}
	
	public void OnMailContentReceived (object param)
	{
		MailContent content = param as MailContent;
		// Storing the content on the MailVo lets ShowMail and OnOpen skip the request when this
		// mail is shown again.
		_mailVO.MailContent = content;
		
		// Mail now read
		var udates = new System.Collections.Generic.List<MailVo>();
		udates.Add(_mailVO);
		App.ProxyMgr.MailProxy.BulkReadMails(udates);
		
		View.SetData(_mailVO);
    }

	// 更新邮箱上保留的箭头按钮状态
	private void UpdateBtnState()
	{
		int index = _mailList.GetMailIndexById(_mailVO.id);
		// Next stays visible while pages remain or the mail is not the last loaded one; with 3
		// mails, index 2 and currentPage equal to totalPage, it hides.
		View.btnNext.gameObject.SetActive(_mailList.currentPage < _mailList.totalPage || index < _mailList.GetCount()-1);
		View.btnLast.gameObject.SetActive(index>0);
	}
	
	private void Delete(GameObject go)
	{
		if (_mailVO.CanBeDeleted ()) 
		{
			// The dialog closes only from the delete callback; mails that CanBeDeleted rejects get
			// a confirmation popup instead.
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
	
	void Reply(GameObject go)
	{
		Tupple<RpPlayerInfo, string> data = new Tupple<RpPlayerInfo, string>(_mailVO.senderInfo, View.GetSubjectNoSuffix());
		App.GUIMgr.OpenDialog(GUIDialogId.NewMail, data);
	}
	
	void OnIconClicked(GameObject go)
	{
		if (_mailVO.IsSystemMessage())
			return;
		View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, delegate 
		{
			App.GUIMgr.MainChrome.consoleMenu.OnExpandClick ();
			App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, _mailVO.senderId);
		});
	}

	// 一键领取
	void CollectAllGift (GameObject go)
	{	
		var nList = new System.Collections.Generic.List<MailVo>();
		nList.Add(_mailVO);
		// Only the open mail is passed to the bulk claim.
		App.ProxyMgr.MailProxy.BulkClaimAttachments(nList);
		App.SoundMgr.Play("se_other_reward");
		View.Refresh();
	}


	//  获取当前邮件在邮箱中的下标 
	private int GetMailIndex()
	{
		return  _mailList.GetMailIndexById(_mailVO.id);
	}

	// 加载邮件
	private void ShowMail(int mailIdx)
	{
        _mailVO = _mailList.GetMailVoByIndex(mailIdx);
		UpdateBtnState();
		
		if (_mailVO.MailContent != null) 
		{
			this.OnMailContentReceived(_mailVO.MailContent);
		}
		else
		{
            App.ProxyMgr.MailProxy.GetMailContent(_mailVO.id);
		}
	}

	// 上一封邮件
    private void PreMail(GameObject go)
	{	// 取出当前MailVO在邮箱数据中的下标
		int idx = GetMailIndex();
		if (idx == -1)
			return ;

		// Index plus one is the next older mail, since AddData sorts newest first; this handler is
		// wired to btnNext.
		int nextIdx = idx + 1;
		// 如果下一个邮件在当前页中
		if (nextIdx < _mailList.GetCount())
		{	// 显示
			this.ShowMail(nextIdx);
		}
		// 否则和下一页中取
		else if (_mailList.currentPage < _mailList.totalPage)
		{
			// The next page is fetched and merged into the shared list, then currentPage and
			// totalPage are updated from it; if the merge leaves no mail at nextIdx, only the
			// buttons are updated.
			MailList mailList = App.ProxyMgr.MailProxy.SelectTotalMessageByTypeAndPage(MailCategory.MAIL_CATEGORY_MAILS, _mailList.currentPage + 1);
			_mailList.AddData(mailList);
			_mailList.currentPage++;
			_mailList.totalPage = mailList.totalPage;
			if (nextIdx < _mailList.GetCount())
				this.ShowMail(nextIdx);
			else
				UpdateBtnState();
		}
		else
		{
			return ;
		}
	}

	//　下一封邮件
	private void NextMail(GameObject go)
	{	// 当邮件是第一封的时候，获取数据的下标 
		int idx = GetMailIndex();
		if (idx == -1)
			return ;

		// Index minus one is the next newer mail; nothing happens at index 0, where btnLast is
		// hidden anyway.
		int nextIdx = idx - 1;
		// 如果有
		if (nextIdx >= 0)
		{
			this.ShowMail(nextIdx);
		}
	}

	private void ShowGiftInfo(GameObject go)
	{
	}
}
