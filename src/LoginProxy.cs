/*
 * Drives the client login handshake over the socket. It picks a server host, requests a random key
 * that also syncs server time, registers the device with an RSA-encrypted mobile id, fetches
 * announcements, realms and camp lists, then logs in or creates a user. Replies reach the
 * listeners that DoInit registers. Once login or creation completes, the session is marked
 * available, the first-login listeners give way to a relogin handler, SDK and push registration
 * run, and mail lists are requested. SeedLoginData must run before any login or create request,
 * since those send the stored device token.
 */
using proto_structs;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class LoginProxy : Proxy
{
    /// <summary>
    /// DoInit places this host in connectServers, so it is what ChooseOneConnectServer returns by
    /// default.
    /// </summary>
    public const string connectServerRelease = "z.gameserver.example";

    /// <summary>
    /// Separates the mobile id from the random key in the plaintext that EncryptedMobileId
    /// encrypts.
    /// </summary>
    private const string MOBILE_ID_SPLITTER = "|-|";

    public List<string> connectServers = new List<string>();
    /// <summary>
    /// Not assigned in this class. SDKLogin searches it for the player's realm, so that realm must
    /// be in it by the time login or creation completes.
    /// </summary>
    public List<Realm> realmList 
    {
        get; set;
    }

    /// <summary>
    /// Log steps stored by the public RequestClientRandomKey, so that the private retry path posts
    /// the same three steps again.
    /// </summary>
    LoadingLogProxy.LoginLogStep mReqLoginStep;
    LoadingLogProxy.LoginLogStep mReturnLoginStep;
    LoadingLogProxy.LoginLogStep mCheckOkLoginStep;

    RpDeviceReg _deviceReg;
    RpLoginData _loginData;

    bool _skipFTE = false;
    FTEStepSavePoint _fteBeginSavePoint;

    /// <summary>
    /// Unix time in milliseconds when the last random-key request was sent; OnRandomKeyReceived
    /// measures the round trip from it.
    /// </summary>
    long timeCompensationStamp;
    //设置合理时间差，太久说明网络异常
    private const long VALID_LAG_THRESHOLD_MS = 2000;

    public override void DoInit()
    {
        connectServers.Add(connectServerRelease);
        RegisterNetworkHandlers();
    }

    public override void DoDestroy()
    {
        connectServers.Clear();
    }

    public void RegisterNetworkHandlers()
    {
        App.SocketMgr.AddListener(common.ResponseId.LOGIN_DATA, OnRpLoginData);
        App.SocketMgr.AddListener(common.ResponseId.LOGIN_COMPLETE, OnLoginComplete);
        App.SocketMgr.AddListener(common.ResponseId.CLIENT_RANDOM_KEY, OnRandomKeyReceived);
    }

    /// <summary>
    /// Runs after a successful login or creation. It drops the first-login handlers and puts
    /// OnReloginComplete on LOGIN_COMPLETE, so later completions from SendReRequestLogin only
    /// restore the session and refetch mail. The random-key listener stays registered.
    /// </summary>
    void UnRegisterNetworkHandlers()
    {
        App.SocketMgr.RmListener(common.ResponseId.LOGIN_DATA, OnRpLoginData);
        App.SocketMgr.RmListener(common.ResponseId.LOGIN_COMPLETE, OnLoginComplete);
        App.SocketMgr.AddListener(common.ResponseId.LOGIN_COMPLETE, OnReloginComplete);
    }

    /// <summary>
    /// Choose one velog platform server to connect
    /// </summary>
    public string ChooseOneConnectServer()
    {
        // Throws ArgumentOutOfRangeException if the list is empty, e.g. after DoDestroy.
        // GAME_SERVER_HOST, when set, names the host that stands for it on this machine.
        string host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
        return string.IsNullOrEmpty(host) ? connectServers[0] : host;
    }

    /// <summary>
    /// The session is marked usable before the handlers are swapped, and SDKLogin reads the player
    /// and realm list before the city scene is requested. _loginData is whatever OnRpLoginData last
    /// stored.
    /// </summary>
    void OnLoginComplete(object rp)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.LoginComplete);
        SessionEstablished();
        UnRegisterNetworkHandlers();
        SDKLogin();
        App.EventMgr.Post(EventId.LoginComplete, _loginData);
        App.SceneMgr.SwitchToScene(SceneId.scn_city);
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.LoginEnterCity);
        App.ProxyMgr.ApplicationProxy.InitTriggerFTERecord();
        App.ProxyMgr.InitLoginDependentProxys();
        ActivityLuaManager.GetInstance().StartLuaChecking();

        _requestMailListAfterLogin();
        RegisterPNTag();
        App.TaskMgr.Exec(CoRegisterPNSDKToken());
    }

    private void RegisterPNTag()
    {
        RpPlayer player = App.ProxyMgr.PlayerProxy.player;
        // Tags the push alias with the realm id as text.
        PlatformManager.Instance.PN.SetAliasWithTags(player.userId, new string[] {player.realmId.ToString() });
    }

    /// <summary>
    /// Polls the push registration id once per second until it is non-empty, sends it once and
    /// ends. It also ends if the socket manager is null. The platform type sent is always Android.
    /// </summary>
    private IEnumerator CoRegisterPNSDKToken()
    {
        while (true)
        {
            if (null == App.SocketMgr)
            {
                yield break;
            }
            string token = PlatformManager.Instance.PN.GetRegistrationId();
            if (!string.IsNullOrEmpty(token))
            {
                RqSDkRegister sdkRequest = RequestVO.Create<RqSDkRegister>();
                sdkRequest.type = SDKPlatform.Android;
                PlatformManager.Instance.DataSDK.RecordRegisterRemoteNotificationId(token);
                sdkRequest.value = token;
                //渠道 在RqDeviceReg也有记录 为用户账户系统渠道
                sdkRequest.channel = App.ProxyMgr.ApplicationProxy.channel;
                Debug.Log("H_PUT_REGISTER_SDK " + sdkRequest.value + "   " + sdkRequest.channel);
                App.SocketMgr.SendProto(common.RequestId.H_PUT_REGISTER_SDK, sdkRequest.rqData.seqNum, sdkRequest, false);
                yield break;
            }
            else
            {
                yield return new UnityEngine.WaitForSeconds(1f);
            }
        }
    }

    #region Randow Key
    /// <summary>
    /// The reply arrives at OnRandomKeyReceived through the CLIENT_RANDOM_KEY listener. A timeout
    /// only posts an event and does not retry here.
    /// </summary>
    public void RequestRandomKey()
    {
        proto_structs.RqData req = RequestVO.CreateEmpty();
        //日志6，随机密钥请求日志，在随机密钥请求前添加
        req.logId = App.ProxyMgr.LoadingLogProxy.LoginLogKey;
        req.deviceId = PlatformManager.Instance.Utils.GetDeviceLogId();
        //日志7，传输随机密钥， 在Socket连接时已经监听，这里不必再添加
        App.SocketMgr.SendProto(common.RequestId.H_GET_CLIENT_RANDOM_KEY, req.seqNum, req, false, null, () =>
        {
            App.EventMgr.Post(EventId.OnRandomKeyTimeOut);
        });
    }
    #endregion

    private static string EncryptedMobileId()
    {
        // Needs RandomKey to be set first. For mobile id abc and key k, the plaintext is abc|-|k.
        string encryptedContent = App.ProxyMgr.ApplicationProxy.mobileId + MOBILE_ID_SPLITTER + App.ProxyMgr.ApplicationProxy.RandomKey;
        return RsaProvider.Encrypt(encryptedContent);
    }

    /// <summary>
    /// Send the device. response = new device register
    /// </summary>
    public void SendDevice(SocketMgr.FailCallbak hdlError)
    {
        // The registration reply is not handled in this class; hdlError is passed to the socket
        // manager as the failure callback.
        RqDeviceReg rp = CreateDeviceInfo();
        App.SocketMgr.SendProto(common.RequestId.H_DEVICE_REG, rp.rqData.seqNum, rp, false, null, hdlError);
    }

    /// <summary>
    /// The three weltevel device ids are filled only when the platform reports being in a channel;
    /// otherwise they keep their defaults.
    /// </summary>
    static RqDeviceReg CreateDeviceInfo()
    {
        RqDeviceReg rp = RequestVO.Create<RqDeviceReg>();
        rp.locale = App.ProxyMgr.ApplicationProxy.ApplicationLocale;
        rp.mobileId = EncryptedMobileId();
        rp.appId = App.ProxyMgr.ApplicationProxy.appId;
        rp.channel = App.ProxyMgr.ApplicationProxy.channel;
        rp.token = App.ProxyMgr.ApplicationProxy.userToken;
        rp.ext = App.ProxyMgr.ApplicationProxy.appExt;
        rp.appVersion = PlatformManager.Instance.Utils.GetAppVersion();
        rp.deviceType = SystemInfo.deviceType.ToString();
        rp.deviceId = SystemInfo.deviceUniqueIdentifier;
        if (PlatformManager.Instance.IsInChannel)
        {
            rp.weltevel_deviceId = PlatformManager.Instance.PlatformSDK.GetWeltevelDeviceId();
            rp.weltevel_deviceId1 = PlatformManager.Instance.PlatformSDK.GetWeltevelDeviceId1();
            rp.weltevel_deviceId2 = PlatformManager.Instance.PlatformSDK.GetWeltevelDeviceId2();
        }
        rp.ip = PlatformManager.Instance.Utils.GetIpAddress();
        return rp;
    }

    public void GetAnnouncement()
    {
        RqData req = RequestVO.CreateEmpty();
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestAnnounce);
        // The response is handled outside this class; a timeout only posts a log step.
        App.SocketMgr.SendProto(common.RequestId.H_GET_ANNOUNCEMENT_LIST, req.seqNum, req, true, null, () =>
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestAnnounceTimeOut);
        });
    }

    public void GetRealmList()
    {
        proto_structs.RqData req = RequestVO.CreateEmpty();
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestRealmList);
        App.SocketMgr.SendProto(common.RequestId.H_GET_REALM_LIST, req.seqNum, req, true, null, () =>
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestRealmListTimeOut);
        });
    }

    public RpCampStatusList CampList
    {
        get; set;
    }
    /// <summary>
    /// CampList has a public setter and is not assigned here; ChooseCampMediator reads its
    /// recommended camp.
    /// </summary>
    public void GetCampStatusList(uint realmId)
    {
        RqGetCampStatusList rp = RequestVO.Create<RqGetCampStatusList>();
        rp.realmId = realmId;
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestCampList);
        App.SocketMgr.SendProto(common.RequestId.H_CAMP_STATUS_LIST, rp.rqData.seqNum, rp, true, null, () =>
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestCampListTimeOut);
        });
    }

    /// <summary>
    /// First login into a chosen realm. It clears the realm-choosing flag and hides the switch tips
    /// before sending. It reads _deviceReg.token, so SeedLoginData must have run. Completion
    /// arrives at OnLoginComplete.
    /// </summary>
    public void SendRequestLogin(uint realmId, string playerId)
    {
        AppEnv.ChoosingRealm = false;
        RqUserLogin rp = RequestVO.Create<RqUserLogin>();
        rp.userId = App.ProxyMgr.ApplicationProxy.user.id;
        rp.loginToken = _deviceReg.token;
        rp.locale = App.ProxyMgr.ApplicationProxy.ApplicationLocale;
        rp.realmId = realmId;
        rp.playerId = playerId;
        rp.isLogin = true;
        App.EventMgr.Post(EventId.LoginSceneSwitchAllTip, false);
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestUserLogin);
        App.SocketMgr.SendProto(common.RequestId.H_USER_LOGIN, rp.rqData.seqNum, rp, true, null, () =>
        {
            //这里超时对于用户来说应该是没有什么影响的吧，因为loading界面已经消失了，无法点击按钮重试登录，极端情况下，列表界面卡死
            //目前的规则，这个超时之前已经被socket发送Timeout，会提示网络出问题，切换网络重启.所以这里其实是捕捉不到的，但是添加了日志点，方便跟踪问题
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.LoginTimeOut);
        });
    }

    /// <summary>
    /// Reconnect login for the current user, realm and player with isLogin false. Once the handlers
    /// have been swapped, its LOGIN_COMPLETE reaches OnReloginComplete, while the callbacks turn
    /// the outcome into relogin events.
    /// </summary>
    public void SendReRequestLogin()
    {
        RqUserLogin rp = RequestVO.Create<RqUserLogin>();
        rp.userId = App.ProxyMgr.ApplicationProxy.user.id;
        rp.loginToken = _deviceReg.token;
        rp.locale = App.ProxyMgr.ApplicationProxy.ApplicationLocale;
        rp.realmId = App.ProxyMgr.ApplicationProxy.user.currentRealmId;
        rp.playerId = App.ProxyMgr.PlayerProxy.player.id;
        rp.isLogin = false;
        SocketMgr.SuccessCallback hdlSuccess = () =>
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ReLoginSuccess);
            //各种兼容性情况下，可能这里会null
            if (App.EventMgr != null)
            {
                App.EventMgr.Post(EventId.ReloginSuccess);
            }
        };
        SocketMgr.FailCallbak hdlError = () =>
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ReLoginError);
            //兼容性情况下，可能这里会null
            if (App.EventMgr != null)
            {
                App.EventMgr.Post(EventId.ReloginFailed);
            }
        };
        //重连时，先清空march seqnum
        App.ProxyMgr.MarchProxy.ClearAllMarchData();
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestReLogin);
        App.SocketMgr.SendProto(common.RequestId.H_USER_LOGIN, rp.rqData.seqNum, rp, true, hdlSuccess, hdlError);
    }

    /// <summary>
    /// Send create user request
    /// </summary>
    public void SendRequestCreate(CampType campType, uint realmId, System.Action success, SocketMgr.FailCallbak hdlError, bool isRecommend = false)
    {
        RqCreateUser rq = RequestVO.Create<RqCreateUser>();
        rq.camp = campType;
        rq.gender = GenderType.MALE;
        rq.playerName = App.ProxyMgr.ApplicationProxy.mobileId;
        rq.playerIcon = App.ProxyMgr.PlayerInfoProxy.GetSystemIcon();
        rq.playerDesc = rq.playerName + "_Desc";
        rq.token = _deviceReg.token;
        rq.isRecommend = isRecommend;
        rq.realmId = realmId;
        rq.appVersion = PlatformManager.Instance.Utils.GetAppVersion();
        if (PlatformManager.Instance.IsInChannel)
        {
            rq.weltevel_deviceId = PlatformManager.Instance.PlatformSDK.GetWeltevelDeviceId();
            rq.weltevel_deviceId1 = PlatformManager.Instance.PlatformSDK.GetWeltevelDeviceId1();
            rq.weltevel_deviceId2 = PlatformManager.Instance.PlatformSDK.GetWeltevelDeviceId2();
        }
        SocketMgr.SuccessCallback hdlSuc = () =>
        {
            success.Invoke();
            OnCreateComplete();
        };
        App.SocketMgr.SendProto(common.RequestId.H_CREATE_USER, rq.rqData.seqNum, rq, false, hdlSuc, hdlError);
    }

    public bool LoginSuccessful { get; set; }

    public uint CurrentCreatingRealmId { get; set; }
    //FTE页面选择阵营时需要这个参数
    public CampType CurrentCampType { get; set; }

    /// <summary>
    /// Shared by the login, creation and relogin completion paths. It marks both this proxy and the
    /// socket as ready for session traffic.
    /// </summary>
    private void SessionEstablished()
    {
        LoginSuccessful = true;
        App.SocketMgr.SessionAvailable = true;
    }

    /// <summary>
    /// Stores the three log steps for reuse by retries, then stamps the send time and sends the
    /// request.
    /// </summary>
    public void RequestClientRandomKey(LoadingLogProxy.LoginLogStep reqLoginStep, LoadingLogProxy.LoginLogStep returnLoginStep, LoadingLogProxy.LoginLogStep checkOkLoginStep)
    {
        this.mReqLoginStep = reqLoginStep;
        this.mReturnLoginStep = returnLoginStep;
        this.mCheckOkLoginStep = checkOkLoginStep;
        this.RequestClientRandomKey();
    }

    private void RequestClientRandomKey()
    {
        this.timeCompensationStamp = (long)Utils.UnixTimeMS;
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(this.mReqLoginStep);
        App.ProxyMgr.LoginProxy.RequestRandomKey();
    }

    /// <summary>
    /// Accepts a reply only if the round trip took 1 to 2000 ms; otherwise it asks again,
    /// re-stamping the time, until a reply is fast enough. Server time is the reply's nanoseconds
    /// in milliseconds plus half the round trip: 5,000,000,000 ns and a 300 ms trip give 5000 + 150
    /// = 5150 ms.
    /// </summary>
    public void OnRandomKeyReceived(object rp)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(this.mReturnLoginStep);
        long timeCompensationEnd = (long)Utils.UnixTimeMS;
        long timeCompensationDelta = timeCompensationEnd - this.timeCompensationStamp;
        if (timeCompensationDelta > 0 && timeCompensationDelta <= VALID_LAG_THRESHOLD_MS)
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(this.mCheckOkLoginStep);
            RpRandomKey response = rp as RpRandomKey;
            App.ProxyMgr.ApplicationProxy.RandomKey = response.key;
            long tickGap = (response.nanoSecs / 1000000) + (timeCompensationDelta / 2);
            App.ProxyMgr.ApplicationProxy.SetServerTimeMS(tickGap);
            App.EventMgr.Post(EventId.OnRandomKeyReceive);
            // Passes the updated server time to Lua under the key serverTime.
            Dictionary<string, object> tempDic = new Dictionary<string, object>();
            tempDic.Add("serverTime", App.ProxyMgr.ApplicationProxy.CurrentServerTime);
            App.EventMgr.PostLuaEvent("application", tempDic);
        }
        else
        {
            //网络异常，重新发起一次请求获取服务端时间
            this.RequestClientRandomKey();
        }
    }

    /// <summary>
    /// Finishes setup for a newly created user like OnLoginComplete, but switches no scene. It
    /// starts login-dependent proxies only when the first-time flow is skipped.
    /// </summary>
    void OnCreateComplete()
    {
        AppEnv.ChoosingRealm = false;
        SessionEstablished();
        UnRegisterNetworkHandlers();
        SDKLogin();

        if (SkipFTE)
        {
            App.ProxyMgr.InitLoginDependentProxys();
        }

        App.ProxyMgr.ApplicationProxy.InitTriggerFTERecord();

        _requestMailListAfterLogin();
        App.EventMgr.Post(EventId.LoginComplete, _loginData);

        RegisterPNTag();
        App.TaskMgr.Exec(CoRegisterPNSDKToken());
    }

    /// <summary>
    /// Registered by UnRegisterNetworkHandlers; after a reconnect it only restores the session flag
    /// and refetches mail.
    /// </summary>
    void OnReloginComplete(object rp)
    {
        SessionEstablished();
        _requestMailListAfterLogin();
    }

    public RpDeviceReg deviceReg { get { return _deviceReg; } }
    /// <summary>
    /// Keeps the registration reply whose token every login and create request sends. It also
    /// passes the reply's user to ApplicationProxy, where SendRequestLogin reads the user id.
    /// </summary>
    public void SeedLoginData(RpDeviceReg dr)
    {
        _deviceReg = dr;
        App.ProxyMgr.ApplicationProxy.SeedUser(dr.user);
    }

    /// <summary>
    /// Skipped when no device registration is stored. A realm without an existing player counts as
    /// a new role and is recorded as both creation and login. The player's realm must be in
    /// realmList and in AppEnv.realmNameDict.
    /// </summary>
    private void SDKLogin()
    {
        if (deviceReg != null)
        {
            uint realmId = App.ProxyMgr.PlayerProxy.player.realmId;
            Realm realm = realmList.Find((r) => { return r.id == realmId; });
            Utils.AssertNotNull(realm);
            PlayerProxy playerProxy = App.ProxyMgr.PlayerProxy;
            playerProxy.SyncLevelChangedTime();
            bool isCreateRole = !realm.hasPlayer;
            if (isCreateRole)
            {
                PlatformManager.Instance.DataSDK.RecordPlayerCreate(playerProxy.playerId, playerProxy.player.name, (int)playerProxy.player.level, playerProxy.player.realmId.ToString(), AppEnv.realmNameDict[playerProxy.player.realmId]);
                PlatformManager.Instance.DataSDK.RecordPlayerLogin(playerProxy.playerId, playerProxy.player.name, playerProxy.player.realmId.ToString(), (int)playerProxy.player.level, AppEnv.realmNameDict[playerProxy.player.realmId]);
            }
            else
            {
                PlatformManager.Instance.DataSDK.RecordPlayerLogin(playerProxy.playerId, playerProxy.player.name, playerProxy.player.realmId.ToString(), (int)playerProxy.player.level, AppEnv.realmNameDict[playerProxy.player.realmId]);
            }
            string type = isCreateRole == true ? "createRole" : "loginRole";
            PlatformManager.Instance.PlatformSDK.UploadPlayerData(type, playerProxy.playerId, playerProxy.player.name, playerProxy.player.level, playerProxy.player.realmId, realm.name, playerProxy.CreateAt, playerProxy.LevelChangedAt);
        }
    }

    private void _requestMailListAfterLogin()
    {
        App.ProxyMgr.MailProxy.GetMailList(MailCategory.MAIL_CATEGORY_MAILS);
        App.ProxyMgr.MailProxy.GetMailList(MailCategory.MAIL_CATEGORY_REPORTS);
    }

    void OnRpLoginData(object vo)
    {
        // vo must be an RpLoginData, since nextRefreshTime is read from it; this stored value is
        // what LoginComplete events carry.
        _loginData = vo as RpLoginData;
        //防止每日刷新从来不进入城市的用户
        App.ProxyMgr.ApplicationProxy.SetNewDayTimeSecond(_loginData.nextRefreshTime);
    }

    public RpLoginData LoginData { get { return _loginData; } }

    /// <summary>
    /// In a publication build this always reads true; the stored value matters only otherwise.
    /// </summary>
    public bool SkipFTE
    {
        set
        {
            _skipFTE = value;
        }
        get
        {
            return AppEnv.IsPublication ? true : _skipFTE;
        }
    }

    public FTEStepSavePoint FteBeginSavePoint
    {
        set
        {
            _fteBeginSavePoint = value;
        }
        get
        {
            return _fteBeginSavePoint;
        }
    }

    /// <summary>
    /// Compares the server cache version with the stored one, which defaults to 200 when nothing is
    /// stored. If stored 200 meets server 201, all cache is cleared and 201 is stored. A null or
    /// empty version never clears the cache.
    /// </summary>
    public void CheckClearCache(string cacheVersion)
    {
        string playerCacheVersion = PlayerPrefs.GetString("PlayerCacheVersion", "200");

        if (!string.IsNullOrEmpty(cacheVersion) && !playerCacheVersion.Equals(cacheVersion))
        {
            ApplicationProxy.ClearAllCache();
            PlayerPrefs.SetString("PlayerCacheVersion", cacheVersion);
        }
    }
}
