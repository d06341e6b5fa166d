/// <summary>
/// Connects ChatShareDialog to chat sending. On register it assigns the dialog's input and send
/// delegates. On open it passes the type and info tuple to SetDate and starts the word counter. On
/// send it checks length, color tags and cooldown before calling ChatShareUtils.ShareToChat.
/// </summary>
public class ChatShareMediator : Mediator<ChatShareDialog>
{
	private const int WORD_LIMIT = 200;
	private const int MSG_COOLDOWN = 5;
	
	public int mCurWordsNumber;
	
	private proto_structs.ChatChannelType lastChannel;
	
	public override void OnRegister()
	{
		base.OnRegister();
		View.hdlOnInputChange = OnInputChange;
		View.hdlSendChatMessage = SendChatMessage;
	}
	
	public override void OnOpen(object param)
	{
		// The "as" cast yields null for any other parameter type, and reading Item1 would then
		// throw.
		var tuple = param as Tupple<proto_structs.ChatMsgType, proto_structs.ChatShareInfo>;
		View.SetDate(tuple.Item1, tuple.Item2);
		OnInputChange();
	}
	
	public void OnInputChange()
	{
		mCurWordsNumber = View.input.curLength;
		// Reaching 200 colors the counter, but sending is still allowed at exactly 200, because
		// SendChatMessage rejects only counts above the limit.
		if (mCurWordsNumber >= WORD_LIMIT)
		{
			View.word_limit.text = ChatUtil.GetColor("FULL_WORDS") + mCurWordsNumber + " / " + WORD_LIMIT;
		}
		else
		{
			View.word_limit.text = mCurWordsNumber + " / " + WORD_LIMIT;
		}
	}
	
	private void SendChatMessage()
	{
		if (mCurWordsNumber > WORD_LIMIT)
		{
			return;
		}
		
		string str1 = View.input.value;
		string str2 = str1.Trim();
		
		// Any bracketed six-hex-digit tag such as "[FF00aa]", in any case, blocks the send with no
		// message. The untrimmed text is checked and sent.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\[[a-f0-9]{6}\]",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		System.Text.RegularExpressions.Match match = regex.Match(str1);
		
		if (match.Success)
		{
			return;
		}
		
		// For example, a last message at 1000 and a server time of 1003 give 3 < 5, so a toaster
		// is shown instead of sending.
		if (App.ProxyMgr.ApplicationProxy.CurrentServerTime - App.ProxyMgr.ChatProxy.LastMsgTimestamp < MSG_COOLDOWN)
		{
			App.GUIMgr.ShowTextToaster(DI18n.T("chat.cooldown.tip"));
			return;
		}
		
		SendMsg(str1);
	}
	
	private void SendMsg(string msg)
	{
		proto_structs.RpChatMessage rp = null;
		// Channel and type are captured now, so the toaster callback reports the values chosen at
		// send time.
		lastChannel = View.mCurChannel;
		var msgType = View.msharetype;
		ChatShareUtils.ShareToChat(View.msharetype, View.mshareInfo, msg, View.mCurChannel, (r) =>
		                              {
			rp = r;
			// The reply's sendAt becomes the new base for the five-unit cooldown check.
			App.ProxyMgr.ChatProxy.LastMsgTimestamp = rp.sendAt;
			View.CloseSelf();
		}, null, () =>
		   {
			var dic = new System.Collections.Generic.Dictionary<string, object>();
			dic.Add("chat_channel", GetChannelName(lastChannel));
			if (msgType == proto_structs.ChatMsgType.SHARE_COORD)
			{
				App.GUIMgr.ShowTextToaster(DI18n.T("toaster.share_coordinate", dic));
			}
			else if (msgType == proto_structs.ChatMsgType.SHARE_BATTLEREPORT || msgType == proto_structs.ChatMsgType.SHARE_ARENAREPORT)
			{
				App.GUIMgr.ShowTextToaster(DI18n.T("toaster.share_battle", dic));
			}
			else if (msgType == proto_structs.ChatMsgType.SHARE_EQUIPMENT)
			{
				App.GUIMgr.ShowTextToaster(DI18n.T("toaster.share_equipment", dic));
			}
		});
	}

	private string GetChannelName(proto_structs.ChatChannelType channel)
	{
		if (channel == proto_structs.ChatChannelType.CH_REALM)
		{
			return DI18n.T("dialog.chat.channel.ch_realm");
		}
		else if (channel == proto_structs.ChatChannelType.CH_CAMP)
		{
			return DI18n.T("dialog.chat.channel.ch_camp");
		}
		else if (channel == proto_structs.ChatChannelType.CH_ALLIANCE)
		{
			return DI18n.T("dialog.chat.channel.ch_alliance");
		}
		else
		{
			return string.Empty;
		}
	}
}
