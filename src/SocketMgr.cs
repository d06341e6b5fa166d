/*
 * Unity component that owns one socket connection and a router, sends requests through the
 * connection's send queue, and collects received messages into a queue that is dispatched a few at
 * a time each frame. Every sent request is keyed by its sequence number across several
 * dictionaries: success and fail callbacks, a timeout counter that grows once per second, a send
 * timestamp and the request id. An RC reply with that number runs the success callback and records
 * a round-trip sample. An error reply, or a counter passing mMaxTimeout, runs the fail callback.
 * Init must run before listeners are added or messages are received, because it creates the
 * router.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EventKit;
using NetKit;
using SLua;
using UnityEngine;
using common;
using proto_structs;

public class SocketMgr : MonoBehaviour, IEventListener
{
    public const byte VERSION = 0;
    /// <summary>
    /// Timeout limit counted in one-second ticks; OnGdsLoaded overwrites it from game data.
    /// </summary>
    private short mMaxTimeout = 10;

    public delegate void ReceiveDelegate(ResponseId responseType, object baseVO);
    public delegate void SuccessCallback();
    public delegate void FailCallbak();
    private delegate void SocketEventHandler();

    NetKit.SocketConnection _conn;
    NetKit.SocketRouter _router;

    /// <summary>
    /// Received messages wait here so Update can dispatch only mOneFrameDealMsgCount of them per
    /// frame, not counting handle ids 1 and 3.
    /// </summary>
    Queue<ReceiveMsg> tobeHandledSocketData = new Queue<ReceiveMsg>();
    private short mOneFrameDealMsgCount = 1;

    const uint MAX_TIMEOUT = 5;

    private class TimeoutCounter {
        public uint count = 0;
        public RequestId requestId;
        public TimeoutCounter() { }
    }

    private object timeoutCountersLock = new object();
    /// <summary>
    /// Keyed by request sequence number; counters are read and written under timeoutCountersLock.
    /// </summary>
    private Dictionary<uint, TimeoutCounter> timeoutCounters = new Dictionary<uint, TimeoutCounter>();
    private Dictionary<uint, SuccessCallback> successCallbacks = new Dictionary<uint, SuccessCallback>();
    private Dictionary<uint, FailCallbak> failCallbacks = new Dictionary<uint, FailCallbak>();

    /// <summary>
    /// Filled when a request is queued and emptied by OnDealWithRc, which uses the timestamp to
    /// compute round-trip time in milliseconds.
    /// </summary>
    private Dictionary<uint, RequestId> requestSeqMap = new Dictionary<uint, RequestId>();
    private Dictionary<uint, ulong> handleTimeStamps = new Dictionary<uint, ulong>();

    /// <summary>
    /// Only these request ids get through before SessionAvailable is set; all other requests are
    /// dropped until then.
    /// </summary>
    private static HashSet<RequestId> bootstrapRequestIdSet;

    private bool sessionAvailable = false;

    /// <summary>
    /// Forwards to the router, so subscribing before Init fails on the null _router.
    /// </summary>
    public event ReceiveDelegate ReceiveHandler
    {
        add { _router.ReceivedHandler += value; }
        remove { _router.ReceivedHandler -= value; }
    }

	public SocketConnectionState State
    {
        get {
            // UnInit is reported before any Connect and also after a failure or loss, because
            // those handlers set _conn to null.
            if (_conn == null)
            {
                return SocketConnectionState.UnInit;
            }
            return _conn.State;
        }
    }

    static SocketMgr()
    {
        bootstrapRequestIdSet = new HashSet<RequestId>();
        bootstrapRequestIdSet.Add(common.RequestId.HEART_BEAT);
        bootstrapRequestIdSet.Add(common.RequestId.H_DEVICE_REG);
        bootstrapRequestIdSet.Add(common.RequestId.H_GET_ANNOUNCEMENT_LIST);
        bootstrapRequestIdSet.Add(common.RequestId.H_GET_REALM_LIST);
        bootstrapRequestIdSet.Add(common.RequestId.H_CAMP_STATUS_LIST);
        bootstrapRequestIdSet.Add(RequestId.H_USER_LOGIN);
        bootstrapRequestIdSet.Add(RequestId.H_CREATE_USER);
        bootstrapRequestIdSet.Add(RequestId.H_GET_CLIENT_RANDOM_KEY);
    }

    public void Init()
    {
        _router = new NetKit.SocketRouter();
        _router.AddListener(ResponseId.RE, OnRE);
        _router.AddListener(ResponseId.RC, OnDealWithRc);
        _router.AddListener(ResponseId.ERROR, OnDealWithError);
        
        var InvokeActionName = "SocketHeartBeat";
        // CancelInvoke with no arguments cancels every invoke on this component, so calling Init
        // again does not add a second heartbeat or checker.
        CancelInvoke();
        // The heartbeat fires at once and then every 180 seconds; the checker below ticks every
        // second, and that second is the unit of mMaxTimeout.
        InvokeRepeating(InvokeActionName, 0, 180f);

        InvokeActionName = "TimeoutChecker";
        InvokeRepeating(InvokeActionName, 0, 1f);

        App.EventMgr.Register(EventId.NewDownLoadFinish, this);
    }

    public void OnGdsLoaded()
    {
        var maxTimeoutParam = GDSKit.parameter.GetInstance("max_timeout");
        var oneFrameParam = GDSKit.parameter.GetInstance("one_frame_deal_msg_count");
        string mt = maxTimeoutParam.parameter_value;
        string oc = oneFrameParam.parameter_value;
        // TryParse writes 0 when a value does not parse, so a bad max_timeout makes requests time
        // out on the first tick, and a bad frame count stops Update from dispatching any queued
        // message.
        short.TryParse(mt, out mMaxTimeout);
        short.TryParse(oc, out mOneFrameDealMsgCount);
    }

    private void SocketHeartBeat()
    {
        if (_conn != null && SocketConnectionState.Connected == _conn.State)
        {
            // Sent without the loading mask and, because its id is HEART_BEAT, without a timeout
            // counter.
            RqData heartBeat = RequestVO.CreateEmpty();
            SendProto(RequestId.HEART_BEAT,
                heartBeat.seqNum, heartBeat, false);
        }
    }

    void OnConnectSuccessEvent(System.Object sender, System.EventArgs e)
    {
        // These handlers defer their work to the main-thread task list before they touch _conn or
        // post events.
        App.TaskMgr.AddMainThreadTasks(delegate ()
        {
            App.EventMgr.Post(EventId.ConnectSuccess, null);
        });
    }
    void OnConnectFailedEvent(System.Object sender, System.EventArgs e)
    {
        App.TaskMgr.AddMainThreadTasks(delegate ()
        {
            // With _conn null, State reports UnInit, and sends and timeout checks return early
            // until Connect runs again.
            _conn = null;
            ResetAllStatus();
            App.EventMgr.Post(EventId.ConnectFailed, null);
        });
    }

    void OnConnectLostEvent(System.Object sender, System.EventArgs e)
    {
        App.TaskMgr.AddMainThreadTasks(delegate ()
        {
            _conn = null;
            ResetAllStatus();
            Tupple<SocketReason, string> info = new Tupple<SocketReason, string>();
            info.Item1 = SocketReason.Null;
            info.Item2 = "Socket connection Lost!";
            App.EventMgr.Post(EventId.ConnectionLost, info);
        });
    }

    protected void Update()
    {
        if (_conn != null &&
            _conn.State == SocketConnectionState.Connected)
        {
            List<SocketData> socketList = new List<SocketData>();
            // Drains every pending batch from the connection and stops at the first null list.
            while (true)
            {
                List<SocketData> tmp = _conn.RecvSocketDataList();
                if (tmp != null)
                {
                    socketList.AddRange(tmp);
                }
                else
                {
                    break;
                }
            }

            if (socketList != null && socketList.Count > 0)
            {
                for (int i = 0; i < socketList.Count; i++)
                {
                    SocketData sk = socketList[i];
                    ReceiveMsg msg = new ReceiveMsg()
                    {
                        data = sk,
                    };
                    // Handle ids 1 and 3 are deserialized now and their timeout counters cleared
                    // at once, so a backlog in the frame-limited queue cannot make an answered
                    // request time out; they are still queued for the router to dispatch.
                    if (sk.handleId == 1)
                    {
                        msg.resolvedObj = _router.DeserializeProto(sk);
                        OnReceiveRC(msg.resolvedObj);
                    }
                    if (sk.handleId == 3)
                    {
                        msg.resolvedObj = _router.DeserializeProto(sk);
                        OnReceiveError(msg.resolvedObj);
                    }
                    tobeHandledSocketData.Enqueue(msg);
                }
            }
        }

        int count = 0;
        while (count < mOneFrameDealMsgCount)
        {
            if (tobeHandledSocketData.Count > 0)
            {
                ReceiveMsg sockData = tobeHandledSocketData.Dequeue();
                _router.DealWithSocketData(sockData);
                // Handle ids 1 and 3 do not count toward the per-frame limit; e.g. with a limit of
                // 1 and a queue of RC, RC, data, all three are dispatched in one frame.
                if (sockData.data.handleId != 1 &&
                    sockData.data.handleId != 3)
                {
                    ++count;
                }
            }
            else
            {
                break;
            }
        }
    }

    void OnApplicationQuit()
    {
        Close();
    }

    private void ResetAllStatus()
    {
        // Clears the pending callbacks and timeout counters and hides the loading screen when the
        // GUI manager exists.
        successCallbacks.Clear();
        failCallbacks.Clear();
        timeoutCounters.Clear();

        if (App.GUIMgr != null)
        {
            App.GUIMgr.ShowScreenLoading(false);
        }
        
    }

    public bool SessionAvailable
    {
        get { return sessionAvailable; }
        set { this.sessionAvailable = value; }
    }

    private void SendProtoImp(RequestId requestType, object baseVO, SocketEventHandler onSendOK)
    {
        // In fake mode nothing is sent, but the request event is still posted and onSendOK still
        // registers the bookkeeping; SendProto skips the timeout counter in this mode.
        if (AppEnv.IsFTEFakeFode)
        {
            App.EventMgr.Post(EventId.SocketRequest, requestType);
            onSendOK();
            return;
        }
        // Requests dropped here or by the session check below never run onSendOK, so no callbacks,
        // timeout or timestamp are registered for them.
        if (_conn == null || _conn.State != SocketConnectionState.Connected)
        {
            return;
        }

        if (!sessionAvailable && !bootstrapRequestIdSet.Contains(requestType))
        {
            return;
        }

        NetKit.PBMsg sendMsg = new NetKit.PBMsg();
        sendMsg.handle_id_ = (short)requestType;
        sendMsg.obj_ = baseVO;
        sendMsg.comeFromLua = false;
        // Locked on the queue object itself, so any other code using pb_send_ must lock the same
        // object.
        lock (_conn.pb_send_)
        {
            _conn.pb_send_.Enqueue(sendMsg);
        }

        onSendOK();
    }

    private void LuaSendProtoImp(RequestId requestType, ByteArray baseVO, SocketEventHandler onSendOK)
    {
        if (AppEnv.IsFTEFakeFode)
        {
            App.EventMgr.Post(EventId.SocketRequest, requestType);
            onSendOK();
            return;
        }
        if (_conn == null || _conn.State != SocketConnectionState.Connected)
        {
            return;
        }

        if (!sessionAvailable && !bootstrapRequestIdSet.Contains(requestType))
        {
            return;
        }

        NetKit.PBMsg sendMsg = new NetKit.PBMsg();
        sendMsg.handle_id_ = (short)requestType;
        sendMsg.byteArray = baseVO;
        sendMsg.comeFromLua = true;
        lock (_conn.pb_send_)
        {
            _conn.pb_send_.Enqueue(sendMsg);
        }

        onSendOK();
    }

    /// <summary>
    /// Turns a queued message into wire form, using the request id as the handle id and VERSION as
    /// the version. Lua messages carry ready-made bytes; other messages are serialized with
    /// protobuf-net's default runtime model. The request event is posted for every message
    /// converted.
    /// </summary>
    public static NetKit.SocketData ConvertToSocketData(NetKit.PBMsg pb)
    {
        RequestId requestType = (RequestId)pb.handle_id_;
        object baseVO = pb.obj_;
        ByteArray byteArrrayVO = pb.byteArray;
        App.EventMgr.Post(EventId.SocketRequest, requestType);
        NetKit.SocketData socketData = new NetKit.SocketData();
        socketData.handleId = (short)requestType;
        socketData.version = VERSION;

        if ((baseVO != null && ProtoBuf.Meta.RuntimeTypeModel.Default.CanSerialize(baseVO.GetType())) ||
            (byteArrrayVO != null && ProtoBuf.Meta.RuntimeTypeModel.Default.CanSerialize(byteArrrayVO.data.GetType())))
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] byte_data;
                bool comeFromLua = pb.comeFromLua;
                if (comeFromLua)
                {
                    byte_data = byteArrrayVO.data;
                }
                else
                {
                    ProtoBuf.Meta.RuntimeTypeModel.Default.Serialize(ms, baseVO);
                    byte_data = ms.ToArray();
                }
                socketData.data = byte_data;
            }
        }
        else
        {
            // If neither payload passes the serializability check, data stays null and only an
            // error is logged; the SocketData is still returned.
            DebugLogger.LogError("Can not serialize object to proto: " + requestType, DebuggerType.Common);
        }

        return socketData;
    }

    public void Connect(string ip, int port)
    {
        // Each call builds a new connection and subscribes the three handlers to it before it
        // connects.
        _conn = new NetKit.SocketConnection();
        _conn.ConnectionSuccess += OnConnectSuccessEvent;
        _conn.ConnectionFailed += OnConnectFailedEvent;
        _conn.ConnectionLost += OnConnectLostEvent;
        _conn.Connect(ip, port);
    }

    public void Close()
    {
        if (_conn != null)
        {
            _conn.Close();
        }
    }

    public void AddListener(ResponseId responseType, Action<object> responseCallback)
    {
        _router.AddListener(responseType, responseCallback);
    }
    public void RmListener(ResponseId responseType, Action<object> responseCallback)
    {
        _router.RmListener(responseType, responseCallback);
    }


    void TimeoutChecker()
    {
        if (_conn == null)
        {
            return;
        }
        lock (timeoutCountersLock)
        {
            List<Tupple<uint, RequestId>> timedoutSeqs
                = new List<Tupple<uint, RequestId>>();
            // Every tick increments each pending counter; with mMaxTimeout 10 a counter reaches 11
            // and expires on the eleventh tick after the request was queued.
            foreach (KeyValuePair<uint, SocketMgr.TimeoutCounter> kvp in timeoutCounters)
            {
                timeoutCounters[kvp.Key].count = timeoutCounters[kvp.Key].count + 1;
                if (timeoutCounters[kvp.Key].count > mMaxTimeout) 
                {
                    Tupple<uint, RequestId> seqRequestId = new Tupple<uint, RequestId>();
                    seqRequestId.Item1 = kvp.Key;
                    seqRequestId.Item2 = kvp.Value.requestId;
                    timedoutSeqs.Add(seqRequestId);
                }
            }
            // Expired entries are collected first and handled afterwards, because OnReceiveError
            // removes them from timeoutCounters, and a dictionary cannot change while it is being
            // enumerated.
            foreach (Tupple<uint, RequestId> requestTimedout in timedoutSeqs)
            {
                // A synthetic RpError carrying only the sequence number goes through the same path
                // as a real error: counter removed, fail callback run, callbacks cleared,
                // RpErrorReceived posted.
                RpError respError = new RpError();
                respError.seqNum = requestTimedout.Item1;
                OnReceiveError(respError);
                OnDealWithError(respError);
                ClearCallbacks(requestTimedout.Item1);
            }
            if (timedoutSeqs.Count > 0)
            {
                // Only one Timeout event per tick, however many requests expired.
                App.EventMgr.Post(EventId.Timeout, null);
            }
        }
       
    }

    public void FakeReceivedAllRCs()
    {
        // Keys are copied first because OnDealWithRc removes entries from successCallbacks during
        // the loop. Only requests that have a success callback are completed, and OnDealWithRc
        // asserts that each has a timestamp and a request id.
        List<uint> removecallbackKeys = new List<uint>();
        foreach(var callback in successCallbacks)
        {
            removecallbackKeys.Add(callback.Key);
        }
        foreach(var removeKey in removecallbackKeys)
        {
            RpRC rc = new RpRC();
            rc.seqNum = removeKey;
            OnReceiveRC(rc);
            OnDealWithRc(rc);
        }
    }

    public void FakeDispatch(ResponseId responseId, object protoVo)
    {
        _router.FakeDispatch(responseId, protoVo);
    }

    public void SendProto(RequestId requestType, uint seqNum, object baseVO, 
        bool showMask = true,
        SuccessCallback successCallback = null, 
        FailCallbak failCallback = null)
    {
        SuccessCallback showLoadingSuccessCallback;
        FailCallbak showLoadingFail;
        // With the mask on, both callbacks are wrapped so that they hide the loading screen first;
        // the wrappers exist even when the caller passed no callback.
        if (showMask)
        {
            showLoadingSuccessCallback = delegate()
            {
                if (showMask) 
                    App.GUIMgr.ShowScreenLoading(false);
                if (successCallback != null)
                {
                    successCallback();
                }
            };
            showLoadingFail = delegate()
            {
                if (showMask) 
                    App.GUIMgr.ShowScreenLoading(false);
                if (failCallback != null)
                {
                    failCallback();
                }
            };
        }
        else
        {
            showLoadingSuccessCallback = successCallback;
            showLoadingFail = failCallback;
        }

        // Runs only after SendProtoImp has queued the request, or in fake mode. Dictionary.Add
        // throws if seqNum is already pending, so each request in flight needs its own sequence
        // number.
        SocketEventHandler show = delegate()
        {
            if (showLoadingSuccessCallback != null)
            {
                successCallbacks.Add(seqNum, showLoadingSuccessCallback);
            }
            if (showLoadingFail != null)
            {
                failCallbacks.Add(seqNum, showLoadingFail);
            }
            if (requestType != RequestId.HEART_BEAT && !AppEnv.IsFTEFakeFode)
            {
                lock (timeoutCountersLock)
                {
                    TimeoutCounter timeout = new TimeoutCounter();
                    timeout.requestId = requestType;
                    timeoutCounters.Add(seqNum, timeout);
                }
            }
            if (showMask) App.GUIMgr.ShowScreenLoading(true);

            handleTimeStamps.Add(seqNum, Utils.UnixTimeMS);
            requestSeqMap.Add(seqNum, requestType);
        };
        
        SendProtoImp(requestType, baseVO, show);
    }

    /// <summary>
    /// Registers the same bookkeeping as SendProto, but the payload is bytes already serialized on
    /// the Lua side and sent as they are.
    /// </summary>
    public void LuaSendProto(RequestId requestType, uint seqNum, ByteArray baseVO,
        bool showMask = true,
        SuccessCallback successCallback = null,
        FailCallbak failCallback = null) 
    {
        SuccessCallback showLoadingSuccessCallback;
        FailCallbak showLoadingFail;
        if (showMask) {
            showLoadingSuccessCallback = delegate () {
                if (showMask)
                    App.GUIMgr.ShowScreenLoading(false);
                if (successCallback != null) {
                    successCallback();
                }
            };
            showLoadingFail = delegate () {
                if (showMask)
                    App.GUIMgr.ShowScreenLoading(false);
                if (failCallback != null) {
                    failCallback();
                }
            };
        }
        else {
            showLoadingSuccessCallback = successCallback;
            showLoadingFail = failCallback;
        }

        SocketEventHandler show = delegate () {
            if (showLoadingSuccessCallback != null) {
                successCallbacks.Add(seqNum, showLoadingSuccessCallback);
            }
            if (showLoadingFail != null) {
                failCallbacks.Add(seqNum, showLoadingFail);
            }
            if (requestType != RequestId.HEART_BEAT && !AppEnv.IsFTEFakeFode) {
                lock (timeoutCountersLock) {
                    TimeoutCounter timeout = new TimeoutCounter();
                    timeout.requestId = requestType;
                    timeoutCounters.Add(seqNum, timeout);
                }
            }
            if (showMask) App.GUIMgr.ShowScreenLoading(true);

            handleTimeStamps.Add(seqNum, Utils.UnixTimeMS);
            requestSeqMap.Add(seqNum, requestType);
        };

        LuaSendProtoImp(requestType, baseVO, show);
    }

    /// <summary>
    /// Called on receipt, before the throttled dispatch, so it only stops the timeout; callbacks
    /// run later in OnDealWithRc.
    /// </summary>
    private void OnReceiveRC(object vo)
    {
        RpRC RC = vo as RpRC;
        ClearTimeout(RC.seqNum);
    }

    private void OnDealWithRc(object vo)
    {
        RpRC RC = vo as RpRC;
        Utils.Assert(handleTimeStamps.ContainsKey(RC.seqNum), string.Empty);
        Utils.Assert(requestSeqMap.ContainsKey(RC.seqNum), string.Empty);

        // The round trip runs from queuing to dispatch; e.g. queued at 1,000 ms and dispatched at
        // 1,250 ms gives a 250 ms sample filed under the request id's name.
        ulong rttMs = Utils.UnixTimeMS - handleTimeStamps[RC.seqNum];
        RequestId reqId = requestSeqMap[RC.seqNum];

        App.StatisticsMgr.AddRequestSample(new string[] { reqId.ToString(), "Requests" }, rttMs);

        handleTimeStamps.Remove(RC.seqNum);
        requestSeqMap.Remove(RC.seqNum);

        // No entry exists when SendProto got neither a success callback nor the mask.
        if (successCallbacks.ContainsKey(RC.seqNum))
        {
            successCallbacks[RC.seqNum].Invoke();
        }

        ClearCallbacks(RC.seqNum);
    }

    private void OnRE(object vo)
    {
    }

    private void ClearCallbacks(uint seqNum)
    {
        if (successCallbacks.ContainsKey(seqNum))
        {
            successCallbacks.Remove(seqNum);
        }
        if (failCallbacks.ContainsKey(seqNum))
        {
            failCallbacks.Remove(seqNum);
        }
    }

    private void ClearTimeout(uint seqNum)
    {
        if (timeoutCounters.ContainsKey(seqNum))
        {
            timeoutCounters.Remove(seqNum);
        }
    }

    private void OnReceiveError(object vo)
    {
        RpError error = vo as RpError;
        ClearTimeout(error.seqNum);
    }

    private void OnDealWithError(object vo)
    {
        RpError error = vo as RpError;
        // The loading screen is hidden on any error, even for requests sent without the mask.
        App.GUIMgr.ShowScreenLoading(false);

        if (failCallbacks.ContainsKey(error.seqNum))
        {
            failCallbacks[error.seqNum].Invoke();
        }

        ClearCallbacks(error.seqNum);

        App.EventMgr.Post(EventId.RpErrorReceived, error);
    }

    /// <summary>
    /// Registered in Init; only NewDownLoadFinish is acted on, by passing it to the router.
    /// </summary>
    public void OnEvent(EventId eventId, object param)
    {
        switch (eventId)
        {
            case EventId.NewDownLoadFinish:
                _router.OnNewDownLoadFinish();
                break;
            default:
                break;
        }
    }
}
