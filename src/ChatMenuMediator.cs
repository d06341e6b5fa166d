/*
 * Drives the ChatMenu view. On registration it subscribes to chat, filter, relogin,
 * first-time-experience and dialog events. On open it builds the height-scaling animations,
 * initializes the view, loads the filtered messages and makes a click open the full chat. The
 * visible list is always rebuilt from ChatProxy's stored messages, keeping system messages and
 * channels the filter allows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class ChatMenuMediator : Mediator<ChatMenu>
{
    private BaseAnimation scale2Large;
    private BaseAnimation scale2Small;
    private bool isLargeScale = false;
    private bool isScaling = false;

    /// <summary>
    /// Collapsed and expanded menu heights used by the scale animations.
    /// </summary>
    public int AHeight = 230;
    public int BHeight = 610;

    /// <summary>
    /// Last value read from ChatProxy in OnChatFilterUpdated.
    /// </summary>
    private int channelsFilter = -1;


    private float scaleDuration = 0.1f;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListeners();
    }

    public override void OnOpen(object param)
    {
        InitAnimation();

        View.Init();

        OnChatFilterUpdated(null);

        UIEventListener.Get(gameObject).onClick += OpenFullChat;

        if (AppEnv.IsFTE)
        {
            // During first-time experience the menu starts hidden; FTE events decide later when it
            // appears.
            OnFteInit(false);
        }
    }

    private void InitAnimation()
    {
        GUIAnchor anchor = GetComponent<GUIAnchor>();
        scale2Large = new GUIAnchorScaleAnimation(anchor, new Vector2(anchor.Width, AHeight), new Vector2(anchor.Width, BHeight), scaleDuration);
        scale2Small = new GUIAnchorScaleAnimation(anchor, new Vector2(anchor.Width, BHeight), new Vector2(anchor.Width, AHeight), scaleDuration);
        scale2Large.easeType = GoEaseType.Linear;
        scale2Small.easeType = GoEaseType.Linear;

        // After scaling, the box collider is resized to the new anchor size. Its centre is half
        // the size, with y negated, because the widget hangs down from its top-left. For example,
        // 500×230 gives a centre of (250, -115).
        scale2Large.completeHandler = () =>
        {
            isScaling = false;
            View.RefreshMsg();
            GetComponent<BoxCollider>().size = new Vector3(anchor.width, anchor.height);
            GetComponent<BoxCollider>().center = new Vector3(anchor.width/2f, -anchor.height/2f);
        };

        scale2Small.completeHandler = () =>
        {
            isScaling = false;
            View.RefreshMsg();
            GetComponent<BoxCollider>().size = new Vector3(anchor.width, anchor.height);
            GetComponent<BoxCollider>().center = new Vector3(anchor.width/2f, -anchor.height/2f);
        };
    }

    private void AddListeners()
    {
        AddListener(EventId.ChatMsgReceived, OnChatMsgReceived);
        AddListener(EventId.ChatFilterUpdated, OnChatFilterUpdated);
        AddListener(EventId.ReloginSuccess, OnChatFilterUpdated);

        AddListener(EventId.FTEInited, OnFteInit);
        AddListener(EventId.FTEFinish, OnFteFinish);
        AddListener(EventId.RecordMaxTime, OnRecordMaxtime);
        AddListener(EventId.StartRecordVoiceData, OnStartRecordData);

        AddListener(EventId.DialogClosed, OnDialogClosed);
        AddListener(EventId.DialogOpened, OnDialogOpened);
        
    }

    private void OnRecordMaxtime(object param)
    {
    }

    private void OnStartRecordData(object param)
    {
    }

    private void OpenFullChat(GameObject go)
    {
        // The full chat opens only while the event menu is inactive, and any voice-record menu is
        // closed first.
        if (!App.GUIMgr.MainChrome.eventMenu.Activated)
        {
            //need close record menu
            App.EventMgr.Post(EventId.CloseRecordMenu, null);

            App.GUIMgr.MainChrome.OpenChatFullMenu();
            App.GUIMgr.OpenDialog(GUIDialogId.newChatFullMenu, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
        }
    }

    private void OnChatMsgReceived(object param)
    {
        Tupple<int, ChatMessageTrans> pair = param as Tupple<int, ChatMessageTrans>;
        // System messages always reach the strip. Other messages only reach it when ChatProxy says
        // their channel passes the filter.
        if (pair.Item2.proto.chatChannelType == ChatChannelType.CH_SYSTEM)
        {
            View.AddMsg(pair.Item2);
            return;
        }

        // Proto channel names are mapped onto ChannelSave by name; Enum.Parse throws if
        // ChannelSave has no member with that name.
        ChatProxy.ChannelSave channel = (ChatProxy.ChannelSave)Enum.Parse(typeof(ChatProxy.ChannelSave), pair.Item2.proto.chatChannelType.ToString());
        if (App.ProxyMgr.ChatProxy.IsChannelFiltered(channel))
        {
            View.AddMsg(pair.Item2);
        }
        
        

       // The full rebuild clears msgs and reloads it from ChatProxy, replacing what AddMsg just
       // appended.
       OnChatFilterUpdated(null);
    }

    private void OnChatFilterUpdated(object param)
    {
        ChatProxy proxy = App.ProxyMgr.ChatProxy;
        int filterValue = proxy.GetChannelFilter();
        channelsFilter = filterValue;

        Dictionary<int, ChatMessageTrans> allMsg = App.ProxyMgr.ChatProxy.GetAllMsg();

        Dictionary<int, ChatMessageTrans> refreshMsg = new Dictionary<int, ChatMessageTrans>();
        foreach (var pair in allMsg)
        {
            if (pair.Value.proto.chatChannelType == proto_structs.ChatChannelType.CH_SYSTEM)
            {
                refreshMsg.Add(pair.Key, pair.Value);
            }
            else
            {
                ChatProxy.ChannelSave channel =
                    (ChatProxy.ChannelSave) Enum.Parse(typeof (ChatProxy.ChannelSave),pair.Value.proto.chatChannelType.ToString());
                if (proxy.IsChannelFiltered(channel))
                {
                    refreshMsg.Add(pair.Key, pair.Value);
                }  
            }
        }

       
        View.InitChatMsg(refreshMsg);
    }

    private void OnFteFinish(object param)
    {
        Utils.SetActive(gameObject, true);
    }

    private void OnFteInit(object param)
    {
        // param must be a boxed bool; OnOpen passes false to hide the menu.
        bool isOpen = (bool)param;
        if (!isOpen)
        {
            Utils.SetActive(gameObject, false);
        }
        else
        {
            // Registers the menu under "mainChromeChatMenu" with FTEMask.
            FTEMask.AddTrigger("mainChromeChatMenu", gameObject);
        }
    }

    private void OnDialogClosed(object param)
    {
        View.OnDialogClosed();
    }

    private void OnDialogOpened(object param)
    {
        View.OnDialogOpened();
    }
}
