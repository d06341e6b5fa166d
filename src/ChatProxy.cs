/*
 * Keeps an in-memory chat history for the client, sends outgoing chat messages, and drives
 * automatic playback of incoming voice messages. Each incoming message is checked for duplicates,
 * stored in allMsg under a local running index, and that index is queued in a capped per-channel
 * FIFO; evicting an old index also drops its voice bookkeeping. The channel mask, the
 * voice-channel mask and the auto-play switch are saved in PlayerPrefs, and changes are announced
 * with ChatFilterUpdated. Voice messages are parsed into a length and a server id. Recent voice
 * messages from other players can be queued for auto-play, and each heartbeat event starts at most
 * one of them. DoInit must run before messages are added or queried, since it creates the message
 * stores and registers the listeners that DoDestroy removes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using common;
using proto_structs;
using UnityEngine;

public class ChatProxy : Proxy, EventKit.IEventListener
{
    /// <summary>
    /// PlayerPrefs keys under which the two channel masks and the auto-play switch are kept between
    /// sessions.
    /// </summary>
    private const string CHANNEL_FILTER = "CHANNEL_FILTER";
    private const string CHANNEL_VOICE_CHAR_FILTER = "CHANNEL_VOICE_CHAT_FILTER";
    private const string WIFI_AUTO_PLAY = "WIFI_AUTO_PLAY_SETTING";

    /// <summary>
    /// Per-channel cap: once a channel queue holds 150 indexes, AddMsg evicts the oldest one before
    /// storing the new message.
    /// </summary>
    private const int MAX_MSG_EACH_CHANNEL = 150;
    /// <summary>
    /// Number of evictions after which AddMsg posts ChatFilterUpdated. For example, the 30th
    /// eviction posts the event and resets reloadCounter to 0.
    /// </summary>
    private const int RELOAD_COUNTER_GAP = 30;
    /// <summary>
    /// Largest allowed gap, in the units of CurrentServerTime and sendAt, between now and a voice
    /// message's send time for the message to be marked unplayed and considered for auto-play.
    /// </summary>
    private const int TALlK_INTERVAL = 10;

    /// <summary>
    /// The index only ever increases and is not reset by ClearAllMsgs, so keys stay unique across
    /// evictions and clears.
    /// </summary>
    private int msgIndex = 1; //messageId 从1开始，因为在打开界面的时候选择的是tab[0]
    /// <summary>
    /// allMsg and channelMsg hold the same indexes, so every add or removal has to touch both to
    /// keep GetMsgByChannel's lookups valid.
    /// </summary>
    private Dictionary<int, ChatMessageTrans> allMsg;
    private Dictionary<ChatChannelType, Queue<int>> channelMsg;
    /// <summary>
    /// Bit masks over ChannelSave values. The default 0x7 sets the realm (0x1), camp (0x2) and
    /// alliance (0x4) bits.
    /// </summary>
    private int channelFilter = 0x7;
    private int voiceChannelFilter = 0x7;
    private int wifiAutoPlay = 1;//默认开启
    /// <summary>
    /// Evictions counted since the last ChatFilterUpdated post made by AddMsg.
    /// </summary>
    private int reloadCounter;

    private ulong _LastMsgTimestamp;

    public ulong LastMsgTimestamp { get { return _LastMsgTimestamp; } set { _LastMsgTimestamp = value; } }

    /*===================================================聊天信息*/

    public override void DoInit()
    {
        // The stores must exist before the CHAT_MSG listener is added, because OnChatMsgReceived
        // writes into them.
        InitAllMsg();
        InitChannelFilter();
        App.SocketMgr.AddListener(ResponseId.CHAT_MSG, OnChatMsgReceived);
        App.EventMgr.Register(EventId.HeartBeat, this);
        App.EventMgr.Register(EventId.ChatFullMenuStateChange, this);
        App.EventMgr.Register(EventId.PlayerUpdate, this);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.CHAT_MSG, OnChatMsgReceived);
        App.EventMgr.Remove(EventId.HeartBeat, this);
        App.EventMgr.Remove(EventId.ChatFullMenuStateChange, this);
        App.EventMgr.Remove(EventId.PlayerUpdate, this);
    }

    private void InitAllMsg()
    {
        allMsg = new Dictionary<int, ChatMessageTrans>();
        channelMsg = new Dictionary<ChatChannelType, Queue<int>>();
        InitChannelMsgDic();
    }

    /// <summary>
    /// Only these four channel types get queues. AddMsg, GetMsgByChannel and ClearMsgsByChannel
    /// index channelMsg directly, so a message must carry one of these types.
    /// </summary>
    private void InitChannelMsgDic()
    {
        channelMsg.Add(ChatChannelType.CH_REALM, new Queue<int>());
        channelMsg.Add(ChatChannelType.CH_CAMP, new Queue<int>());
        channelMsg.Add(ChatChannelType.CH_ALLIANCE, new Queue<int>());
        channelMsg.Add(ChatChannelType.CH_SYSTEM, new Queue<int>());
    }

    /// <summary>
    /// For each setting, a saved value replaces the field default. Otherwise the default is
    /// written, so the key exists on the next launch.
    /// </summary>
    private void InitChannelFilter()
    {
        if (PlayerPrefs.HasKey(CHANNEL_FILTER))
        {
            channelFilter = PlayerPrefs.GetInt(CHANNEL_FILTER);
        }
        else
        {
            PlayerPrefs.SetInt(CHANNEL_FILTER, channelFilter);
        }

        if (PlayerPrefs.HasKey(CHANNEL_VOICE_CHAR_FILTER))
        {
            voiceChannelFilter = PlayerPrefs.GetInt(CHANNEL_VOICE_CHAR_FILTER);
        }
        else
        {
            PlayerPrefs.SetInt(CHANNEL_VOICE_CHAR_FILTER, voiceChannelFilter);
        }

        //智能播放开关
        if (PlayerPrefs.HasKey(WIFI_AUTO_PLAY))
        {
            wifiAutoPlay = PlayerPrefs.GetInt(WIFI_AUTO_PLAY);
        }
        else
        {
            PlayerPrefs.SetInt(WIFI_AUTO_PLAY, wifiAutoPlay);
        }
    }


    /// <summary>
    /// Scans every stored message. When both msgIds are null or empty, a match needs the same
    /// isSystem flag, the same sendAt and the same sender playerId, and system messages also need
    /// the same msgType. Otherwise the msgId strings are compared. For example, two non-system
    /// messages without ids, both sent at 1000 by player "p1", count as duplicates.
    /// </summary>
    private bool CheckMsgDuplicate(ChatMessageTrans msg)
    {
        foreach (var m in allMsg)
        {
            if (string.IsNullOrEmpty(msg.proto.msgId) && string.IsNullOrEmpty(m.Value.proto.msgId))
            {
                if (!msg.proto.isSystem
                && !m.Value.proto.isSystem
                && m.Value.proto.sendAt == msg.proto.sendAt
                && m.Value.proto.senderPlayerInfo.playerId == msg.proto.senderPlayerInfo.playerId)
                {
                    return true;
                }
                else if (msg.proto.isSystem
                    && m.Value.proto.isSystem
                    && m.Value.proto.sendAt == msg.proto.sendAt
                    && m.Value.proto.senderPlayerInfo.playerId == msg.proto.senderPlayerInfo.playerId
                    && msg.proto.msgType == m.Value.proto.msgType)
                {
                    return true;
                }
            }
            else if (string.Equals(msg.proto.msgId, m.Value.proto.msgId))
            {
                return true;
            }
        }
        return false;
    }

    private void AddMsg(ChatMessageTrans msg)
    {
        // A duplicate is dropped before msgIndex or any queue changes.
        if (CheckMsgDuplicate(msg)) return;

        var chType = msg.proto.chatChannelType;
        int removeId = -1;
        // Eviction removes the oldest index of this channel only, so channels do not push each
        // other out.
        if (channelMsg[chType].Count >= MAX_MSG_EACH_CHANNEL)
        {
            removeId = channelMsg[chType].Dequeue();
            allMsg.Remove(removeId);
            CheckDelVoiceData(removeId);
            reloadCounter++;
            if (reloadCounter >= RELOAD_COUNTER_GAP)
            {
                App.EventMgr.Post(EventId.ChatFilterUpdated, null);
                reloadCounter = 0;
            }
        }

        //语音消息处理
        ProcessVoiceMsg(msg);

        allMsg.Add(msgIndex, msg);
        channelMsg[chType].Enqueue(msgIndex);
        msgIndex++;
    }

    /// <summary>
    /// The returned dictionary is a new copy, so callers can iterate or change it without touching
    /// the store. The message objects themselves are shared.
    /// </summary>
    public Dictionary<int,ChatMessageTrans> GetAllMsg()
    {
        return new Dictionary<int, ChatMessageTrans>(allMsg);
    }

    /// <summary>
    /// Other channels come back in arrival order. For realm, system messages are appended and the
    /// combined list is sorted by ascending sendAt.
    /// </summary>
    public List<ChatMessageTrans> GetMsgByChannel(ChatChannelType t)
    {
        List<ChatMessageTrans> tmpList = new List<ChatMessageTrans>();
        
        foreach(int i in channelMsg[t])
        {
            tmpList.Add(allMsg[i]);
        }

        if(t==ChatChannelType.CH_REALM)
        {
            foreach(int i in channelMsg[ChatChannelType.CH_SYSTEM])
            {
                tmpList.Add(allMsg[i]);
            }

            tmpList.Sort((x, y) =>
            {
                // For example, sendAt 100 against 250 gives a negative result, so the message sent
                // at 100 sorts first.
                return (int)(x.proto.sendAt - y.proto.sendAt);
            });
        }

        return tmpList;
    }

    public int GetChannelFilter()
    {
        return channelFilter;
    }

    public int GetVoiceChannelFilter()
    {
        return voiceChannelFilter;
    }

    /// <summary>
    /// True when any bit of the ChannelSave value is set in the mask. CH_SYSTEM (0x6) therefore
    /// tests the camp and alliance bits together.
    /// </summary>
    public bool IsChannelFiltered(ChannelSave cs)
    {
        return (channelFilter & (int)cs) > 0;
    }

    public bool IsVoiceChannelFiltered(ChannelSave cs)
    {
        return (voiceChannelFilter & (int)cs) > 0;
    }

    /// <summary>
    /// 是否打开智能语音播放
    /// </summary>
    /// <returns></returns>
    public bool IsWifiAutoPlay()
    {
        // Any positive stored value counts as on.
        return wifiAutoPlay > 0;
    }

    /// <summary>
    /// Unlike the other setters, this one persists the mask and posts the event even when the value
    /// is unchanged.
    /// </summary>
    public void SetChannelFilter(int newFilter)
    {
        channelFilter = newFilter;
        PlayerPrefs.SetInt(CHANNEL_FILTER, newFilter);

        App.EventMgr.Post(EventId.ChatFilterUpdated, null);
    }

    public void SetVoiceChannelFilter(int newFilter)
    {
        if (voiceChannelFilter != newFilter)
        {
            voiceChannelFilter = newFilter;
            PlayerPrefs.SetInt(CHANNEL_VOICE_CHAR_FILTER, voiceChannelFilter);

            App.EventMgr.Post(EventId.ChatFilterUpdated, null);
        }
    }

    /// <summary>
    /// 设置所有聊天频道选项
    /// </summary>
    /// <param name="newChannelFilter"></param>
    /// <param name="newVoiceChannelFilter"></param>
    /// <param name="wifiAutoPlay">1:开启，0:关闭</param>
    public void SetAllChannelFilter(int newChannelFilter, int newVoiceChannelFilter, int wifiAutoPlay)
    {
        // Only the settings that changed are written to PlayerPrefs, and a single
        // ChatFilterUpdated event covers all of them.
        if (newChannelFilter != channelFilter || newVoiceChannelFilter != voiceChannelFilter || this.wifiAutoPlay != wifiAutoPlay)
        {
            if (newChannelFilter != channelFilter)
            {
                channelFilter = newChannelFilter;
                PlayerPrefs.SetInt(CHANNEL_FILTER, channelFilter);
            }

            if (newVoiceChannelFilter != voiceChannelFilter)
            {
                voiceChannelFilter = newVoiceChannelFilter;
                PlayerPrefs.SetInt(CHANNEL_VOICE_CHAR_FILTER, voiceChannelFilter);
            }

            if (this.wifiAutoPlay != wifiAutoPlay)
            {
                this.wifiAutoPlay = wifiAutoPlay;
                PlayerPrefs.SetInt(WIFI_AUTO_PLAY, wifiAutoPlay);
            }

            App.EventMgr.Post(EventId.ChatFilterUpdated, null);
        }
    }


    /// <summary>
    /// Voice dictionaries, the auto-play queue and msgIndex are left as they are.
    /// </summary>
    public void ClearAllMsgs()
    {
        allMsg.Clear();
        // Clear removes the channel keys themselves, so InitChannelMsgDic has to rebuild them or
        // later channel lookups fail.
        channelMsg.Clear();
        InitChannelMsgDic();

        resend_cache.Clear();
    }

    public void ClearMsgsByChannel(ChatChannelType type)
    {
        // The keys are copied first, because removing entries from a Dictionary while enumerating
        // it throws.
        List<int> keys = new List<int>(allMsg.Keys);
        foreach (var k in keys)
        {
            if (allMsg[k].proto.chatChannelType == type)
            {
                allMsg.Remove(k);
            }
        }
        channelMsg[type].Clear();
    }

    /*===================================================聊天协议*/

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="t">频道</param>
    /// <param name="msg">消息</param>
    /// <param name="ty">消息类型,默认为文字和图片消息 在该消息的基础上加上玩家的基本信息(allianceName, campIcon, vipIcon, playId等), 之后存入messages里面</param>
    /// <param name="voiceFileId">语音消息时, gvoice的fileId</param>
    public void SendMessage(ChatChannelType t, string msg, Action<RpChatMessage> beforeSendCallback, ChatMsgType ty = ChatMsgType.TEXT, ChatShareInfo shareInfo = null, string voiceFileId = null, Action successCallback = null, Action failCallback = null)
    {
        // The channel string is the realm id, the camp type or the alliance id. Any other channel
        // type, or alliance chat without an alliance, logs an error and sends nothing.
        string channel = string.Empty;
        var player = App.ProxyMgr.PlayerProxy.player;
        switch (t)
        {
            case ChatChannelType.CH_REALM:
                channel = player.realmId.ToString();
                break;
            case ChatChannelType.CH_CAMP:
                channel = player.campType.ToString();
                break;
            case ChatChannelType.CH_ALLIANCE:
                if (!string.IsNullOrEmpty(player.allianceId))
                {
                    channel = player.allianceId.ToString();
                }
                else
                {
                    Debug.LogError("You are not in any alliance.");
                    return;
                }
                break;
            default:
                Debug.LogError("You cannot speak here.");
                return;
        }

        var rqChat = RequestVO.Create<RqChat>();
        rqChat.channelType = t;
        rqChat.channel = channel;
        rqChat.msg = msg;
        rqChat.msgType = ty;
        rqChat.shareInfo = shareInfo;
        rqChat.chatMessage = System.Text.Encoding.UTF8.GetBytes(msg);

        // For voice, msg carries the text that ProcessVoiceMsg later parses as the length,
        // followed by '|' and the file id. For example, "12" and "f1" give "12|f1".
        if (ty == ChatMsgType.VOICE)
        {
            //chatMessage存储格式：voice_next_time|语音fileid (str形式)
            string chatMsg = msg + '|' + voiceFileId;
            rqChat.chatMessage = System.Text.Encoding.UTF8.GetBytes(chatMsg);
            rqChat.msg = chatMsg;//走回头路：存一下
        }

        //重新构建Msg
        var chatMsg1 = new RpChatMessage();
        chatMsg1.chatChannelType = t;
        chatMsg1.messageInfo = new MessageInfo();
        if (ty == ChatMsgType.VOICE)
        {
            // The "N" format adds 32 hex digits, so each voice send gets a distinct text, such as
            // "12_" plus a GUID. That text is the resend-cache key for voiceFileId.
            string textContent = msg + "_" + System.Guid.NewGuid().ToString("N");
            AddResendVoiceCache(textContent, voiceFileId);
            chatMsg1.messageInfo.chatMessage = textContent;
        }
        else
        {
            chatMsg1.messageInfo.chatMessage = msg;
        }
        chatMsg1.messageInfo.shareInfo = shareInfo;

        chatMsg1.chatChannel = channel;
        chatMsg1.msgType = ty;
        chatMsg1.sendAt = App.ProxyMgr.ApplicationProxy.CurrentServerTime;

        chatMsg1.senderPlayerInfo = new RpPlayerInfo();
        chatMsg1.senderPlayerInfo.playerId = player.id;
        chatMsg1.senderPlayerInfo.playerIcon = player.icon;
        chatMsg1.senderPlayerInfo.playerName = player.name;
        chatMsg1.senderPlayerInfo.camp = player.campType;

        // Alliance fields are filled only for players in an alliance, and they are read from
        // AllianceProxy.
        if (!string.IsNullOrEmpty(player.allianceId))
        {
            chatMsg1.senderPlayerInfo.allianceId = player.allianceId;
            var allianceInfo = App.ProxyMgr.AllianceProxy.allianceInfo;
            chatMsg1.senderPlayerInfo.allianceName = allianceInfo.name;
            chatMsg1.senderPlayerInfo.allianceTag = allianceInfo.tag;
            chatMsg1.senderPlayerInfo.allianceFlag = allianceInfo.flag;
        }

        // This is invoked without a null check, so the callback is required.
        beforeSendCallback(chatMsg1);

        // The success and fail callbacks are optional, and each is null-checked inside its lambda.
        App.SocketMgr.SendProto(RequestId.H_PUT_CHAT_MSG, rqChat.rqData.seqNum, rqChat,
                             false,
                             () =>
                             {
                                 if (successCallback != null)
                                 {
                                     successCallback.Invoke();
                                 }
                             },
                             () =>
                             {
                                 if (failCallback != null)
                                 {
                                     failCallback.Invoke();
                                 }
                             });
    }


    private void OnChatMsgReceived(object rp)
    {
        ChatMessageTrans msg = new ChatMessageTrans(rp as RpChatMessage);
        // msgIndex is captured before AddMsg runs, so it equals the key AddMsg will assign.
        // ChatMsgReceived listeners therefore get the storage index with the message.
        Tupple<int, ChatMessageTrans> rpWithKey = new Tupple<int, ChatMessageTrans>();
        rpWithKey.Item1 = msgIndex;
        rpWithKey.Item2 = msg;
        // The event is posted only for messages that pass the duplicate check.
        if (msg != null && !CheckMsgDuplicate(msg))
        {
            AddMsg(msg);

            App.EventMgr.Post(EventId.ChatMsgReceived, rpWithKey);
        }
    }

    //////////////////////////////////////////////////////////////// VOICE ////////////////////////////////////////////////////////////
    public bool HasMicrophone
    {
        get
        {
            return UnityEngine.Microphone.devices.Length > 0;
        }
    }

    public bool HasMicrophoneAuth
    {
        get
        {
            return Application.HasUserAuthorization(UserAuthorization.Microphone);
        }
    }

    //处理语音消息
    private bool CheckTalkInterval(ulong currTimeStamp, ulong sendTimeStamp)
    {
        // Ulong subtraction wraps when sendAt is later, and the unchecked int cast turns small
        // wraps back into negatives. For example, now 1000 and sent 1003 gives -3, and Abs gives
        // 3. Now 1005 and sent 1000 gives 5. Both are within 10.
        return Math.Abs((int)(currTimeStamp - sendTimeStamp)) <= TALlK_INTERVAL;
    }

    /// <summary>
    /// voiceIndexDic maps a message index to its server id, and voiceData maps a server id to its
    /// parsed details. autoPlayQueue and unPlayVoiceTalkList hold message indexes.
    /// </summary>
    private Dictionary<int, string> voiceIndexDic = new Dictionary<int, string>();
    private Dictionary<string, SimpleVoiceData> voiceData = new Dictionary<string, SimpleVoiceData>();
    private Queue<int> autoPlayQueue = new Queue<int>();
    private HashSet<int> unPlayVoiceTalkList = new HashSet<int>();

    private void ProcessVoiceMsg(ChatMessageTrans msg)
    {
        if (msg.proto.msgType != ChatMsgType.VOICE)
        {
            return;
        }

        //解析语音消息
        string[] infos = msg.proto.messageInfo.chatMessage.Split('|');
        // Only text with exactly one '|' yields voice data. A length that fails to parse stays 0.
        // A later message with the same server id overwrites the entry.
        if (infos.Length == 2)
        {
            voiceIndexDic[msgIndex] = infos[1];
            SimpleVoiceData inf = new SimpleVoiceData();
            inf.msgId = msgIndex;
            inf.serverId = infos[1];
            int length = 0;
            int.TryParse(infos[0], out length);
            inf.lenghth = length;
            voiceData[inf.serverId] = inf;
        }

        //播放语音
        if (!ChatUtil.IsMine(msg.proto) && CheckTalkInterval(App.ProxyMgr.ApplicationProxy.CurrentServerTime, msg.proto.sendAt))
        {
            unPlayVoiceTalkList.Add(msgIndex);
            CheckAutoPlayVoice(msgIndex, msg.proto.chatChannelType);
        }
    }

    /// <summary>
    /// Queuing needs local-area-network reachability, the auto-play switch, and both mask bits for
    /// the message's channel. While the full chat menu is open, the channel must also be the
    /// selected one.
    /// </summary>
    private void CheckAutoPlayVoice(int index, ChatChannelType chnn)
    {
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return;
        }

        // Parsing by name requires the ChatChannelType name to exist in ChannelSave. The four
        // stored channel names all do.
        ChannelSave cc = (ChannelSave)Enum.Parse(typeof(ChannelSave), chnn.ToString());
        if (!IsWifiAutoPlay())//是否打开了智能播放开开关
        {
            return;
        }
        if (!IsChatFullMenuOpen())
        {
            //判断是否开启聊天频道的播放
            if (IsChannelFiltered(cc) && IsVoiceChannelFiltered(cc))
            {
                autoPlayQueue.Enqueue(index);
            }
        }
        else
        {
            if (chnn == GetSelectedFullMenuChannel())
            {
                if (IsChannelFiltered(cc) && IsVoiceChannelFiltered(cc))
                {
                    autoPlayQueue.Enqueue(index);
                }
            }
        }
    }

    /// <summary>
    /// Called on eviction. It drops the server-id mapping, the parsed voice data and the unplayed
    /// mark for that index.
    /// </summary>
    private void CheckDelVoiceData(int index)
    {
        if (voiceIndexDic.ContainsKey(index))
        {
            string serverId = voiceIndexDic[index];
            if (voiceData.ContainsKey(serverId))
            {
                voiceData.Remove(serverId);
            }
            voiceIndexDic.Remove(index);
        }
        if (unPlayVoiceTalkList.Contains(index))
        {
            unPlayVoiceTalkList.Remove(index);
        }
    }

    /// <summary>
    /// 是否未听的Talk
    /// </summary>
    public bool IsUnPlayVoice(int msgIndex)
    {
        return unPlayVoiceTalkList.Contains(msgIndex);
    }

    /// <summary>
    /// Looks up the message index through the voice data. An unknown server id reports false.
    /// </summary>
    public bool IsUnPlayVoice(string voiceId)
    {
        SimpleVoiceData sd = GetVoiceData(voiceId);
        if (sd == null)
        {
            return false;
        }

        int msgIndex = sd.msgId;

        return IsUnPlayVoice(msgIndex);
    }

    private void MarkVoicePlayed(int msgIndex)
    {
        if (unPlayVoiceTalkList.Contains(msgIndex))
        {
            unPlayVoiceTalkList.Remove(msgIndex);
        }
    }

    public bool IsChatFullMenuOpen()
    {
        return isFullMenuOpened;
    }

    public ChatChannelType GetSelectedFullMenuChannel()
    {
        return fullMenuChannel;
    }

    public void CancelAutoPlay()
    {
        autoPlayQueue.Clear();
    }

    public SimpleVoiceData GetVoiceData(int msgIdx)
    {
        if (voiceIndexDic.ContainsKey(msgIdx))
        {
            string serverId = voiceIndexDic[msgIdx];
            if (voiceData.ContainsKey(serverId))
            {
                return voiceData[serverId];
            }
        }
        return null;
    }

    /// <summary>
    /// Does nothing while recording or for an unknown server id. Otherwise it stops any playback,
    /// clears the auto-play queue, and marks the message played once playback calls back.
    /// </summary>
    public void SinglePlayTalk(string serverId)
    {
        if (App.SoundRecordMgr.IsRecording)
        {
            return;
        }

        SimpleVoiceData data = GetVoiceData(serverId);
        if (data != null)
        {
            if (App.VoiceTalkPlayMgr.IsPlaying)
            {
                App.VoiceTalkPlayMgr.StopAllPlay();
            }
            InterruptAutoPlay();
            App.VoiceTalkPlayMgr.PlayVoiceTalk(data.msgId, () =>
            {
                MarkVoicePlayed(data.msgId);
            });
        }
    }

    public SimpleVoiceData GetVoiceData(string serverId)
    {
        if (voiceData.ContainsKey(serverId))
        {
            return voiceData[serverId];
        }
        return null;
    }

    public enum ChatUIStateEvent
    {
        DragOut,//拖出
        DrgBack,//拖回
        OnlyClick,//只点击
        ClickFrequent,//连续点击
        Cancel
    }

    /// <summary>
    /// Bit values used with the two masks. CH_SYSTEM (0x6) equals CH_CAMP | CH_ALLIANCE.
    /// </summary>
    public enum ChannelSave
    {
        CH_REALM = 0x1,
        CH_CAMP = 0x2,
        CH_ALLIANCE = 0x4,
        CH_SYSTEM = 0x6
    }

    /*==============================================全屏聊天的播放*/
    private bool isFullMenuOpened = false;
    /// <summary>
    /// Both fields change only in OnChatFullMenuStateChange and only steer CheckAutoPlayVoice and
    /// the queue filtering below.
    /// </summary>
    private ChatChannelType fullMenuChannel = ChatChannelType.CH_REALM;
    /// <summary>
    /// param carries the open flag and the selected channel. Switching channels while open clears
    /// the queue, opening the menu filters the queue, and closing it clears the queue.
    /// </summary>
    private void OnChatFullMenuStateChange(object param)
    {
        Tupple<bool, ChatChannelType> data = param as Tupple<bool, ChatChannelType>;
        if (data.Item1 == isFullMenuOpened)
        {
            if (isFullMenuOpened)
            {
                //打开时切换频道;关闭的时候，不需要切换频道
                if (fullMenuChannel != data.Item2)
                {
                    //清空Queue
                    fullMenuChannel = data.Item2;

                    autoPlayQueue.Clear();
                }
            }
        }
        else
        {
            if (data.Item1)
            {
                isFullMenuOpened = true;
                fullMenuChannel = data.Item2;

                //打开频道
                ChannelSave cc = (ChannelSave)Enum.Parse(typeof(ChannelSave), fullMenuChannel.ToString());
                // The queue is snapshotted so it can be rebuilt with only indexes still stored in
                // allMsg.
                int[] arr = autoPlayQueue.ToArray();
                autoPlayQueue.Clear();
                for (int i = 0; i < arr.Length; i++)
                {
                    int index = arr[i];
                    if (allMsg.ContainsKey(index))
                    {
                        // This tests the voice bit of the newly selected channel, not the channel
                        // of each queued message.
                        if (IsVoiceChannelFiltered(cc))
                        {
                            autoPlayQueue.Enqueue(index);
                        }
                    }
                }
            }
            else
            {
                isFullMenuOpened = false;
                autoPlayQueue.Clear();
            }
        }
    }

    private void InterruptAutoPlay()
    {
        autoPlayQueue.Clear();
    }


    /*=====================================外部事件响应：心跳 AutoPlay */
    public void OnEvent(EventId eventId, object param)
    {
        if (eventId == EventId.HeartBeat)
        {
            OnHeatBeat(param);
        }
        else if (eventId == EventId.ChatFullMenuStateChange)
        {
            OnChatFullMenuStateChange(param);
        }
        else if (eventId == EventId.PlayerUpdate)
        {
            // Runs on every PlayerUpdate. InitVoiceEngine returns early once the engine is
            // initialized.
            InitVoiceEngine();
        }
    }

    private void OnHeatBeat(object param)
    {
        CheckAutoPlay();
    }

    /// <summary>
    /// Runs once per heartbeat. Nothing happens while recording. During playback it can only stop
    /// or clear. Otherwise it starts the next queued message if auto-play is allowed.
    /// </summary>
    private void CheckAutoPlay()
    {
        if (null == App.SoundRecordMgr) 
        {
            return;
        }

        if (App.SoundRecordMgr.IsRecording)
        {
            return;
        }

        if (App.VoiceTalkPlayMgr.IsPlaying)
        {
            // When AppEnv.IsFTE is set, playback is stopped and the queue cleared on every
            // heartbeat.
            if (AppEnv.IsFTE)
            {
                App.VoiceTalkPlayMgr.StopAllPlay();
                InterruptAutoPlay();
            }
            else
            {
                if (!CanAutoPlay())
                {
                    InterruptAutoPlay();
                }
            }
        }
        else
        {
            if (CanAutoPlay())
            {
                // Dequeue cannot fail here, because CanAutoPlay requires a non-empty queue.
                int msgIdx = autoPlayQueue.Dequeue();
                App.VoiceTalkPlayMgr.PlayVoiceTalk(msgIdx, () =>
                {
                    MarkVoicePlayed(msgIdx);
                });
            }
            else if (autoPlayQueue.Count > 0)
            {
                InterruptAutoPlay();
            }
        }
    }

    private bool CanAutoPlay()
    {
        bool isOk = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
        return isOk && IsWifiAutoPlay() && autoPlayQueue.Count > 0;
    }

    /// <summary>
    /// Maps the local text key made in SendMessage to its voice file id. Entries leave only through
    /// RemoveResendCache or ClearAllMsgs.
    /// </summary>
    private Dictionary<string, string> resend_cache = new Dictionary<string, string>();
    public void AddResendVoiceCache(string key, string voiceInfo)
    {
        resend_cache[key] = voiceInfo;
    }
    public void RemoveResendCache(string key)
    {
        if (resend_cache.ContainsKey(key))
        {
            resend_cache.Remove(key);
        }
    }
    public string GetCachedResendVoice(string key)
    {
        if (resend_cache.ContainsKey(key))
        {
            return resend_cache[key];
        }
        return null;
    }

    /// <summary>
    /// 初始化语音引擎
    /// </summary>
    private void InitVoiceEngine()
    {
        if (App.VoiceMgr.HasInit())
        {
            return;
        }
        App.VoiceMgr.InitGVoice(App.ProxyMgr.PlayerProxy.playerId);
        App.SoundRecordMgr.Init();
        App.VoiceTalkPlayMgr.Init();
    }
}
