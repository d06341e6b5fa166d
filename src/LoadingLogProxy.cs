/*
 * Sends client diagnostic logs for startup, login, resource download and first-time-experience
 * steps as form posts to an HTTP log server, and sends battle loading times as a socket request.
 * Login steps share state: ResetLoginKey starts a session key, a step index and two timers. Every
 * PostLoginLog, including the pause and resume steps raised by the application pause callback,
 * advances the index and reports elapsed times under that key. HttpPostLog is the one exit for
 * HTTP logs and appends device, player, platform and version fields to each form. DoInit must run
 * before posting, since it sets the server address and subscribes to pause events, which DoDestroy
 * removes.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;
using proto_structs;

public class LoadingLogProxy : Proxy
{
    /// <summary>
    /// Member names, not numbers, go into the LogType form field and the SDK event prefix, so
    /// renaming a member changes what the server receives.
    /// </summary>
    public enum LogType
    {
        gossip = -1,
        battle_loading = 0,  //战场
        first_launch = 1,    //启动
        fte_event_log = 2,   //FTE相关
        DownLoad = 3,        //热更下载
        login = 4,           //进入游戏日志
        StartUp = 5,         //启动日志
    }

    // 该处枚举 order 如果要改动 必须和服务端确认数据库格式
    public enum LoginLogStep
    {
        /// <summary>
        /// Each post carries both the member name (step) and its integer (order), so renaming
        /// changes one stored value and renumbering changes the other.
        /// </summary>
        Null = -1,
        OnPause = 0,   // 程序进入后台
        OnContinue = 1,  // 程序恢复运行
        ClickRestartDialog = 2,  // 点击重启对话框的确定
        ClictQuitDialog = 3, // 点击退出对话框的确定
        SdkNetworkError = 4, // 点击确认后因为认证网络错误而重启
        PlatformSDKInit = 5, // 开始初始化系统SDK
        PlatformDefaultLogin = 6, // 开始默认登陆
        PlatformDefaultLoginSuccess = 7, // 默认登陆成功
        PlatformDefaultLoginFailed = 8,  // 默认登陆失败
        ShowGoogleRetryDialog = 9,		// 显示google重试对话框
        BeginGoogleLogin = 10,			// 开始Google登录
        BeginGoogleConnect = 11,			// 开始Google链接
        GoogleFailed = 12,				// Google连接失败
        GoogleFinish = 13,				// Google连接成功
        BeginGameCenterLogin = 14,		// 开始GameCenter登录
        GameCenterFailed = 15,			// GameCenter登录失败
        GameCenterFinish = 16,			// GameCenter登录成功
        BeginPlatformManualLogin = 17,	// 开始修复登录
        PlatformmanualLoginSuccess = 18, // 修复登录成功
        PlatformmanualLoginFailed = 19,  // 修复登录失败
        ShowSwapAccount = 20,				// 显示切换账号提示
        SelectSwapAccount = 21,			// 选择切换账号
        SelectNoSwapAccount = 22,		// 选择不切换账号
        PlatformRemedyLoginSuccess = 23, // 修复登录成功
        PlatformRemedyLoginFailed = 24,  // 修复登录失败
        RequestQuitGame = 25,    //sdk的quit回调退出游戏
        AppStart = 26,   // 初始化任务开始
        CheckObb = 27,   // 检查Obb
        ObbDownload = 28,	// Obb下载
        FileSysCheck = 29,   // fileSystem检查
        FileSysDecompress = 30, // fileSystem解压
        FileSysArrange = 31,   // fileSystem整理
        AppFileDepInit = 32,	// AppFileDep初始化
        DI18nLoad = 33,	// DI18n加载
        GuiMgrPreInit = 34,	// GuiMgrPreInit
        LaunchLogin = 35,   // LaunchLogin
        ChooseOneServerError = 36, // ChooseOneServerError
        GetTrampoline = 37,     // 开始获取trampoline
        GetTrampolineSendError = 38,    // 获取trampoline发送失败
        GetTrampolineOpen = 39,     // 获取trampoline开服时间
        GetTrampolineNotOpen = 40,  // 获取trampoline未开服时间
        GetServer = 41,     // 开始获取server
        GetServerSendError = 42,    // 获取server发送失败
        GetServerOpen = 43,     // 获取server开服时间
        GetServerNotOpen = 44,  // 获取server未开服时间
        BeginGetResource = 45,  // 开始获取resource.ini
        GetResourceSendError = 46,  // 获取resource.ini失败
        GetResourceAddMain = 47,    // 获取resource.ini成功
        DownLoadStart = 48, // 下载开始
        DownLoadPrepare = 49,   // 下载准备
        DownLoadDescriptorStart = 50,   // 开始下载Descriptor
        DownLoadDescriptorFinish = 51,  // 下载Descriptor完成
        DownLoadStorageStart = 52,  // 开始下载Storage
        DownLoadStorageFinish = 53, // 下载Storage完成
        DownLoadDelete = 54,    // 删除旧文件
        DownLoadUpdateDescriptor = 55,  // 更新Descriptor
        DownLoadSuccess = 56,   // 下载成功
        ShowDownLoadError = 57, // 显示下载失败
        DownLoadError = 58,     // 下载失败
        NewDownloadError = 59,			// 从默认地址再次下载
        ResMgrReInit = 60, // 再次初始化ResourceMgr
        GuiMgrInit = 61,   // 初始化GuiMgr
        CreateCloud = 62, // CreateCloud
        PreloaderBegin = 63, // Preloader Begin
        PreloaderEnd = 64, // Preloader End
        DepositGoBegin = 65, // DepositGo Begin
        DepositGoEnd = 66, // DepositGo End
        DI18nLoadOperationLocale = 67,   // DI18n加载第二阶段
        GDSInit = 68,	// 游戏静态数据初始化
        ConnectServer = 69,   // 开始链接游戏服务器
        ConnectServerSuccess = 70,    // 链接游戏服务器成功
        ConnectServerError = 71, // 链接游戏服务器失败
        ConnectLost = 72, // 链接游戏服务器中断
        RequestRandomKey = 73, // 发送获取key请求
        RandomKeyTimeOut = 74, // 获取key请求超时
        RandomKeyReturn = 75, // 获取key成功
        RandomKeyOK = 76, // 获取key成功
        SendDevice = 77, // 发送获取device请求
        SendDeviceTimeOut = 78, // 获取device请求超时
        DeviceReg = 79, // 获取device成功
        RequestAnnounce = 80, // 获取游戏公告开始
        RequestAnnounceReturn = 81, // 获取游戏公告成功
        RequestAnnounceTimeOut = 82, // 获取游戏公告发送失败
        AnnounceShow = 83, // 显示游戏公告界面
        RequestRealmList = 84, // 获取游戏区服开始
        RequestRealmListReturn = 85, // 获取游戏区服成功
        RequestRealmListTimeOut = 86, // 获取游戏区服失败
        DefaultRealmShow = 87, // 显示默认的区服界面
        DefaultRealmClickLogin = 88, // 点击默认区服登录
        DefaultRealmClickMore = 89, // 点击默认区服MORE
        RealmListShow = 90, // 显示区服选择界面
        RealmListClickLogin = 91, // 点击选择服登录
        RealmListClickCreate = 92, // 点击选择服新建角色
        RequestCampList = 93, // 获取阵营列表开始
        RequestCampListReturn = 94, // 获取阵营列表成功
        RequestCampListTimeOut = 95, // 获取阵营列表失败
        ChooseCampShow = 96, // 显示选择阵营界面
        ChooseCampClickRandom = 97, // 点击选择随机阵营
        ChooseCampClickCamp = 98, // 点击选择阵营
        CampConfirmShow = 99, // 显示新手引导确认界面
        CampConfirmClickStart = 100, // 点击确认开始新手引导
        RequestCreateUser = 101, // 请求创建角色（此时处于新手引导中）
        RequestCreateTimeOut = 102, // 请求创建角色超时
        RequestCreateComplete = 103, // 创建角色完成
        CreateEnterCity = 104, // 新手引导创建角色时进入城市
        FteStart = 105, // 新手引导开始
        FteDisconnect = 106, // 新手引导开始时断开服务器连接
        FteConnectServer = 107, // 新手引导连接服务器开始
        FteConnectServerError = 108, // 新手引导连接服务器失败
        FteConnectLost = 109, // 新手引导连接服务器中断
        FteRequestRandomKey = 110, // 新手引导请求key
        FteRandomKeyTimeOut = 111, // 新手引导请求key超时
        FteRandomKeyReturn = 112, // 新手引导请求key返回
        FteRandomKeyOK = 113, // 新手引导请求key成功
        FteSendDevice = 114, // 新手引导请求device信息
        FteSendDeviceTimeOut = 115, // 新手引导请求device信息超时
        FteDeviceReg = 116, // 新手引导回复device信息
        FteCreaterUser = 117, // 新手引导请求创建角色
        FteCreaterUserTimeOut = 118, // 新手引导请求创建角色超时
        FteCreateComplete = 119, // 新手引导请求创建角色成功
        FteFirstSwitchMapScene = 120, // 新手引导第一次切换场景
        FteSecondSwitchMapScene = 121, // 新手引导第二次切换场景
        RequestUserLogin = 122, // 开始请求玩家登录
        LoginComplete = 123, // 请求玩家登录完成
        LoginEnterCity = 124, // 请求玩家登录完成后进入城市
        LoginTimeOut = 125, // 请求玩家登录等待超时
        PlayingConnectLost = 126, // 游戏过程中连接中断
        ReLoginConnectServer = 127, // 重连服务器开始
        ReLoginConnectServerError = 128, // 重连服务器失败
        ReLoginRequestRandomKey = 129, // 重连后请求key开始
        ReLoginRandomKeyTimeOut = 130, // 重连后请求key超时
        ReLoginRandomKeyReturn = 131, // 重连后收到key返回
        ReLoginRandomKeyOK = 132, // 重连后请求key成功
        ReLoginSendDevice = 133, // 重连后请求device信息
        ReLoginSendDeviceTimeOut = 134, // 重连后请求device信息超时
        ReloginDeviceReg = 135, // 重连后返回device信息
        RequestReLogin = 136, // 开始玩家重登
        ReLoginSuccess = 137, // 玩家重登成功
        ReLoginError = 138, // 玩家重登失败
        ENTER_THE_NEW_FTE_PVE_SCENE = 139,
    }

    public enum QuitReason
    {
        VersionUpgrade = 0,
        DownLoadError = 1,
        PlayerQuit = 2,
        SdkInitError = 3,
        SdkLoginError = 4,
        StreamingCopyError = 5,
    }

    public enum RestartReason
    {
        DebugClose = 0,
        SockClose = 1,
        SwitchAccount = 2,
        AccountLogout = 3,
        FTECreateUserError = 4,
        ServerClose = 5,
        ChangeLanguage = 6,
        SocketTimeOut = 7,
        KickoutByOther = 8,
        UserNotExist = 9,
        GDSFileError = 10,
        ServerNoticeRestart = 11,
        ConnectServerError = 12,
        ConnectLost = 13,
        LoginError = 14,
        SDKInitFailed = 15,
        SDKLoginFailed = 16,
        GetFileVersionError = 17,
        GetFileListError = 18,
    }

    /// <summary>
    /// Joins the parts of an SDK custom event string, as in login::key::index::step::time.
    /// </summary>
    private const string ContentSegmentationStr =  "::"; // 日志内容体之间分割
    /// <summary>
    /// Joins the timestamp and the random suffix in the login key.
    /// </summary>
    private const string KeySegmentationStr = "_"; //登陆生成的log key 之间分割字符串

    public string LogServerIp = string.Empty;// 日志服务器地址

    private string mLoginKey = string.Empty;// 该次登陆的key
    /// <summary>
    /// Holds the realtimeSinceStartup reading at the last timed step; a step's time is the current
    /// reading minus this.
    /// </summary>
    private float mLastStepTime;//上一步耗时
    /// <summary>
    /// Like mLastStepTime, but OnPause and OnContinue steps do not move it, so the CPTime it yields
    /// spans any time spent in the background.
    /// </summary>
    private float mLastNotContainPauseStepTime;//上一步耗时，不包含暂停耗时
    /// <summary>
    /// Raised before each post, so the first step after ResetLoginKey is sent with index 1.
    /// </summary>
    private int mLogIndex = 0;//该次登陆的日志步骤index
    /// <summary>
    /// Lets OnApplicationPause drop repeated callbacks that report the state already recorded.
    /// </summary>
    private bool mIsBackStage = false;//记录程序当前是否在后台
    /// <summary>
    /// Static flag, read into every login post as restart 1 or 0.
    /// </summary>
    public static bool IsRestart= false; //当前游戏是否是重启启动的

    public override void DoInit()
    {
        // Sets the log server host and port that HttpPostLog builds its URL from.
        LogServerIp = "logs.example:1901";

        // 监听暂停状态并做记录
        App.AppPauseHandler += OnApplicationPause;
    }

    public override void DoDestroy()
    {
        // Removes the handler added in DoInit, so no pause or resume steps are posted after
        // destroy.
        App.AppPauseHandler -= OnApplicationPause;
    }

    // 发送FTE日志
    public void PostFTEBILog(string step)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("LogType", LogType.fte_event_log.ToString());
        form.Add("step", step);
        // The realm is the one LoginProxy is currently creating.
        form.Add("realm", App.ProxyMgr.LoginProxy.CurrentCreatingRealmId.ToString());

        HttpPostLog(form);
    }

    // 发送下载日志到http服务器，目的是判断一些下载不成功的问题
    public void PostDownLoadLog(string detailStr, string totalStr)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("LogType", LogType.DownLoad.ToString());
        form.Add("TotalInfo", totalStr);
        form.Add("Detail", detailStr);
        HttpPostLog(form);
    }

    /// <summary>
    /// 向LogServer发送登陆日志 可选是否包含时间 提速版不需要获取时间 直接上传
    /// </summary>
    public void PostLoginLog(LoginLogStep step, bool hasTime = true, string param = null)
    {
        string stepTimeStr = string.Empty;
        string containPauseTimeStr = string.Empty;
        // With hasTime false, both time fields go out empty and neither timer moves, so the next
        // timed step measures back past this one.
        if (hasTime)
        {
            // 需要发送时间
            stepTimeStr = (Time.realtimeSinceStartup - mLastStepTime).ToString("F2");
            // Example: step A at 10.0 s, OnPause at 12.0, OnContinue at 40.0 and step B at 41.0
            // send B a time of 1.00 and a CPTime of 31.00, because the second timer was last set
            // at A. F2 rounds to two decimals.
            containPauseTimeStr = (Time.realtimeSinceStartup - mLastNotContainPauseStepTime).ToString("F2");
            mLastStepTime = Time.realtimeSinceStartup;
            if (step != LoginLogStep.OnPause && step != LoginLogStep.OnContinue)
            {
                mLastNotContainPauseStepTime = Time.realtimeSinceStartup;
            }
        }

        // Counted whether or not times were sent.
        mLogIndex++;

        // 上传Server
        PostServerLoginLog(step, stepTimeStr, containPauseTimeStr, param);

    }

    /// <summary>
    /// 发送启动日志
    /// </summary>
    public void PostStartUpLog()
    {
        // 需要发送广告信息时 公司暂时不需要 特投入没开始提前为未来留个口子
        string adid = string.Empty;
        string idfa = string.Empty;
        string idfv = string.Empty;

        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("LogType", LogType.StartUp.ToString());

        #region 机型相关 安卓ios 上传实际相关信息 pc机上传空
        // Device details come from Unity SystemInfo, and the channel comes from the platform SDK.
        form.Add("DevieceModel", UnityEngine.SystemInfo.deviceModel);
        form.Add("DeviceOs", UnityEngine.SystemInfo.operatingSystem);
        form.Add("Channel", PlatformManager.Instance.PlatformSDK.GetChannel());
        form.Add("GraphicsDeviceVersion", UnityEngine.SystemInfo.graphicsDeviceVersion);
        form.Add("SystemMemory", UnityEngine.SystemInfo.systemMemorySize.ToString());
        form.Add("GraphicsShaderLevel", UnityEngine.SystemInfo.graphicsShaderLevel.ToString());
        #endregion

        #region 特投入相关信息
        // The three ad identifier fields are always posted empty from here.
        form.Add("adid", adid);
        form.Add("idfa", idfa);
        form.Add("idfv", idfv);
        #endregion

        HttpPostLog(form);
    }

    // 发送登陆日志到http服务器，目的是判断登陆加载中出现的问题
    //所有http提交都带上这些参数，以便查找问题
    private void HttpPostLog(Dictionary<string, string> form)
    {
        // Without a task manager or a server address, the log is dropped silently before any
        // common field is added.
        if (null == App.TaskMgr || string.IsNullOrEmpty(LogServerIp)) return;

        // These fields are added to the caller's dictionary, and Dictionary.Add throws if the
        // caller already set one of these keys.
        form.Add("deviceId_MD5", PlatformManager.Instance.Utils.GetDeviceLogId());
        // 提取登陆时玩家ID，防止一些SDK不需要登陆
        form.Add("gaeaID", App.ProxyMgr.ApplicationProxy == null ? string.Empty : App.ProxyMgr.ApplicationProxy.mobileId);
        form.Add("platform", PlatformManager.Instance.CurPlatform);
        form.Add("version", PlatformManager.Instance.Utils.GetAppVersion());
        // The form goes out through an HttpWebUploadFormTask whose Exec() is handed to
        // App.TaskMgr.
        string POST_URL = "http://" +LogServerIp+ "/log";
        HttpWebUploadFormTask task = new HttpWebUploadFormTask(POST_URL, form);
        App.TaskMgr.Exec(task.Exec());
    }

    #region GAEA SDK Log
    private void GaeaSdkLog(LogType logType, string logContent)
    {
        // Example: a login payload becomes login::<payload>.
        string fullLogContent = logType.ToString() + ContentSegmentationStr + logContent;
        PlatformManager.Instance.DataSDK.RecordCustomEvent(fullLogContent);
    }

    private void PostGaeaSdkLoginLog(LoginLogStep step, string timeStr)
    {
        // Produces key::index::step::time from the current session key and index.
        StringBuilder builder = new StringBuilder();
        builder.Append(mLoginKey);
        builder.Append(ContentSegmentationStr);
        builder.Append(mLogIndex.ToString());
        builder.Append(ContentSegmentationStr);
        builder.Append(step.ToString());
        builder.Append(ContentSegmentationStr);
        builder.Append(timeStr);
        GaeaSdkLog(LogType.login, builder.ToString());
    }
    #endregion

    #region HttpLog
    /// <summary>
    /// 获取登陆log的key
    /// </summary>
    public string LoginLogKey
    {
        get { return mLoginKey; }
    }

    public void ResetLoginKey()
    {
        // UTC file time ticks, then _, then Random.Next(100), which is 0 to 99, so two keys made
        // in the same tick can still differ.
        mLoginKey = DateTime.UtcNow.ToFileTimeUtc().ToString() + KeySegmentationStr + new System.Random().Next(100).ToString();

        // 开始计时
        mLastStepTime = Time.realtimeSinceStartup;
        // Both timers restart and the index returns to 0, so the next PostLoginLog reports the
        // time since this reset, with index 1.
        mLastNotContainPauseStepTime = Time.realtimeSinceStartup;
        mLogIndex = 0;
    }

    private void OnApplicationPause(bool pause)
    {
        // Repeated callbacks with the same state post nothing.
        if (mIsBackStage == pause) return;

        mIsBackStage = pause;
        if (mIsBackStage)  // 暂停
        {
            // These go through PostLoginLog with timing, so OnContinue's time is the span spent in
            // the background.
            PostLoginLog(LoginLogStep.OnPause);
        }
        else
        {
            PostLoginLog(LoginLogStep.OnContinue);
        }
    }

    private void PostServerLoginLog(LoginLogStep step, string stepTimeStr, string containPauseTimeStr, string param = null)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("LogType", LogType.login.ToString());
        form.Add("key", mLoginKey);
        form.Add("index", mLogIndex.ToString());
        form.Add("step", step.ToString());
        // order is the enum's integer from LoginLogStep; the send sequence is carried by index
        // instead.
        form.Add("order", ((int)step).ToString());
        form.Add("time", stepTimeStr);
        form.Add("restart",IsRestart?"1":"0");
        // realm falls back to 0 when LoginProxy is missing, and param falls back to an empty
        // string.
        form.Add("realm", App.ProxyMgr.LoginProxy == null ? "0" : App.ProxyMgr.LoginProxy.CurrentCreatingRealmId.ToString());
        form.Add("CPTime", containPauseTimeStr);
        form.Add("param", string.IsNullOrEmpty(param) ? "" : param);
        HttpPostLog(form);
    }

    #endregion

    #region HttpLog 战斗资源加载日志
    /// <summary>
    /// 上报战场资源加载的耗时
    /// </summary>
    public void SaveBattleLoadingTimeMS(int time)
    {
        RqLoadingLog req = RequestVO.Create<RqLoadingLog>();
        // Sent over the game socket as an RqLoadingLog rather than through HttpPostLog, so
        // LogServerIp does not affect it; typ is the name battle_loading.
        req.typ = LogType.battle_loading.ToString();
        req.time = time;
        App.SocketMgr.SendProto(common.RequestId.H_CREATE_LOADING_LOG, req.rqData.seqNum, req);
    }
    #endregion
}
