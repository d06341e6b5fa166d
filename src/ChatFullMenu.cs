/*
 * Shows the full-screen chat panel. It holds a recycled list of chat messages with the newest
 * first, a text input area, lock and unlock buttons, a new-message tip and a press-to-talk voice
 * button. Init wires the ListView callbacks, the talk button listeners and the label texts, and
 * two frames later posts ChatFullMenuOpened so the mediator can load the channel. Messages are
 * kept in msgs in arrival order, and the list reads them in reverse through GetMsgVOByIndex. Voice
 * recording is driven by press, drag and release callbacks plus OnReocrdMaxTime and
 * OnStartRecordVoiceData, which share the private flags that ResetRecordVoice clears; results
 * leave through the public Action fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;
using System.Collections;

public class ChatFullMenu : GUIDialog
{
    public GameObject chatItemTemplate;

    public UIInput chatInput;
    public UILabel wordsLimit;
    public List<UIToggle> channels = new List<UIToggle>();
    public ListView chatList;

    public UIButton btnReturn;
    public GameObject btnLockScreen;
    public GameObject btnUnlockScreen;

    public GameObject inputArea;
    public GameObject cannotInputArea;

    public UIPlayTween[] lockTween;
    public GameObject newMsgTipPanel;
    public GameObject newMsgTip;
    public UILabel newMsgCount;

    public UIButton btnVoiceTalk;
    public UIButton btnSetting;

    public UILabel lblCannotInput;
    public UILabel lblLockScreen;
    public UILabel lblUnlockScreen;
    public UILabel lblRealmC1;
    public UILabel lblCampC1;
    public UILabel lblAllianceC1;
    public UILabel lblRealmC2;
    public UILabel lblCampC2;
    public UILabel lblAllianceC2;

    public UILabel lblServerTime;
    public UILabel lblServerDate;

    [System.NonSerialized]
    public List<ChatMsgVO> msgs = new List<ChatMsgVO>();

    /// <summary>
    /// Base height for a one-line message; GetItemHeight adds 40 for each extra line.
    /// </summary>
    public int mItemHeight = 180;

    /// <summary>
    /// Hidden item GameObjects given back by the list, reused by GetItem before any new instance is
    /// created.
    /// </summary>
    private Queue<GameObject> mPool = new Queue<GameObject>();
    /// <summary>
    /// Press and release times from RealTime; a press less than 1 second after the previous release
    /// is refused as too frequent.
    /// </summary>
    private float startPressTime;
    private float lastPressTime;
    /// <summary>
    /// These recording flags are set across the press, drag and max-time callbacks and are all
    /// cleared together by ResetRecordVoice.
    /// </summary>
    private bool isStartPressed;
    private bool isRecordStart;
    private bool isDragOut;
    private bool isOnlyClick;
    private bool recordSucess;
    private bool isStartRecordData;
    private bool isClickFrequent;
    private bool isCanceled;
    /// <summary>
    /// Button that started the current recording, set only by a press that starts recording;
    /// OnDragOut and OnDragOver compare the touch target with it.
    /// </summary>
    private GameObject selectBtn;
    public UIRect rectBg;
    public Action dragAwayFromStartHandler;
    public Action dragToStartHandler;
    public Action<string> playerClickedHandler;
    public Action<RecordFileInfo> senderVoiceHandler;
    public UIEventListener.VoidDelegate resendHandler;
    public Action<bool> postChatStateHandler;
    /// <summary>
    /// Run through App.TaskMgr from Init; the posted ChatFullMenuOpened makes the mediator load
    /// messages, and postChatStateHandler(true) reports the panel as open.
    /// </summary>
    private IEnumerator LatePostOpenEvent()
    {
        yield return null;//延迟1帧，ChatItem的SetData中最后一个num_link的UpdateNumValueByOrder会有一些效果问题，需求延迟1帧
        yield return null;
        App.EventMgr.Post(EventId.ChatFullMenuOpened);
        postChatStateHandler?.Invoke(true);
    }

    public void UpdateServerTime()
    {
        lblServerTime.text = App.ProxyMgr.ApplicationProxy.GetServerClock();
        lblServerDate.text = App.ProxyMgr.ApplicationProxy.GetServerDate();
    }

    /// <summary>
    /// Must run after the mediator has assigned the handler fields, because item creation and list
    /// drag callbacks use them. The template's chat and system labels are stored in ChatUtil and
    /// processed once, before any item exists.
    /// </summary>
    public void Init()
    {
        InitStaticLabels();
        var item = chatItemTemplate.GetComponent<ChatItem>();
        ChatUtil.chatLable = item.msg_chat;
        ChatUtil.chatLable.ProcessText();
        ChatUtil.systemLable = item.msg_system;
        ChatUtil.systemLable.ProcessText();

        // The input field is limited to a single line.
        chatInput.label.maxLineCount = 1;

        // Starts unlocked, with only the lock button visible.
        btnUnlockScreen.SetActive(false);
        btnLockScreen.SetActive(true);

        InitListView();
        UpdateServerTime();
        InitBtn();

        // open full chat sound
        App.SoundMgr.Play("se_other_chatfullmenu_expand", -1f, 0);

        App.TaskMgr.Exec(LatePostOpenEvent());
    }

    private void InitStaticLabels()
    {
        lblCannotInput.text = DI18n.T("chat.send_message_block");
        lblLockScreen.text = DI18n.T("chat.screenlock");
        lblUnlockScreen.text = DI18n.T("common.unlock");

        lblRealmC1.text = DI18n.T("dialog.chat.channel.ch_realm");
        lblCampC1.text = DI18n.T("dialog.chat.channel.ch_camp");
        lblAllianceC1.text = DI18n.T("dialog.chat.channel.ch_alliance");
        lblRealmC2.text = DI18n.T("dialog.chat.channel.ch_realm");
        lblCampC2.text = DI18n.T("dialog.chat.channel.ch_camp");
        lblAllianceC2.text = DI18n.T("dialog.chat.channel.ch_alliance");
    }

    private void InitListView()
    {
        chatList.getItemHandler = GetItem;
        chatList.returnItemHandler = ReturnItem;
        chatList.getItemCountHandler = GetItemCount;
        chatList.getItemHeightHandler = GetItemHeight;
        chatList.updateItemDataHandler = UpdateItemData;
        chatList.dragAwayFromStartHandler = DragAwayFromStart;
        chatList.dragToStartHandler = DragToStart;
    }

    /// <summary>
    /// List index 0 is the newest message. With 3 messages, index 0 maps to msgs[2], index 2 maps
    /// to msgs[0], and index 3 or more returns null.
    /// </summary>
    private ChatMsgVO GetMsgVOByIndex(int index)
    {
        if (index > msgs.Count - 1)
            return null;

        return msgs[msgs.Count - 1 - index];
    }

    /// <summary>
    /// Empties the list and scrolls back to the start; the mediator calls this when the panel
    /// closes.
    /// </summary>
    public void FiniChatMsg()
    {
        msgs.Clear();
        chatList.ReloadData();
        chatList.ResetPosition();
    }

    /// <summary>
    /// Replaces all messages with a channel's history, each marked as successfully sent, then
    /// reloads and scrolls to the start, where the newest message is.
    /// </summary>
    public void InitChatMsg(List<ChatMessageTrans> allMsg)
    {
        msgs.Clear();
        
        foreach (var t in allMsg)
        {
            msgs.Add(new ChatMsgVO(t, true));
        }

        chatList.ReloadData();
        chatList.ResetPosition();
    }

    public void RefreshData()
    {
       chatList.ReloadData();
    }

    /// <summary>
    /// Appends at the end of msgs, which becomes list index 0; scrolling is left to the caller.
    /// </summary>
    public void AddMsg(ChatMessageTrans msg, bool isSuccess)
    {
        msgs.Add(new ChatMsgVO(msg, isSuccess));

        chatList.ReloadData();
    }

    public void ShowInputArea(bool isShow)
    {
        inputArea.SetActive(isShow);
        cannotInputArea.SetActive(!isShow);
    }
    
    /// <summary>
    /// Shows the tip panel, with the count inserted into the localized text under the newMsgCount
    /// key.
    /// </summary>
    public void ShowNewMsgTip(int msgCount)
    {
        newMsgTipPanel.SetActive(true);
        
        var param = new Dictionary<string, object>();
        param.Add("newMsgCount", msgCount);

        newMsgCount.text = DI18n.T("chat.newmessage", param);
    }

    public void HideNewMsgTip()
    {
        newMsgTipPanel.SetActive(false);
    }
    
    /// <summary>
    /// Shifts the scroll view by the height of list item 0, the message just added, so the messages
    /// being read while locked keep their place. Example: a new three-line message is 260 high, so
    /// the view moves by 260.
    /// </summary>
    public void KeepCurItemPos()
    {
        float height = chatList.getItemHeightHandler(0);
        
        Vector3 movePos = new Vector3();
        movePos.x = 0;
        movePos.y = height;

        chatList.MoveScrollView(movePos);
    }

    /// <summary>
    /// Press branch: with no microphone a confirmation opens; a press within 1 second of the last
    /// release is refused; with no permission one is requested and nothing records; otherwise any
    /// running recording is interrupted and a new one starts. Release branch: the held time and
    /// drag state decide the outcome, and every path ends in ResetRecordVoice.
    /// </summary>
    private void OnPressTalkBtn(GameObject btn, bool isPressed)
    {
        if (isPressed)//开始说话按钮被按下
        {
            if(!App.ProxyMgr.ChatProxy.HasMicrophone)
            {
                App.GUIMgr.OpenConfirmation(DI18n.T("errors.microphone_not_found"), null);
                return;
            }
            isStartPressed = true;
            recordSucess = false;
            startPressTime = RealTime.time;
            // Example: a release at 10.4 and a press at 11.0 give 0.6, which is under 1, so the
            // press is refused as frequent.
            if (Mathf.Abs(startPressTime - lastPressTime) < 1f)
            {
                if (App.SoundRecordMgr.IsRecording)
                    App.SoundRecordMgr.InterruputRecord();
                isClickFrequent = true;
                App.EventMgr.Post(EventId.ChatUIStateEvent, ChatProxy.ChatUIStateEvent.ClickFrequent);
                isStartPressed = false;
                ResetRecordVoice();
            }
            else
            {
                if (!App.ProxyMgr.ChatProxy.HasMicrophoneAuth)
                {
                    App.TaskMgr.Exec(ReqMicrophonAuth());
                }
                else
                {
                    if (isRecordStart)
                        App.SoundRecordMgr.InterruputRecord();
                    selectBtn = btn;
                    StartRecording();
                }
            }
        }
        else
        {
            // Stored before the checks so that the next press can measure its gap even after a
            // refused press.
            lastPressTime = RealTime.time;
            
            float duper = Mathf.Abs(lastPressTime - startPressTime);
            // Reached after a refused frequent press, or after OnReocrdMaxTime has already sent
            // the recording and reset the state.
            if (!isStartPressed)
            {
                ResetRecordVoice();
                return;
            }
            recordSucess = false;
            if (!isClickFrequent)
            {
                if (duper < 1)//录音时间小于1s
                {
                    App.SoundRecordMgr.InterruputRecord();
                    isOnlyClick = true;
                }
                else if (!isDragOut && isRecordStart && isStartRecordData)//结束录音并发送
                {
                    // Sending needs the recorder to have reported data through
                    // OnStartRecordVoiceData; a recording that never produced data ends in the
                    // final branch and is interrupted.
                    App.SoundRecordMgr.StopRecord();
                    senderVoiceHandler?.Invoke(App.SoundRecordMgr.GetMyRecordFileInfo());
                    recordSucess = true;
                }
                else if (isDragOut && isRecordStart && isStartRecordData)//拖出按钮，取消录音
                {
                    isCanceled = true;
                    App.SoundRecordMgr.InterruputRecord();
                }
                else
                {
                    App.SoundRecordMgr.InterruputRecord();
                }
            }
            
            // A sent recording closes the record menu; a short tap and a drag-out cancel post
            // their own UI state instead, and any other outcome also closes the menu.
            if (recordSucess)
                App.EventMgr.Post(EventId.CloseRecordMenu);
            else
            {
                if (isOnlyClick)
                    App.EventMgr.Post(EventId.ChatUIStateEvent, ChatProxy.ChatUIStateEvent.OnlyClick);
                else if (isCanceled)
                    App.EventMgr.Post(EventId.ChatUIStateEvent, ChatProxy.ChatUIStateEvent.Cancel);
                else
                    App.EventMgr.Post(EventId.CloseRecordMenu);
            }
                
            // reset record voice state
            ResetRecordVoice();
        }
    }

    private void OnDragOut(GameObject btn)
    {
        // Only the first exit from the button that started recording sets the drag-out flag and
        // posts DragOut.
        if (UICamera.currentTouch.current != selectBtn && !isDragOut && selectBtn != null)
        {
            isDragOut = true;
            App.EventMgr.Post(EventId.ChatUIStateEvent, ChatProxy.ChatUIStateEvent.DragOut);
        }
    }

    private void OnDragOver(GameObject btn)
    {
        // Undoes a drag-out when the touch returns to the recording button, and posts DrgBack.
        if (isDragOut && selectBtn != null && UICamera.currentTouch.current == selectBtn)
        {
            isDragOut = false;
            App.EventMgr.Post(EventId.ChatUIStateEvent, ChatProxy.ChatUIStateEvent.DrgBack);
        }
    }

    private void StartRecording()
    {
        // Voice playback is stopped and auto-play is cancelled around starting the recorder.
        isRecordStart = true;
        App.VoiceTalkPlayMgr.StopAllPlay();
        App.SoundRecordMgr.StartRecord();
        App.ProxyMgr.ChatProxy.CancelAutoPlay();
    }

    private void StopRecording()
    {
        App.SoundRecordMgr.StopRecord();
        ResetRecordVoice();
    }

    private void ResetRecordVoice()
    {
        // Clears every recording flag and the selected button; the recorder itself is not touched.
        isStartPressed = false;
        isDragOut = false;
        isRecordStart = false;
        isClickFrequent = false;
        selectBtn = null;
        isStartRecordData = false;
        isOnlyClick = false;
        recordSucess = false;
        isCanceled = false;
    }

    private void CancelRecord()
    {
        App.SoundRecordMgr.InterruputRecord();
    }

    public void OnReocrdMaxTime()
    {
        // Called when the recorder reaches its time limit. A dragged-out recording is cancelled;
        // an active recording with data is stopped and sent. StopRecording clears the press state,
        // so the later button release finds isStartPressed false and only resets.
        if (isDragOut)
        {
            App.EventMgr.Post(EventId.ChatUIStateEvent, ChatProxy.ChatUIStateEvent.Cancel);
            ResetRecordVoice();
            return;
        }

        if (selectBtn != null && isStartRecordData && isRecordStart)
        {
            StopRecording();
            senderVoiceHandler?.Invoke(App.SoundRecordMgr.GetMyRecordFileInfo());
            recordSucess = true;
        }
    }

    public void OnStartRecordVoiceData()
    {
        isStartRecordData = true;
    }

    // button events handle
    private void InitBtn()
    {
        // Only the talk button gets its press and drag listeners here; the other buttons are wired
        // by the mediator.
        UIEventListener voiceTalkEvent = UIEventListener.Get(btnVoiceTalk.gameObject);
        voiceTalkEvent.onPress = OnPressTalkBtn;
        voiceTalkEvent.onDragOut = OnDragOut;
        voiceTalkEvent.onDragOver = OnDragOver;
    }

    private IEnumerator ReqMicrophonAuth()
    {
        // Waits for the platform permission prompt, then shows an error if access is still
        // missing; the user has to press again to record.
        yield return Application.RequestUserAuthorization(UserAuthorization.Microphone);
        if (!App.ProxyMgr.ChatProxy.HasMicrophoneAuth)
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("errors.voice.no_access"), null);
        }
    }

    //获取重用的Item
    private GameObject GetItem(int index)
    {
        // Listeners are attached only when an item is first instantiated, and pooled items keep
        // them. The handler values current at that moment are bound, so reassigning
        // playerClickedHandler or resendHandler later does not reach items already created.
        GameObject item = null;
        if (mPool.Count > 0)
        {
            item = mPool.Dequeue();
        }
        else
        {
            item = GameObject.Instantiate(chatItemTemplate);
            
            var itemComp = item.GetComponent<ChatItem>();
            itemComp.AddListeners(playerClickedHandler);
            UIEventListener.Get(itemComp.btnResend.gameObject).onClick += resendHandler;
        }
        item.SetActive(true);
        return item;
    }

    //归还Item
    private void ReturnItem(GameObject item, int index)
    {
        // Hidden and queued for reuse; UpdateItemData replaces its data when it is handed out
        // again.
        item.SetActive(false);
        mPool.Enqueue(item);
    }
    //数据Item的个数
    private int GetItemCount()
    {
        // Returns 0 when msgs is null.
        if (msgs != null)
            return msgs.Count;

        return 0;
    }
    //每个数据Item的高度
    private float GetItemHeight(int index)
    {
        // Voice messages always count as one line. Example: a 3-line text message gives
        // (3-1)*40+180 = 260, and an index past the end gives the base 180.
        var vo = GetMsgVOByIndex(index);
        if (vo == null) {
            return mItemHeight;
        }
        int lines = vo.vo.proto.msgType == ChatMsgType.VOICE ? 1 : vo.lines;
        return (lines - 1) * 40 + mItemHeight;
    }
    //通过index对每个Item进行具体赋值
    private void UpdateItemData(GameObject item, int index)
    {
        var itemComp = item.GetComponent<ChatItem>();
        // GetMsgVOByIndex passes null when the index is beyond msgs.
        itemComp.SetData(GetMsgVOByIndex(index));
    }

    private void DragAwayFromStart()
    {
        // Invoked without a null check, so the mediator must set dragAwayFromStartHandler and
        // dragToStartHandler before the list is dragged.
        dragAwayFromStartHandler();
    }

    private void DragToStart()
    {
        dragToStartHandler();
    }
}
