/*
 * Runs the in-game reconnection flow as a sub-state machine inside the Playing game status. Socket
 * and app events drive EnterStatus through the steps. A lost connection shows the loading screen
 * and reconnects, a successful connect requests a random key, and the key reply sends the device.
 * The device registration reply then seeds login data and sends a re-login, and re-login success
 * returns to Playing. AppEnv.Reconnecting is set when reconnecting starts and cleared only on
 * re-login success, while a failed connect or re-login ends in a restart prompt.
 */
using System;
using proto_structs;
using common;

public class GStatusPlaying : GStatus
{
    /// <summary>
    /// These are the sub-steps of the Playing status. AssertStatus compares them with mCurStatus
    /// before a server reply may advance the flow.
    /// </summary>
    private enum PlayStatusId
    {
        Playing,
        ConnectServer, //断线重连（重连时超时会走ConnectServerError）
        ConnectServerError,
        ConnectLost, //断线重连  
        RequestRandomKey,
        SendDevice, //断线重连(过程中断线重连会走ConnectLost) 
        UserLogin,
        LoginError,
    }

    private PlayStatusId mCurStatus;

    public override GStatusId StatusId
    {
        get
        {
            return GStatusId.Playing;
        }
    }

    public override void OnInit()
    {
        // DEVICE_REG is registered with a named method so that OnDestroy can pass the same
        // delegate to RmListener.
        App.SocketMgr.AddListener(ResponseId.DEVICE_REG, OnRpDeviceReg);

        App.SocketMgr.AddListener(ResponseId.LOGIN_COMPLETE, (object obj) =>
        {
            // Hides the loading screen that ConnectLost shows, and runs on every LOGIN_COMPLETE
            // whatever the current sub-step is.
            App.GUIMgr.ShowScreenLoading(false);
        });

        AddListener(EventId.ConnectFailed, OnConnectFailed);
        AddListener(EventId.ConnectionLost, OnConnectLost);
        AddListener(EventId.ConnectSuccess, OnConnectSuccess);
        AddListener(EventId.ReloginSuccess, OnReloginSuccess);
        AddListener(EventId.ReloginFailed, OnReloginFailed);
        AddListener(EventId.OnRandomKeyReceive, OnRandomKeyReceived);
		AddListener(EventId.OnRandomKeyTimeOut, OnRandomKeyTimeOut);
    }

    public override void OnDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.DEVICE_REG, OnRpDeviceReg);
    }

    public override void OnEnter(GStatusId lastStatusId, object param = null)
    {
        EnterStatus(PlayStatusId.Playing);
    }

    /// <summary>
    /// Records the new sub-step first and then performs its entry action. Most steps only send a
    /// request and wait for an event handler below to call EnterStatus again, while ConnectLost
    /// recurses straight into ConnectServer.
    /// </summary>
    void EnterStatus(PlayStatusId statusId)
    {
        mCurStatus = statusId;

        switch (mCurStatus)
        {
            case PlayStatusId.Playing:
                break;

            case PlayStatusId.ConnectServer:
                // Marks the app as reconnecting before the connect call; the flag stays set until
                // OnReloginSuccess clears it.
                AppEnv.Reconnecting = true;
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ReLoginConnectServer); 
                // Uses the server address stored in ApplicationProxy, and the result comes back as
                // a ConnectSuccess or ConnectFailed event.
                App.SocketMgr.Connect(App.ProxyMgr.ApplicationProxy.ServerIp, App.ProxyMgr.ApplicationProxy.ServerPort);
                break;

            case PlayStatusId.ConnectServerError:
                // Both error steps show the same localized message and differ only in the
                // RestartReason they pass.
                App.ShowRestartConfirm(DI18n.T("popup.poor_connection"), LoadingLogProxy.RestartReason.ConnectServerError);
                break;

            case PlayStatusId.LoginError:
                App.ShowRestartConfirm(DI18n.T("popup.poor_connection"), LoadingLogProxy.RestartReason.LoginError);
                break;

            case PlayStatusId.ConnectLost:
                App.GUIMgr.ShowScreenLoading(true);
                // Dialogs are closed only when AppEnv.IsFTE and AppEnv.ChoosingRealm are both
                // false; otherwise the reconnect still proceeds and the open UI is left in place.
                if (!AppEnv.IsFTE && !AppEnv.ChoosingRealm)
                {
                    // The FTEMask instance may be absent, so it is checked before its
                    // interruptUIEvent flag is set.
                    if(SingleInstanceComponent<FTEMask>.Get())
                    {
                        SingleInstanceComponent<FTEMask>.Get().interruptUIEvent = true;
                    }
                    App.GUIMgr.CloseAllDialogs();
                }
                EnterStatus(PlayStatusId.ConnectServer);
                break;

            case PlayStatusId.RequestRandomKey:
                App.ProxyMgr.LoginProxy.RequestClientRandomKey(LoadingLogProxy.LoginLogStep.ReLoginRequestRandomKey, LoadingLogProxy.LoginLogStep.ReLoginRandomKeyReturn, LoadingLogProxy.LoginLogStep.ReLoginRandomKeyOK);
                break;

            case PlayStatusId.SendDevice:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ReLoginSendDevice); 
                // The callback given to SendDevice only posts a timeout log step and does not
                // change the sub-step.
                App.ProxyMgr.LoginProxy.SendDevice(() =>
                    {
                        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ReLoginSendDeviceTimeOut);
                    });
                break;

            case PlayStatusId.UserLogin:
                App.ProxyMgr.LoginProxy.SendReRequestLogin();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Runs validCB only when the current sub-step equals the expected one. Otherwise the reply is
    /// ignored and an error naming the expected step is logged, so a late or repeated reply cannot
    /// move the flow forward.
    /// </summary>
    void AssertStatus(PlayStatusId status, Action validCB, Action<string> errorKey = null)
    {
        if (mCurStatus == status)
        {
            validCB();
        }
        else
        {
            string debugTxt = string.Empty;
            if (errorKey != null)
            {
                errorKey(debugTxt);
            }
            DebugLogger.LogError("When " + status.ToString() + "  receive " + debugTxt); 
        }
    }

    private void OnRandomKeyReceived(object rp)
    {
        AssertStatus(PlayStatusId.RequestRandomKey, () =>
            {
                EnterStatus(PlayStatusId.SendDevice);
            }, (obj) =>
                {
                    obj = " receive randomkey";
                });
    }

	/// <summary>
	/// Only logs the timeout; the sub-step stays at RequestRandomKey.
	/// </summary>
	private void OnRandomKeyTimeOut(object rp)
	{
		App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ReLoginRandomKeyTimeOut);
	}

    void OnRpDeviceReg(object rp)
    {
		App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ReloginDeviceReg);

        AssertStatus(PlayStatusId.SendDevice, () =>
            {
                // A reply of any other type is dropped and the sub-step stays at SendDevice.
                RpDeviceReg reply = rp as RpDeviceReg;

                if (reply == null)
                {
                    return;
                }
                // Login data from the registration reply is stored before entering UserLogin,
                // where SendReRequestLogin is called.
                App.ProxyMgr.LoginProxy.SeedLoginData(reply as RpDeviceReg);
                EnterStatus(PlayStatusId.UserLogin);
            }, (obj) =>
                {
                    obj = " receive devicereg";
                });
    }

    private void OnConnectFailed(object param)
    {
		App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ReLoginConnectServerError); 
        EnterStatus(PlayStatusId.ConnectServerError);
    }

    private void OnConnectSuccess(object param)
    {
        // Hides the loading screen as soon as the socket connects, before the key exchange and
        // re-login have finished.
        App.GUIMgr.ShowScreenLoading(false);
        EnterStatus(PlayStatusId.RequestRandomKey);
    }

    private void OnConnectLost(object param)
    {
        // The event parameter carries the socket reason and a text, which the log entry joins with
        // an underscore.
        Tupple<SocketReason, string> reason = param as Tupple<SocketReason, string>;
		App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlayingConnectLost, true, reason.Item1.ToString() + "_" + reason.Item2 );
        EnterStatus(PlayStatusId.ConnectLost);
    }

    private void OnReloginFailed(object param)
    {
        EnterStatus(PlayStatusId.LoginError);
    }

    private void OnReloginSuccess(object param)
    {
        // Clears the flag set in ConnectServer before returning to normal play.
        AppEnv.Reconnecting = false;
        EnterStatus(PlayStatusId.Playing);
    }
}
