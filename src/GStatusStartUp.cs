/*
 * Drives app startup through a chain of sub-steps: app init, the platform file check, file mirror
 * setup and streaming copy, file-dependent reinit, localization, RSA and GUI setup, SDK login and
 * the login view. Each step either calls EnterStatus for the next one directly or waits for an
 * event whose handler does. After login it picks a trampoline address and posts a form to it over
 * HTTP. From the JSON reply it either posts a second get_server request or stores the server list
 * and moves the game to the DownLoad status. HTTP reply handlers queue their step changes onto the
 * main thread, and entering from Restart resumes at SDK login.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Network;
using proto_structs;
using common;
using UnityEngine;
using System.Text;
using Newtonsoft.Json;
using System.Net;

//app相关的，包括文件操作相关，gui广播相关，不应该放在initlogic里
public class GStatusStartUp : GStatus
{
	/// <summary>
	/// These are the sub-steps of startup. The error, closure and maintenance steps only show
	/// dialogs, and some dialog buttons re-enter an earlier step.
	/// </summary>
	enum StartUpStatusId
    {
        AppInit,
        CheckPlatformFile,
        FileMirrorInit,
        StreamingCopy,
        AppReInit,
        DI18nInit,
		RsaProviderInit,
		GuiMgrInit,
        SDKLogin,
		ShowLoginView,

        SelectIp,
		GetTrampoline,
		GetTrampolineInsufficientVersion,
		GetTrampolineError,

		ChooseOneServer,
        GetServer,
        GetServerError,

		ServerClose,
        ServerMaintenance,
    }

	private StartUpStatusId mStatusId;

    /// <summary>
    /// Holds the address for the second get_server request; the trampoline reply fills it when jump
    /// is set, and GetServer reads it.
    /// </summary>
    private string mGetServerConnectIp = string.Empty;
    private string mGetServerPort = string.Empty;

    public override GStatusId StatusId
    {
        get
        {
            return GStatusId.StartUp;
        }
    }

    public override void OnInit()
    {
        AddListener(EventId.FileMirrorInitFinish, OnFileMirrorInitFinish);

        // GdsAndLocaleFileListInitEnd starts the streaming copy and BundleFileListInitEnd runs the
        // file mirror copy; neither handler changes the sub-step.
        AddListener(EventId.GdsAndLocaleFileListInitEnd, (object param) =>
            {
                App.NewFileMgr.BeginStreamingCopy();
            });

        AddListener(EventId.BundleFileListInitEnd, (object param) =>
        {
            App.FileMirror.CopyImplement();
        });

        AddListener(EventId.StreamingCopyFinish, OnStreamingCopyFinish);
        AddListener(EventId.GuiMgrInitFinish, OnGuiMgrInitFinish);
        AddListener(EventId.LoginViewBtnClick, OnLoginViewBtnClick);
        AddListener(EventId.OnSdkLoginSuccess, OnSdkLoginSuccess);

        AddListener(EventId.OnObbDownloadFinish, OnObbDownloadFinish);
    }


    public override void OnEnter(GStatusId lastStatusId, object param = null)
    {
        // GStatusRestart has already redone cleanup, preparation and GUI setup, so only the login
        // steps are repeated.
        if (lastStatusId == GStatusId.Restart)
        {
            EnterStatus(StartUpStatusId.SDKLogin);
        }
        else
        {
            EnterStatus(StartUpStatusId.AppInit);
        }
    }

    /// <summary>
    /// Sets the sub-step and runs its entry action. The param argument carries a message or IP for
    /// the steps that read one, and the other steps ignore it.
    /// </summary>
    void EnterStatus(StartUpStatusId statusId, object param = null)
    {
		mStatusId = statusId;

        switch (mStatusId)
        {
           case StartUpStatusId.AppInit:
                App.Init();
				App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.AppStart);
				EnterStatus(StartUpStatusId.CheckPlatformFile);
                break;

            case StartUpStatusId.CheckPlatformFile:
                CheckPlatformFile();
                break;

            case StartUpStatusId.FileMirrorInit:
                // Initializes the file manager, creates ResMgr under the main object and
                // instantiates the loaded transition prefab before the file mirror is built. The
                // step ends here, and the FileMirrorInitFinish handler moves on to StreamingCopy.
                App.NewFileMgr.Init();


				App.ResMgr = GameObjectMgr.CreateComponent<ResMgr>("ResMgr", App.MainGo.transform);
				App.ResMgr.InitResources();
				GameObject go =  App.ResMgr.LoadSync<GameObject>("triansition");
				GameObject goo = GameObject.Instantiate(go) as GameObject;



                App.FileMirror = new FileMirror(App.FileOperateMgr, new DefaultPathResolver());
                App.FileMirror.Init();
                break;

            case StartUpStatusId.StreamingCopy:
                //文件初始化结束，开始拷贝数据
                App.NewFileMgr.CopyImplement();

                break;

            case StartUpStatusId.AppReInit://重新初始化app里面用到文件的内容
                App.FileDepInit();

                EnterStatus(StartUpStatusId.DI18nInit);
                break;


            case StartUpStatusId.DI18nInit:
                // Clears previously loaded strings before loading the app locale, so strings from
                // an earlier load are dropped.
                DI18n.Clear();
                DI18n.Load(App.ProxyMgr.ApplicationProxy.ApplicationLocale);
				
				App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DI18nLoad);
                EnterStatus(StartUpStatusId.RsaProviderInit);
                break;

			case StartUpStatusId.RsaProviderInit:
                RsaProvider.Init();

                EnterStatus(StartUpStatusId.GuiMgrInit);
                break;

            case StartUpStatusId.GuiMgrInit:
                InitGUITask gui_task = new InitGUITask();
                // GUI setup runs as a task, and OnGuiMgrInitFinish then continues with SDKLogin.
                App.TaskMgr.Exec(gui_task.InitGUIMgr());
                break;

            case StartUpStatusId.SDKLogin:
                SDKLogin();
                break;

			case StartUpStatusId.ShowLoginView:
				ShowLoginView();
				break;

			case StartUpStatusId.GetTrampoline:
                // Reports loading progress 5 before the trampoline request; GetServer reports 10.
                App.EventMgr.Post(EventId.GameLoadingProgress,5);
                GetTrampoline();
                break;

            case StartUpStatusId.SelectIp:
                SelectIp(param as string);
                break;

            case StartUpStatusId.ChooseOneServer:
                // Once a server is chosen from the stored reply, control leaves StartUp for the
                // DownLoad status.
                App.ProxyMgr.ApplicationProxy.ChooseOneServer();

                mStatusMgr.EnterStatus(GStatusId.DownLoad);
                break;

			case StartUpStatusId.GetTrampolineInsufficientVersion:
                // The dialog's button quits the app with VersionUpgrade as the reason, and the
                // text comes from the reply's msg field.
                App.ShowConfirm(() =>
                    {
                        App.Quit(LoadingLogProxy.QuitReason.VersionUpgrade);
                    }, param as string);
                
                break;

			case StartUpStatusId.GetTrampolineError:
                // Confirming retries the trampoline request; GetServerError below retries
                // GetServer the same way.
                App.ShowConfirm(() =>
                    {
                       
                        EnterStatus(StartUpStatusId.GetTrampoline);
                    }, param as string);

                break;

			case StartUpStatusId.GetServer:
                App.EventMgr.Post(EventId.GameLoadingProgress,10);
                GetServer();
                break;
            case StartUpStatusId.GetServerError:
                App.ShowConfirm(() =>
                {
                    EnterStatus(StartUpStatusId.GetServer);
                }, param as string);

                break;
			case StartUpStatusId.ServerClose:
				App.ShowRestartConfirm(param as string, LoadingLogProxy.RestartReason.ServerClose);
				break;
            case StartUpStatusId.ServerMaintenance:
                {
                    // Falls back to a localized maintenance notice when the server sends no text.
                    // The dialog gets no callback, so no further step is entered from it.
                    string message = (string)param;
                    if (string.IsNullOrEmpty(message))
                    {
                        message = DI18n.T("dialog.notice.maintenance");
                    }
                    App.ShowConfirm(null, message);
                }
                break;

            default:
				break;
        }
    }

    /// <summary>
    /// The platform check returns an error text or an empty one. Only an empty result continues to
    /// FileMirrorInit, and otherwise no next step is entered here; OnObbDownloadFinish is the other
    /// path to FileMirrorInit.
    /// </summary>
    private void CheckPlatformFile()
    {
        string platformFileCheck = PlatformManager.Instance.Utils.CheckFileWithError();
		if (string.IsNullOrEmpty(platformFileCheck))
        {            
            EnterStatus(StartUpStatusId.FileMirrorInit);
        }
    }

    /// <summary>
    /// Channel builds run the platform SDK login as a task, while other builds use the
    /// empty-platform login, in its bot form when AppEnv.LoginBot is set. The OnSdkLoginSuccess
    /// handler continues with ShowLoginView.
    /// </summary>
    private void SDKLogin()
    {
        if (PlatformManager.Instance.IsInChannel)
        {
            App.TaskMgr.Exec(App.PlatformSdkLoginCor());
        }
        else
        {
            if (AppEnv.LoginBot)
            {
                App.EmptyPlatformBotLogin();
            }
            else
            {
                App.EmptyPlatformLogin();
            }
        }
    }

	private void ShowLoginView()
	{
		App.SoundMgr.Play("bgm_login", true, true, 0, -1);

        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.LaunchLogin);

        App.EventMgr.Post(EventId.LoginSceneSwitchAllTip, true);
        App.EventMgr.Post(EventId.LoginSceneProgressBar, true);

        // Bots, and platforms that need no login view, go straight to SelectIp with no IP, so one
        // is chosen automatically. Otherwise the view's button click supplies the parameter.
        if (AppEnv.LoginBot)
        {
            EnterStatus(StartUpStatusId.SelectIp);
        }
        else if(PlatformManager.Instance.IsNeedLoginView)
        {
            App.GUIMgr.OpenLoginView();
        }
        else
        {
            EnterStatus(StartUpStatusId.SelectIp);
        }
	}

    /// <summary>
    /// Runs the HTTP form post and handles only failure here; on success the callback given to the
    /// task's constructor handles the reply. isFirst decides whether a failure is logged and shown
    /// as a trampoline or a GetServer error. On the DEBUG channel the URL is added to the message
    /// shown.
    /// </summary>
    private IEnumerator GetServerCor(HttpWebUploadFormTask uploadTask, bool isFirst)
    {
        yield return uploadTask.Exec();
        if (uploadTask.State == HttpWebUploadFormTask.TaskState.Failed)
        {
            string detailInfo = string.Empty;

            if (PlatformManager.Instance.CurChannel == "DEBUG")
            {
                detailInfo = "(" + uploadTask.Url + ")";
            }

            if (isFirst)
            {
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetTrampolineSendError, true, uploadTask.Error + "  (" + uploadTask.Url + ")");

                EnterStatus(
                    StartUpStatusId.GetTrampolineError,
                    DI18n.T("popup.poor_connection.retry") + detailInfo + uploadTask.Error);
            }
            else
            {
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetServerSendError, true, uploadTask.Error + "  (" + uploadTask.Url + ")");

                EnterStatus(
                       StartUpStatusId.GetServerError, DI18n.T("popup.poor_connection.retry") + detailInfo   + uploadTask.Error);
            }
        }
    }


    private void SelectIp(string ip = null)
    {       
        // With no IP passed in, LoginProxy chooses one; the port set is the same in both branches.
        if (ip == null)
        {
            ip = App.ProxyMgr.LoginProxy.ChooseOneConnectServer();
            App.ProxyMgr.ApplicationProxy.GetTrampolinePort = "1901";
        }
        else
        {
            App.ProxyMgr.ApplicationProxy.GetTrampolinePort = "1901";
        }
        string finalstring = "";
        finalstring += "SelectIp   ip:" + ip + "\n";

        try
        {
            // The host is resolved only to set AppEnv.IsInIPV6 and build a log text. The flag
            // becomes true if any resolved address is IPv6, and a failed lookup leaves it false.
            IPHostEntry hostEntry = Dns.GetHostEntry(ip);
            finalstring += "SelectIp   hostEntry:" + hostEntry.ToString() + "  HostName: " + hostEntry.HostName + "\n";

            AppEnv.IsInIPV6 = false;

            for (int i = 0; i < hostEntry.AddressList.Length; i++)
            {
                UriHostNameType retType = Uri.CheckHostName(hostEntry.AddressList[i].ToString());
                finalstring += "GetTrampoline   i:" + i + "    " + hostEntry.AddressList[i] + "   ->   " + retType.ToString()
                    + "\n";

                if (retType == UriHostNameType.IPv6)
                {
                    AppEnv.IsInIPV6 = true;
                }
            }
        }
        catch(Exception ex)
        {
            finalstring += "Exception:" + ex.ToString() +"\n";
            AppEnv.IsInIPV6 = false;
        }

        finalstring += "Try finish   ip:" + ip + "\n";

        // The stored trampoline IP is Utils.CompatibleIpAddress applied to the chosen ip, not to a
        // resolved address.
        App.ProxyMgr.ApplicationProxy.GetTrampolineIp = Utils.CompatibleIpAddress(ip); ;
        finalstring += "Select finally  ip:" + App.ProxyMgr.ApplicationProxy.GetTrampolineIp + "\n";

        Debug.Log(finalstring);

        EnterStatus(StartUpStatusId.GetTrampoline);
    }

    public void GetTrampoline()
    {
        // The form sends the app version, the locale enum as an integer, the Unity platform name
        // and a fixed server_list value; GetServer posts the same fields to a different address.
        string url = "http://" + App.ProxyMgr.ApplicationProxy.GetTrampolineIp + ":" + App.ProxyMgr.ApplicationProxy.GetTrampolinePort + "/get_server";

        int locale = (int)App.ProxyMgr.ApplicationProxy.ApplicationLocale;
        Dictionary<string, string> formData = new Dictionary<string, string>();
        formData.Add("version", PlatformManager.Instance.Utils.GetAppVersion());
        formData.Add("locale", locale.ToString());
        formData.Add("platform", Application.platform.ToString());
        formData.Add("server_list", "list");

		App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetTrampoline);

        HttpWebUploadFormTask uploadTask = new HttpWebUploadFormTask(url, formData, OnGetTrampolineResponse);
        App.TaskMgr.Exec(GetServerCor(uploadTask, true));
    }

	/// <summary>
	/// Decodes the UTF-8 JSON reply into GetServerResponseVO. Step changes are queued with
	/// AddMainThreadTasks, whereas the chat addresses are written directly in this callback.
	/// </summary>
	public void OnGetTrampolineResponse(byte[] rawBytes)
	{
		string returnString = System.Text.Encoding.UTF8.GetString(rawBytes);

		ApplicationProxy.GetServerResponseVO serverResponse = JsonConvert.DeserializeObject<ApplicationProxy.GetServerResponseVO>(returnString);

        // A blocked reply takes priority over everything else and shows the maintenance dialog
        // with the server's text.
        if (serverResponse.blocked)
        {
            App.TaskMgr.AddMainThreadTasks(() =>
                {
                    EnterStatus(StartUpStatusId.ServerMaintenance, serverResponse.blockedcontent);
                });
            return;
        }

        // Chat addresses are taken from the first server entry, and only when status is true and
        // the list is non-empty.
        if (serverResponse.status && (serverResponse.servers != null) && (serverResponse.servers.Count > 0))
        {
            ApplicationProxy.ServerAddressInfo defaultInfo = serverResponse.servers[0];
            if (defaultInfo != null)
            {
                App.ProxyMgr.ApplicationProxy.chat_server_addr = defaultInfo.chat_addr;
                App.ProxyMgr.ApplicationProxy.chat_file_addr = defaultInfo.chat_file_addr;
            }
        }

		if (serverResponse.status)
		{
			App.TaskMgr.AddMainThreadTasks(() => 
			{
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetTrampolineOpen);

				// With jump set, a second get_server request is needed. It targets the first
				// server's getserver_addr with the port parsed from it. When that is null, it uses
				// the IP parsed from login_addr together with the trampoline port.
				if (serverResponse.jump)
				{
                    if (serverResponse.servers[0].getserver_addr == null)
                    {
                        string ip = string.Empty;
                        int port = 0;
                        Utils.HandleResponseAddressFormat(serverResponse.servers[0].login_addr, out ip, out port);
                        mGetServerConnectIp = Utils.CompatibleIpAddress(ip);
                        mGetServerPort = App.ProxyMgr.ApplicationProxy.GetTrampolinePort;
                    }
                    else
                    {
                        string ip = string.Empty;
                        int port = 0;
                        Utils.HandleResponseAddressFormat(serverResponse.servers[0].getserver_addr, out ip, out port);
                        mGetServerConnectIp = Utils.CompatibleIpAddress(ip);
                        mGetServerPort = port.ToString();
                    }

                    EnterStatus(StartUpStatusId.GetServer);
				}
				else//实例列表
				{		
                    // Without jump, the trampoline reply itself serves as the server list.
                    App.ProxyMgr.ApplicationProxy.getserverResponseVO = serverResponse;

                    EnterStatus(StartUpStatusId.ChooseOneServer);
				}
			});
		}
		else
		{
			App.TaskMgr.AddMainThreadTasks(() => 
			{
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetTrampolineNotOpen);
				// A false status is handled as an outdated client and leads to the quit dialog.
				EnterStatus(StartUpStatusId.GetTrampolineInsufficientVersion, serverResponse.msg);			
			});
		}		
	}

    public void GetServer()
    {
        string url = "http://" + mGetServerConnectIp + ":" + mGetServerPort + "/get_server";

        int locale = (int)App.ProxyMgr.ApplicationProxy.ApplicationLocale;
        Dictionary<string, string> formData = new Dictionary<string, string>();
        formData.Add("version", PlatformManager.Instance.Utils.GetAppVersion());
        formData.Add("locale", locale.ToString());
        formData.Add("platform", Application.platform.ToString());
        formData.Add("server_list", "list");

		App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetServer);

        HttpWebUploadFormTask uploadTask = new HttpWebUploadFormTask(url, formData, OnGetServerResponse);
        App.TaskMgr.Exec(GetServerCor(uploadTask, false));
    }

	/// <summary>
	/// The second reply is stored without checking status or blocked, and then a server is chosen
	/// on the main thread.
	/// </summary>
	public void OnGetServerResponse(byte[] rawBytes)
	{
		string returnString = System.Text.Encoding.UTF8.GetString(rawBytes);

		ApplicationProxy.GetServerResponseVO serverResponse = JsonConvert.DeserializeObject<ApplicationProxy.GetServerResponseVO>(returnString);
		//调用都应该切换到生命周期线程去
		App.TaskMgr.AddMainThreadTasks(() => 
		{
			{
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetServerOpen);

                App.ProxyMgr.ApplicationProxy.getserverResponseVO = serverResponse;

                EnterStatus(StartUpStatusId.ChooseOneServer);
			}
		});
	}

    /// <summary>
    /// Enters the file mirror step once the OBB download finishes.
    /// </summary>
    void OnObbDownloadFinish(object param)
    {
		App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetServerNotOpen);
        this.EnterStatus(StartUpStatusId.FileMirrorInit);
    }

    void OnFileMirrorInitFinish(object param)
    {
        EnterStatus(StartUpStatusId.StreamingCopy);
    }

    void OnStreamingCopyFinish(object param)
    {
        EnterStatus(StartUpStatusId.AppReInit);
    }

    void OnGuiMgrInitFinish(object param)
    {
        EnterStatus(StartUpStatusId.SDKLogin);
    }

    void OnSdkLoginSuccess(object param)
    {
		EnterStatus(StartUpStatusId.ShowLoginView);
    }

	void OnLoginViewBtnClick(object param)
    {
		// The login view is destroyed before the click parameter is passed to SelectIp as the IP
		// string; a null parameter makes SelectIp choose one.
		App.GUIMgr.DestoryLoginView();
        EnterStatus(StartUpStatusId.SelectIp, param);
    }
}
