using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using EventKit;
using GamePlatform;
using GDSKit;
using UnityEngine;

/// <summary>
/// 统筹应用生命周期，组织协调各管理器
/// </summary>
public static class App 
{

	const string LOG_URL_WELTEVEL = @"http://log.example:1901/log";
	const string FIRST_LAUNCH_FLAG = "first_launch";
	const string CLOUD_MASK_PATH = "LoadingMask";

	#region 应用委托

		public delegate void AppPauseDelegate(bool ispause);
		public static event AppPauseDelegate AppPauseHandler;
		
		public delegate void GUIDelegate();
		public static event GUIDelegate GUIHandler;

	#endregion

	#region 应用程序公开属性

		public static GameObjectMgr GameObjectMgr { get { return _gameObjectMgr; } }
		public static FileMirror FileMirror { get { return _fileMirror; } set { _fileMirror = value; } }
		public static NewFileManager NewFileMgr { get { return _newFileMgr; } set { _newFileMgr = value; } }
		public static ResMgr ResMgr { get { return _resMgr; } set { _resMgr = value; } }
		public static FileOperateMgr FileOperateMgr { get { return _fileOperateMgr; } }
		public static TaskMgr TaskMgr { get { return _taskMgr; } }
		public static UIAnimMgr UIAnimMgr { get { return _uiAnimMgr; } }
		public static GUIMgr GUIMgr { get { return _guiMgr; } set { _guiMgr = value; } }
		public static SceneMgr SceneMgr { get { return _sceneMgr; } }
		public static EventMgr EventMgr { get { return _eventMgr; } set { _eventMgr = value; } }
		public static UpdateMgr UpdateMgr { get { return _updateMgr; } }
		public static DownloadMgr DownloadMgr { get { return _downloadMgr; } }
		public static GDSMgr GDSMgr { get { return _gdsMgr; } }
		public static InputMgr InputMgr { get { return _inputMgr; } }
		public static SoundMgr SoundMgr { get { return _soundMgr; } }
		public static SoundRecordMgr SoundRecordMgr { get { return _soundRecordMgr; } }
		public static VoiceTalkPlayMgr VoiceTalkPlayMgr { get { return _voiceTalkPlayMgr; } }
		public static VoiceMgr VoiceMgr { get { return _voiceMgr; } }
		public static StatisticsMgr StatisticsMgr { get { return _statisticsMgr; } }
		public static GameObject MainGo { get { return _mainGo; } }
		public static Game Game { get { return _game; } }
		public static ProxyMgr ProxyMgr { get { return _proxyMgr; } }
		public static SocketMgr SocketMgr { get { return _socketMgr; } }
		public static GameSettingMgr GameSettingMgr { get { return _gameSettingMgr; } }
		public static GameObjectPool GameObjectPool { get { return _goPool; } }
		public static IGameFormula GameFormula { get { return _formula; } }

		public static bool IsCloudMaskRunning
		{
			get
			{
				return _globalCloudMask != null && _globalCloudMask.gameObject.activeSelf;
			}
		}

		public static void CreateCloudMask()
		{
			mNeedCloudMask = true;

			if (_globalCloudMask != null)
			{
				return;
			}
			
			_resMgr.LoadAsync<GameObject>(_game, CLOUD_MASK_PATH,
			                              (GameObject obj) =>
			                              {
				if(!mNeedCloudMask)
				{
					ResMgr.Unload(CLOUD_MASK_PATH, typeof(GameObject));
					return;
				}

				ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.CreateCloud, true, null);

				GameObject go = GameObject.Instantiate(obj) as GameObject;
				_globalCloudMask = go.GetComponent<GlobalCloudMask>();
				go.transform.parent = _mainGo.transform;

				_game.AttachMediator<GlobalCloudMaskMediator>(_globalCloudMask.gameObject, null);

			}, delegate(string error){
				Debug.LogError(error);
			});

		}

		private static void DestroyCloudMask()
		{
			mNeedCloudMask = false;
			if (_globalCloudMask != null)
			{
				ResMgr.Unload(CLOUD_MASK_PATH, typeof(GameObject));
				_game.RemoveMediatorAndDestroy(_globalCloudMask.gameObject);
				_globalCloudMask = null;
			}
		}

	#endregion

	#region 当前程序集的全局变量定义

		static GameObjectMgr _gameObjectMgr = null;
		static FileMirror _fileMirror = null;
		static NewFileManager _newFileMgr = null;
		static ResMgr _resMgr = null;
		static FileOperateMgr _fileOperateMgr = null;
		static TaskMgr _taskMgr = null;
		static UIAnimMgr _uiAnimMgr = null;
		static GUIMgr _guiMgr = null;
		static SceneMgr _sceneMgr = null;
		static EventMgr _eventMgr = null;
		static UpdateMgr _updateMgr = null;
		static DownloadMgr _downloadMgr = null;
		static GDSMgr _gdsMgr = null;
		static InputMgr _inputMgr = null;
		static SoundMgr _soundMgr = null;
		static SoundRecordMgr _soundRecordMgr;
		static VoiceTalkPlayMgr _voiceTalkPlayMgr;
		static VoiceMgr _voiceMgr;
		static StatisticsMgr _statisticsMgr = null;
		static GameObject _mainGo = null;
		static Game _game = null;
		static ProxyMgr _proxyMgr = null;
		static SocketMgr _socketMgr = null;
		static GameSettingMgr _gameSettingMgr = null;
		static GameObjectPool _goPool = null;
		static IGameFormula _formula = null;

		static GlobalCloudMask _globalCloudMask = null;
        static GUILogView _logView = null;

        public static int total_copy_file_count = 0;
        public static int current_copied_file_count = 0;
    #endregion

    #region 当前程序集可重用方法的声明部分

		static bool mNeedCloudMask = false;

	#endregion

    #region 应用程序生命周期接口

        /// <summary>
        /// 应用程序预先做一些初始化工作,几乎不依赖外部资源
        /// </summary>
        public static void Init()
        {
            AppEnv.mainThread = Thread.CurrentThread;

            InitDumpers();

            // 截获未处理异常
            Application.logMessageReceived += HandleAppLog;
            Application.logMessageReceivedThreaded += HandleAppLog;

            // 设置跑帧
            QualitySettings.vSyncCount = 0;
            UnityEngine.Application.targetFrameRate = 30;

            //禁用休眠
            UnityEngine.Screen.sleepTimeout= SleepTimeout.NeverSleep;

            _newFileMgr = new NewFileManager ();
            _newFileMgr.Init ();
            _mainGo = GameObjectMgr.FindOrCreate<Main> ().gameObject;
            _mainGo.name = "Main";
            UnityEngine.Object.DontDestroyOnLoad (_mainGo);

            _game = GameObjectMgr.CreateComponent<Game> ("Game", _mainGo.transform);
            _proxyMgr = GameObjectMgr.CreateComponent<ProxyMgr> ("ProxyMgr", _mainGo.transform);
            _proxyMgr.CreateFileNotDepProxys ();
            _proxyMgr.LoadingLogProxy.ResetLoginKey ();

#if UNITY_IPHONE || UNITY_ANDROID
            LocalNotification.CancelAllNotification();
#endif

            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.orientation = ScreenOrientation.AutoRotation;
            // 添加 log 界面
            if (PlatformManager.Instance.CurChannel == "DEBUG" && !AppEnv.LoginBot)
            {
                _logView = GameObjectMgr.CreateComponent<GUILogView>("LogView", _mainGo.transform);
            }

            _sceneMgr = GameObjectMgr.CreateComponent<SceneMgr> ("SceneMgr", _mainGo.transform);
            _updateMgr = GameObjectMgr.CreateComponent<UpdateMgr> ("UpdateMgr", _mainGo.transform);
            _taskMgr = GameObjectMgr.CreateComponent<TaskMgr>("TaskMgr", _mainGo.transform);
            _uiAnimMgr = new UIAnimMgr ();

            _downloadMgr = new DownloadMgr ();
            _gdsMgr = new GDSMgr ();
            _inputMgr = new InputMgr ();
            _soundMgr = GameObjectMgr.CreateComponent<SoundMgr>("SoundMgr", _mainGo.transform);
            _soundRecordMgr = GameObjectMgr.CreateComponent<SoundRecordMgr>("SoundRecordMgr", _mainGo.transform);
            _voiceTalkPlayMgr = GameObjectMgr.CreateComponent<VoiceTalkPlayMgr>("VoiceTalkPlayMgr", _mainGo.transform);
            _voiceMgr = GameObjectMgr.CreateComponent<VoiceMgr>("VoiceMgr", _mainGo.transform);
            _statisticsMgr = GameObjectMgr.CreateComponent<StatisticsMgr>("StatisticsMgr", _mainGo.transform);
            _statisticsMgr.InitAllStatistics();
            _socketMgr = GameObjectMgr.CreateComponent<SocketMgr>("SocketMgr", _mainGo.transform);
            _socketMgr.Init();

            GameObject goPoolRoot = GameObjectMgr.CreateGo ("GoPoolRoot", _mainGo.transform);
            goPoolRoot.SetActive (false);
            _goPool = new GameObjectPool (goPoolRoot);

            if (!PlayerPrefs.HasKey(FIRST_LAUNCH_FLAG))
            {
                PostFirstLaunchBILog();
            }

            _fileOperateMgr = new FileOperateMgr();
            _gameSettingMgr = new GameSettingMgr ();
            _gameSettingMgr.LoadFromPref ();
            _formula = new HardcodeGameFormula ();
            PlatformManager.Instance.PlatformSDK.Start (_mainGo.transform);
            ProxyMgr.LoadingLogProxy.PostStartUpLog();
        }

        /// <summary>
        /// 值依赖文件系统的初始化工作
        /// </summary>
        public static void FileDepInit()
        {
            ProxyMgr.CreateProxys ();
            ProxyMgr.InitNonGDSDependentProxys ();

            SceneMgr.RegisterScene (SceneId.scn_city, typeof(SceneCity));
            SceneMgr.RegisterScene (SceneId.scn_map, typeof(SceneMap));
            SceneMgr.RegisterScene (SceneId.scn_mapeditor, typeof(SceneMapEditor));
            SceneMgr.RegisterScene (SceneId.scn_pvp_city, typeof(ScenePvP_CITY));
            SceneMgr.RegisterScene (SceneId.scn_pve_wild, typeof(ScenePvE));
            SceneMgr.RegisterScene (SceneId.scn_pvp_wild, typeof(ScenePvP_Wild));
            SceneMgr.RegisterScene (SceneId.scn_outer_city, typeof(SceneOuterCity));
            SceneMgr.RegisterScene (SceneId.scn_pvp_arena, typeof(ScenePvP_Arena));

            Game.CreateModule<EventCheckModule> ("EventTypeChecker");
            Game.CreateModule<LoadingModule> ("Loading");
            Game.CreateModule<SocketWatchModule> ("SocketWatchModule");
            Game.CreateModule<BattleSpectatorModule> ("BattleSpectatorModule");
            Game.CreateModule<MiscModule> ("MiscModule");
            ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.AppFileDepInit, true, null);
        }


        /// <summary>
        /// BI统计: 首次启动游戏默认操作
        /// </summary>
        private static void PostFirstLaunchBILog()
        {
            // 统计: 发送首次启动日志
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("LogType", FIRST_LAUNCH_FLAG);
            param.Add("DeviceInfo", PlatformManager.Instance.Utils.GetDeviceInfo());
            param.Add("Channel", PlatformManager.Instance.CurChannel);
            param.Add("Platform", PlatformManager.Instance.CurPlatform);
            
            HttpWebUploadFormTask uploadTask = new HttpWebUploadFormTask(LOG_URL_WELTEVEL, param);
            _taskMgr.Exec(uploadTask.Exec());

            PlayerPrefs.SetString(FIRST_LAUNCH_FLAG, "true");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 出现通讯错误中断连接,弹提示框,使用户重启游戏
        /// </summary>
        public static void ShowConnectServerErrorConfirm (LoadingLogProxy.RestartReason reason, System.Action callback)
        {
            ShowConfirm (callback, DI18n.T("popup.session_expired"));
        }

        /// <summary>
        /// 出现资源等不可知的致命错误,弹提示框,使用户重启游戏
        /// </summary>
        public static void ShowRestartConfirm (string msg, LoadingLogProxy.RestartReason reason )
        {
            EventMgr.Post (EventId.FTEStop , null);
            GUIMgr.CloseAllDialogs (null);
            ShowConfirm (delegate() {
                Restart (reason);
            }, msg );
        }

        public static void ShowConfirm( System.Action hdl, string str)
        {
            if (GUIMgr != null) {
                GUIMgr.OpenStreamConfirm( str, delegate() {
                    if (hdl != null) {
                        hdl.Invoke();
                    }
                });
            }
        }

        /// <summary>
        /// 退出整个应用
        /// </summary>
        public static void Quit (LoadingLogProxy.QuitReason reason)
        {
            if (ProxyMgr != null)
            {
                ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ClictQuitDialog, true, reason.ToString());
            }
            Application.Quit();
        }

        /// <summary>
        /// 重启游戏
        /// </summary>
        public static void Restart (LoadingLogProxy.RestartReason reason)
        {
            if (ProxyMgr != null)
            {
                ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ClickRestartDialog, true, reason.ToString());
            }

            GStatusMgr.Instant.EnterStatus(GStatusId.Restart, null);
        }

        /// <summary>
        /// 清理并重置当前 app， 发生在游戏重启的时候
        /// </summary>
        public static void DoCleanUp()
        {
            Go.killAllTweens();
            LuaGameManager.instance().DestroyAllManager();
            TimerManager.Instance().Destroy();
            UILayoutManager.Instance().Destroy();
            DestroyCloudMask();
            _newFileMgr.CleanUp();

            _uiAnimMgr.DoCleanUp();

            _updateMgr.ClearAll ();
            _taskMgr.ClearAllTasks();
            Game.ClearModules ();

            _sceneMgr.OnRestart ();

            _guiMgr.RmAllMediators ();
            GameObject go = _guiMgr.gameObject;
            _guiMgr = null;
            go.transform.parent = null;
            NGUITools.DestroyImmediate (go);

            ActivityDataManager.GetInstance().Clear();
            _proxyMgr.DestroyProxys ();

            _socketMgr.Close ();

            _soundMgr.StopAllBgmAndRandomList();
            _soundRecordMgr.DoClear();
            _voiceTalkPlayMgr.DoClear();
            _voiceMgr.DoClear();
            _goPool.ClearAll ();

            _eventMgr = new EventMgr ();
            _resMgr.UnloadAll ();
            _eventMgr.ClearAll ();
            _gameSettingMgr.Clear ();
            
            AppEnv.Reset ();
            System.GC.Collect ();
        }

        /// <summary>
        /// 重置并准备重载游戏资源
        /// </summary>
        public static void DoPrepare()
        {
            SocketMgr.Init ();
            ProxyMgr.CreateProxys ();
            ProxyMgr.CreateFileNotDepProxys ();
            ProxyMgr.LoadingLogProxy.ResetLoginKey ();
            CreateCloudMask ();

            ProxyMgr.InitNonGDSDependentProxys ();
            Game.CreateModule<EventCheckModule> ("EventTypeChecker");
            Game.CreateModule<LoadingModule> ("Loading");
            Game.CreateModule<SocketWatchModule> ("SocketWatchModule");
            Game.CreateModule<BattleSpectatorModule> ("BattleSpectatorModule");
            Game.CreateModule<MiscModule> ("MiscModule");
        }

        public static void DoAfterDownLoad()
        {
            CreateCloudMask ();
        }

        public static void DepositLoad ()
        {
            _eventMgr.Post (EventId.DepositLoadFinish, null);//postLateEvents时再处理事件，原因是FTE逻辑中可能涉及WaitEvent，所以DepositLoad事件不能立即处理，要保持和其它异步事件（如EnterGame&GuideGame）同步
        }

        /// <summary>
        /// Update 每帧调用
        /// </summary>
        public static void Update()
        {
            if (_newFileMgr != null)
            {
                _newFileMgr.Update();
            }
            GStatusMgr.Instant.Update();
        }

        public static void LateUpdate()
        {
        }

        /// <summary>
        /// 应用进入暂停或继续进行状态
        /// </summary>
        public static void OnApplicationPause(bool ispause)
        {
            if (AppPauseHandler != null)
            {
                AppPauseHandler(ispause);
            }

            if (ispause == true) {

#if UNITY_IPHONE || UNITY_ANDROID
                LocalNotification.SetAllNotification();
#endif
            } else {

#if UNITY_IPHONE || UNITY_ANDROID
                LocalNotification.CancelAllNotification();
#endif
            }
        }

        public static IEnumerator PlatformSdkLoginCor()
        {
            while(!PlatformManager.Instance.PlatformSDK.HasInited)
            {
                yield return null;
            }

            bool isNewLogin = false;
            if(PlatformManager.Instance.PlatformSDK.UserData == null)
            {
                PlatformManager.Instance.PlatformSDK.Login();
                isNewLogin = true;
            }

            while(PlatformManager.Instance.PlatformSDK.UserData == null)
            {
                yield return null;
            }
            
            PlatformData userData = PlatformManager.Instance.PlatformSDK.UserData;
            _proxyMgr.ApplicationProxy.mobileId = userData.MobileId;
            _proxyMgr.ApplicationProxy.channel = userData.Channel;
            _proxyMgr.ApplicationProxy.userToken = userData.Token;

            if(isNewLogin)
            {
                PlatformManager.Instance.DataSDK.RecordPlatformLogin(_proxyMgr.ApplicationProxy.mobileId, _proxyMgr.ApplicationProxy.channel);
            }

            _eventMgr.Post(EventId.OnSdkLoginSuccess, null);
        }
        public static void EmptyPlatformBotLogin()
        {
            _proxyMgr.ApplicationProxy.channel = PlatformManager.Instance.PlatformSDK.UserData.Channel;
            _proxyMgr.ApplicationProxy.mobileId = PlatformManager.Instance.PlatformSDK.GetWeltevelDeviceId();
            _eventMgr.Post(EventId.OnSdkLoginSuccess, null);
        }
        public static void EmptyPlatformLogin()
        {
            _proxyMgr.ApplicationProxy.channel = PlatformManager.Instance.PlatformSDK.UserData.Channel;
            _eventMgr.Post(EventId.OnSdkLoginSuccess, null);
        }

        /// <summary>
        /// 安卓手机的返回键，退出键等
        /// </summary>
        public static void OnAndroidEscape()
        {
            if (!AppEnv.IsFTE && !AppEnv.IsTriggerFTE && null != GUIMgr)
            {
                GUIMgr.GUIDialogItem item = GUIMgr.GetCurrentDialog();
                if (item != null)
                {
                    GUIMgr.GUIDialogInfo info = GUIMgr.QueryDialogInfo(item.dialogId);
                    if (info.closeOnAndroidEscape)
                    {
                        GUIMgr.CloseDialog(item.dialogId, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
                        return;
                    }
                }
            }
            if ((PlatformManager.Instance.PlatformSDK.GetFlag() & PlatformFlag.NeedSdkExitGame) > 0)
            {
                PlatformManager.Instance.PlatformSDK.ExitGame();
            }
            else
            {
                bool isChinaTimeZone = ApplicationProxy.IsChineseLocale;
                string content = isChinaTimeZone ? "您确定要退出游戏吗？" : "Are you sure you want to leave the game?";
                string ok = isChinaTimeZone ? "好的" : "Ok";
                string cancel = isChinaTimeZone ? "取消" : "Cancel";
                PlatformManager.Instance.Utils.AlertDialog(string.Empty, content, 0, ok, delegate() {
                    Application.Quit();
                }, cancel, delegate() {
                    // do nothing
                });
            }
        }

        public static void OnApplicationQuit()
        {
#if UNITY_IPHONE || UNITY_ANDROID
            LocalNotification.CancelAllNotification();
            LocalNotification.SetAllNotification();
#endif
            DoCleanUp ();
            CloseDumpers();

        }

        public static void OnGUI()
        {
            if (GUIHandler != null)
            {
                GUIHandler();
            }
        }
        
        public static void HandleAppLog(string logString, string stackTrace, LogType type)
        {
            if (null != _logView)
            {
                _logView.AddData(logString, stackTrace, type);
            }

            // 全部专为 dump_pipe 兼容工作做变动
            logString = WrapLog(logString);
            stackTrace = WrapLog(stackTrace);
            if (type == LogType.Assert)
            {
                string assert_hint = "\nLOG ASSERT ######################################\n";
                string log_msg = assert_hint + logString + stackTrace;
                if (AppEnv.DoDumpLogFile)
                {
                    DumpPipe.Dump(log_msg, LocalLogDumper);
                }
            }
            else if (type == LogType.Error)
            {
                string error_hint = "\nLOG ERROR ######################################\n";
                string log_msg = error_hint + logString + stackTrace;
                if (AppEnv.DoDumpLogFile)
                {
                    DumpPipe.DumpBatch(log_msg, new string[]{ LocalLogDumper, LocalErrorDumper, ScreenDumper });
                }
                DumpPipe.Dump(log_msg, RemoteErrorDumper);
            }
            else if (type == LogType.Exception)
            {
                string exception_hint = "\nLOG EXCEPTION ######################################\n";
                string log_msg = exception_hint + logString + stackTrace;
                if (AppEnv.DoDumpLogFile)
                {
                    DumpPipe.DumpBatch(log_msg, new string[]{ LocalLogDumper, LocalErrorDumper, ScreenDumper });
                }
                DumpPipe.Dump(log_msg, RemoteErrorDumper);
            }
            else if (AppEnv.DoDumpLogFile)
            {
                DumpPipe.Dump(logString, LocalLogDumper);
            }
        }

        private static string WrapLog(string s)
        {
            if (! s.StartsWith("\n"))
            {
                s = "\n" + s;
            }

            if (! s.EndsWith("\n"))
            {
                s = s + "\n";
            }
            return s;
        }

    #endregion

    #region 专用服务

        /// <summary>
        ///  提供 Dump Log 的服务
        /// </summary>
        public static DumpPipe DumpPipe { get { return dumpPipe; } }

        private static string LocalLogDumper { get; set; }
        private static string LocalErrorDumper { get; set; }
        private static string RemoteErrorDumper { get; set; }
        private static string ScreenDumper { get; set; }

        static DumpPipe dumpPipe = new DumpPipe();
        private static void InitDumpers()
        {
            string persistentPath = Application.persistentDataPath;
            string relativeDumpLogDir = "dumped_logs";
            ulong unixTime = Utils.UnixTime;
            string dumpLogFileName = "main_dump_" + unixTime + ".txt";
            string errorLogFileName = "error_" + unixTime + ".txt";

            LocalLogDumper = Path.Combine(persistentPath, Path.Combine(relativeDumpLogDir, dumpLogFileName));
            LocalErrorDumper = Path.Combine(persistentPath, Path.Combine(relativeDumpLogDir, errorLogFileName));
            RemoteErrorDumper = "remote_dumper";
            ScreenDumper = "screen_dumper";

            string dumpLogDir = Path.Combine(persistentPath, relativeDumpLogDir);
            if (!Directory.Exists(dumpLogDir))
            {
                Directory.CreateDirectory(dumpLogDir);
            }

            dumpPipe.ConnectToPipe(DumpPipe.PipeType.FILE_SYSTEM, LocalLogDumper);
            dumpPipe.ConnectToPipe(DumpPipe.PipeType.FILE_SYSTEM, LocalErrorDumper);
            dumpPipe.ConnectToPipe(DumpPipe.PipeType.REMOTE, RemoteErrorDumper);
            dumpPipe.ConnectToPipe(DumpPipe.PipeType.SCREEN, ScreenDumper);
        }

        private static void CloseDumpers()
        {
            dumpPipe.ClosePipe(LocalLogDumper);
            dumpPipe.ClosePipe(LocalErrorDumper);
            dumpPipe.ClosePipe(RemoteErrorDumper);
            dumpPipe.ClosePipe(ScreenDumper);
        }

        /// <summary>
        /// 清除所有已经生成的 log 文件
        /// </summary>
        public static void DeleteAllLogFiles()
        {
            Utils.AssertNotNull(_fileOperateMgr);

            string persistentPath = Application.persistentDataPath;
            string relativeDumpLogDir = "dumped_logs";
            string dumpLogDir = Path.Combine(persistentPath, relativeDumpLogDir);
            if (Directory.Exists(dumpLogDir))
            {
                _fileOperateMgr.ClearDirectory(dumpLogDir);
            }

            PlayerPrefs.DeleteAll();
        }
        #endregion
    }
