/*
 * Controls the full chat panel for the selected channel. It wires buttons, input, channel toggles
 * and view handlers at registration and reacts to app events. Opening the view calls Init, whose
 * delayed ChatFullMenuOpened event makes the mediator load the channel and set mIsUpdate; incoming
 * messages, voice playback refreshes and close requests are handled only while mIsUpdate is true.
 * Text and voice are sent through ChatProxy.SendMessage, whose reply callback records the
 * timestamp used for the send cooldown and whose failure callback adds the reply as a failed
 * message that can be resent. The lock state decides whether new messages scroll into view or
 * raise a counter tip.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using proto_structs;
using UnityEngine;

public class ChatFullMenuMediator : Mediator<ChatFullMenu>
{
    /// <summary>
    /// Maximum counted input length, shown to the user as current / limit.
    /// </summary>
    const int WORD_LIMIT = 300;
    /// <summary>
    /// Shared UIToggle group id that makes the channel toggles act as one radio set.
    /// </summary>
    const int CHANNEL_TOGGLE_GROUP = 98;
    /// <summary>
    /// Minimum gap between the player's sends, in the units of CurrentServerTime and sendAt.
    /// </summary>
    const int MSG_COOLDOWN = 5;

    private ChatChannelType mCurChannel = ChatChannelType.CH_REALM;
    private bool mIsLockScreen = false;
    /// <summary>
    /// True from ChatFullMenuOpened until closing; gates handling of incoming messages and voice
    /// refreshes, and is sent as the open flag on a channel change.
    /// </summary>
    private bool mIsUpdate = false;
    private int mCurWordsNumber = 0;
    /// <summary>
    /// Messages received while locked; reset whenever the screen unlocks.
    /// </summary>
    private int mNewMsgCount = 0;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListeners();
    }

    public override void OnOpen(object param)
    {
        // Stretches rectBg over the root transform: left, right and bottom are flush with it, and
        // the top sits 8 pixels past its top edge.
        View.Init();

        var glue = this.transform.root;
        View.rectBg.leftAnchor.SetTarget(glue);
        View.rectBg.leftAnchor.relative = 0;
        View.rectBg.leftAnchor.absolute = 0;
        View.rectBg.rightAnchor.SetTarget(glue);
        View.rectBg.rightAnchor.relative = 1;
        View.rectBg.rightAnchor.absolute = 0;
        View.rectBg.bottomAnchor.SetTarget(glue);
        View.rectBg.bottomAnchor.relative = 0;
        View.rectBg.bottomAnchor.absolute = 0;
        View.rectBg.topAnchor.SetTarget(glue);
        View.rectBg.topAnchor.relative = 1f;
        View.rectBg.topAnchor.absolute = 8;
    }

    private void AddListeners()
    {
        // The view handler fields set below must be in place before the list creates items,
        // because GetItem binds them at creation time.
        AddListener(EventId.ChatMsgReceived, OnChatMsgReceived);
        AddListener(EventId.ChatFullMenuOpened, OnThisOpened);
        AddListener(EventId.ChatFullMenuClose, OnThisClose);
        AddListener(EventId.RecordMaxTime, OnRecordMaxTime);
        AddListener(EventId.StartRecordVoiceData, OnStartRecordData);
        AddListener(EventId.FinishPlayVoiceTalk, OnPlayVoiceEnd);
        AddListener(EventId.StartPlayVoiceTalk, OnStartPlayVoice);
        AddListener(EventId.HeartBeat, delegate (object param) { View.UpdateServerTime(); });
        AddListener(EventId.CloseFullScreenDialogWhenEventMenuOpen, delegate (object param) { View.CloseSelf(); });

        UIEventListener.Get(View.btnSetting.gameObject).onClick += OpenSetting;
        UIEventListener.Get(View.btnReturn.gameObject).onClick += CloseFullChat;
        // The lock button, unlock button and new-message tip share LockScreen, which toggles the
        // lock state.
        UIEventListener.Get(View.btnLockScreen).onClick += LockScreen;
        UIEventListener.Get(View.btnUnlockScreen).onClick += LockScreen;
        UIEventListener.Get(View.newMsgTip).onClick += LockScreen;

        EventDelegate.Add(View.chatInput.onSubmit, OnChatInputSubmit);
        EventDelegate.Add(View.chatInput.onChange, OnChatInputChange);

        foreach (var channel in View.channels)
        {
            channel.group = CHANNEL_TOGGLE_GROUP;
            EventDelegate.Add(channel.onChange, OnChannelChange);
        }

        View.dragAwayFromStartHandler = AutoLockScreen;
        View.dragToStartHandler = AutoCancelLockScreen;
        View.playerClickedHandler = PlayerClicked;
        View.resendHandler = Resend;
        View.senderVoiceHandler = SenderVoice;

        View.postChatStateHandler = PostChatState;
    }

    private void OnRecordMaxTime(System.Object param)
    {
        View.OnReocrdMaxTime();
    }

    private void OnStartRecordData(System.Object param)
    {
        View.OnStartRecordVoiceData();
    }

    private void OnChannelChange()
    {
        // Toggle GameObjects must be named exactly like ChatChannelType members, because
        // Enum.Parse throws on any other name. A change event for the channel already selected
        // returns early.
        var activeToggle = UIToggle.GetActiveToggle(CHANNEL_TOGGLE_GROUP);
        if (activeToggle == null)
        {
            return;
        }

        var curChannel = (ChatChannelType)Enum.Parse(typeof(ChatChannelType), activeToggle.gameObject.name);
        if (curChannel == mCurChannel)
        {
            return;
        }

        // Without an alliance, the previous channel's toggle is switched back on and the player is
        // guided to join one; if that re-fires this handler, the active channel equals mCurChannel
        // and it returns early.
        if (curChannel == ChatChannelType.CH_ALLIANCE && String.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId))
        {
            foreach (var channel in View.channels)
            {
                var tog = (ChatChannelType)Enum.Parse(typeof(ChatChannelType), channel.gameObject.name);
                if (tog == mCurChannel)
                {
                    channel.value = true;
                    break;
                }
            }

            App.ProxyMgr.PlayerProxy.GuideToJoinAlliance();
            return;
        }

        mCurChannel = curChannel;
        ReloadChannel();
        // Reports the channel change with mIsUpdate as the open flag, the same payload that
        // PostChatState sends.
        var tuple = new Tupple<bool, ChatChannelType>();
        tuple.Item1 = mIsUpdate;
        tuple.Item2 = mCurChannel;
        App.EventMgr.Post(EventId.ChatFullMenuStateChange, tuple);
    }

    private void OnChatInputChange()
    {
        // The limit counts curLength; at 300 or more the text is prefixed with the FULL_WORDS
        // color from ChatUtil.
        mCurWordsNumber = View.chatInput.curLength;
        View.wordsLimit.text = mCurWordsNumber + " / " + WORD_LIMIT;

        if (mCurWordsNumber >= WORD_LIMIT)
        {
            View.wordsLimit.text = ChatUtil.GetColor("FULL_WORDS") + mCurWordsNumber + " / " + WORD_LIMIT;
        }
    }

    private char OnChatInputValidate(string text, int charIndex, char addedChar)
    {
        // Characters above 12287 count as two and all others as one; returning '\0' rejects the
        // character. Example: at 299, a character above 12287 gives 301, which is over 300 and
        // rejected, while a smaller one gives 300 and is accepted.
        int nextLength = mCurWordsNumber;
        if (addedChar > 12287)
        {
            nextLength += 2;
        }
        else
        {
            nextLength += 1;
        }

        if (nextLength > WORD_LIMIT)
        {
            return '\0';
        }

        return addedChar;
    }

    private void OnChatInputSubmit()
    {
        // Checks run in order: length limit, blank text, any bracketed six-hex-digit code in the
        // text, then the cooldown. Only the cooldown gives feedback, as a toast, and the untrimmed
        // text is what gets sent.
        if (mCurWordsNumber > WORD_LIMIT)
        {
            return;
        }
        var msg = View.chatInput.value;
        var trimmed = msg.Trim();
        if (String.IsNullOrEmpty(trimmed))
            return;
        Regex regex = new Regex(@"\[[a-f0-9]{6}\]", RegexOptions.IgnoreCase);
        Match m = regex.Match(msg);
        if (m.Success)
            return;
        // Example: a last send at 100 and a current time of 103 give 3, which is under 5, so the
        // toast shows; at 105 the send goes ahead.
        var now = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        if ((now - App.ProxyMgr.ChatProxy.LastMsgTimestamp) < MSG_COOLDOWN)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("chat.cooldown.tip"), -1f, false);
            return;
        }

        SendMsg(msg);
    }

    private void SendMsg(string msg)
    {
        RpChatMessage rp = null;
        // The reply callback stores rp and updates LastMsgTimestamp; the success callback clears
        // and deselects the input; the failure callback adds rp as an unsent message. The failure
        // callback builds from rp, so it depends on the reply callback having run first.
        App.ProxyMgr.ChatProxy.SendMessage(mCurChannel, msg, delegate (RpChatMessage m)
        {
            rp = m;
            App.ProxyMgr.ChatProxy.LastMsgTimestamp = rp.sendAt;
        }, ChatMsgType.TEXT, null, null, delegate
        {
            View.chatInput.value = string.Empty;
            View.chatInput.isSelected = false;
        }, delegate
        {
            AddNewMsg(new ChatMessageTrans(rp), false);
            View.chatInput.value = string.Empty;
            View.chatInput.isSelected = false;
        });
    }

    private void ReloadChannel()
    {
        var msgs = App.ProxyMgr.ChatProxy.GetMsgByChannel(mCurChannel);
        View.InitChatMsg(msgs);
        // The system channel hides the input and shows the cannot-input area.
        View.ShowInputArea(!(mCurChannel == ChatChannelType.CH_SYSTEM));
    }

    private void CloseFullChat(GameObject go)
    {
        // mIsUpdate is cleared first so later events are ignored; then the dialog and the
        // main-chrome panel close, the list empties, and the closed state is reported through the
        // view's handler.
        mIsUpdate = false;
        View.CloseSelf();
        App.GUIMgr.MainChrome.CloseChatFullMenu();
        View.FiniChatMsg();
        View.postChatStateHandler?.Invoke(false);
    }

    private void OpenSetting(GameObject go)
    {
        App.GUIMgr.OpenDialog(GUIDialogId.ChatSetting);
    }

    private void LockScreen(GameObject go)
    {
        // Unlocking scrolls back to the newest message and clears the counter and tip. The tip is
        // shown only while locked, so clicking it always unlocks.
        mIsLockScreen = !mIsLockScreen;
        if (!mIsLockScreen)
        {
            View.chatList.ResetPosition();
            mNewMsgCount = 0;
            View.HideNewMsgTip();
        }

        if (mIsLockScreen)
        {
            View.btnUnlockScreen.SetActive(true);
            View.btnLockScreen.SetActive(false);
        }
        else
        {
            View.btnUnlockScreen.SetActive(false);
            View.btnLockScreen.SetActive(true);
        }
    }

    private void AutoLockScreen()
    {
        // Called when the list is dragged away from its start; it locks without scrolling and
        // keeps the counter.
        if (!mIsLockScreen)
        {
            mIsLockScreen = true;
            View.btnUnlockScreen.SetActive(true);
            View.btnLockScreen.SetActive(false);
        }
    }

    private void AutoCancelLockScreen()
    {
        // Called when the list is dragged back to its start; it unlocks and clears the tip without
        // resetting the position.
        if (mIsLockScreen)
        {
            mIsLockScreen = false;
            mNewMsgCount = 0;
            View.HideNewMsgTip();
            View.btnUnlockScreen.SetActive(false);
            View.btnLockScreen.SetActive(true);
        }
    }

    private void PlayerClicked(string playerId)
    {
        // The player's own id opens the personal information dialog; any other id opens the player
        // info dialog.
        App.GUIMgr.OpenDialog(App.ProxyMgr.PlayerProxy.player.id == playerId ? GUIDialogId.ChatPersonalInformation : GUIDialogId.PlayerInfo, playerId);
    }

    private void AddNewMsg(ChatMessageTrans m, bool isSuccess = true)
    {
        // Unlocked, the list jumps back to its start, where the new message sits; locked, the
        // counter grows and the view shifts by the new item's height. Example: two arrivals while
        // locked show a count of 2. Received messages use the default isSuccess of true.
        View.AddMsg(m, isSuccess);
        if (!mIsLockScreen)
        {
            View.chatList.ResetPosition();
        }
        else
        {
            View.ShowNewMsgTip(++mNewMsgCount);
            View.KeepCurItemPos();
        }
    }

    private void Resend(GameObject go)
    {
        // On confirmation, the failed message's data, found through the clicked button's parent
        // ChatItem, is removed from the view's list and sent again with its original channel, type
        // and share info. A voice message sends the first '_' segment of its stored text and needs
        // a cached file id under the full text; if none is found the resend stops with the item
        // already removed.
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<String, Action>
            (DI18n.T("popup.send_failure"),
            delegate ()
            {
                var vo = go.GetComponentInParent<ChatItem>().vo;
                View.msgs.Remove(vo);
                String cacheFileId = string.Empty;
                String msg = vo.vo.proto.messageInfo.chatMessage;
                String cache_key = vo.vo.proto.messageInfo.chatMessage;
                bool isvoiceMsg = false;
                if (vo.vo.proto.msgType == ChatMsgType.VOICE)
                {
                    isvoiceMsg = true;
                    string[] splitChatMsg = cache_key.Split('_');
                    if (splitChatMsg == null || splitChatMsg.Length <= 0)
                        return;

                    msg = splitChatMsg[0];
                    cacheFileId = App.ProxyMgr.ChatProxy.GetCachedResendVoice(cache_key);
                    if (String.IsNullOrEmpty(cacheFileId))
                        return;
                }

                RpChatMessage rp = null;
                App.ProxyMgr.ChatProxy.SendMessage(vo.vo.proto.chatChannelType, msg, delegate (RpChatMessage m)
                {
                    rp = m;
                    App.ProxyMgr.ChatProxy.LastMsgTimestamp = rp.sendAt;
                }, vo.vo.proto.msgType, vo.vo.proto.messageInfo.shareInfo, cacheFileId, delegate
                {
                    // The cached voice entry is dropped only after a successful resend; another
                    // failure appends the reply as failed again.
                    if (isvoiceMsg)
                    {
                        App.ProxyMgr.ChatProxy.RemoveResendCache(cache_key);
                    }
                }, delegate
                {
                    AddNewMsg(new ChatMessageTrans(rp), false);
                });
            })
        );
    }

    private void SenderVoice(RecordFileInfo recordData)
    {
        // A missing or non-positive recording, or the alliance channel without an alliance, fails
        // with a message. Otherwise the file is uploaded first, and its file id is sent as a VOICE
        // message whose text is the seconds value.
        if (recordData == null || recordData.seconds <= 0)
        {
            App.EventMgr.Post(EventId.ShowRecordingMessge, DI18n.T("errors.voice.send_failure"));
            return;
        }
        if (mCurChannel == ChatChannelType.CH_ALLIANCE && !App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            App.EventMgr.Post(EventId.ShowRecordingMessge, DI18n.T("errors.voice.send_failure"));
            return;
        }
        
        App.SoundRecordMgr.UpLoadFile(recordData.path, delegate (string filePath, string fileId)
        {
            RpChatMessage rp = null;
            App.ProxyMgr.ChatProxy.SendMessage(mCurChannel, recordData.seconds.ToString(), delegate (RpChatMessage m)
            {
                rp = m;
                App.ProxyMgr.ChatProxy.LastMsgTimestamp = rp.sendAt;
            }, ChatMsgType.VOICE, null, fileId, delegate
            {
                App.EventMgr.Post(EventId.ShowRecordingMessge, DI18n.T("dialog.voice.send_success"));
            }, delegate
            {
                AddNewMsg(new ChatMessageTrans(rp), false);
                App.EventMgr.Post(EventId.ShowRecordingMessge, DI18n.T("errors.voice.send_failure"));
            });
        });
    }

    public void OnChatMsgReceived(object param)
    {
        // Expects a Tupple<int, ChatMessageTrans>; system-channel messages appear whichever
        // channel is selected.
        if (!mIsUpdate)
        {
            return;
        }

        var data = param as Tupple<int, ChatMessageTrans>;
        var m = data.Item2;
        if (m.proto.chatChannelType == mCurChannel || m.proto.chatChannelType == ChatChannelType.CH_SYSTEM)
        {
            AddNewMsg(data.Item2);
        }
    }

    public void OnThisOpened(object param)
    {
        // Guarded so a repeated open event does not reload the channel a second time.
        if (mIsUpdate)
        {
            return;
        }

        ReloadChannel();
        mIsUpdate = true;
    }

    public void OnThisClose(object param)
    {
        if (!mIsUpdate)
        {
            return;
        }

        // CloseFullChat gets null because it does not use its GameObject argument.
        CloseFullChat(null);
    }

    private void PostChatState(bool isOPen)
    {
        var tuple = new Tupple<bool, ChatChannelType>();
        tuple.Item1 = isOPen;
        tuple.Item2 = mCurChannel;
        App.EventMgr.Post(EventId.ChatFullMenuStateChange, tuple);
    }

    private void OnPlayVoiceEnd(System.Object param)
    {
        // Voice playback start and end redraw the list, but only while the panel is open.
        if (mIsUpdate)
        {
            View.RefreshData();
        }
    }

    private void OnStartPlayVoice(System.Object param)
    {
        if (mIsUpdate)
        {
            View.RefreshData();
        }
    }
}
