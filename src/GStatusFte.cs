/*
 * Runs the first-time-experience login sequence as a sub-state machine. It starts with
 * FTEUtils.FTEStart, then waits for FteBeginConnectServer. Each later step advances only when its
 * event arrives while mCurStatus still matches: connect, request a random key, send the device,
 * receive DEVICE_REG and seed the login data, create the user, and on LoginComplete switch the
 * game to Playing. A failed connect offers a retry on another server. A lost connection logs its
 * reason, may prompt a restart depending on the step reached, and parks the machine in
 * ConnectLost.
 */
using UnityEngine;
using proto_structs;

public class GStatusFte : GStatus
{
    enum FteStatusId
    {
        Start,
        ConnectServer,
        ConnectServerError,
        ConnectLost,
        RequestRandomKey,
        SendDevice,
        CreateUser
    }

    /// <summary>
    /// ConnectLost has no case in EnterStatus, so entering it only records the state; after that
    /// every AssertStatus check fails, and later step events are logged and ignored.
    /// </summary>
    FteStatusId mCurStatus;

    public override GStatusId StatusId
    {
        get
        {
            return GStatusId.Fte;
        }
    }

    public override void OnInit()
    {
        AddListener(EventId.FteBeginConnectServer, OnFteBeginConnectServer);
        AddListener(EventId.ConnectSuccess, OnSocketConnectSuccess);
        AddListener(EventId.ConnectFailed, OnConnectFailed);
        AddListener(EventId.ConnectionLost, OnConnectLost);
        AddListener(EventId.OnRandomKeyReceive, OnRandomKeyReceived);
        AddListener(EventId.OnRandomKeyTimeOut, OnRandomKeyTimeOut);
        AddListener(EventId.LoginComplete, OnCreateSuccess);

        // Socket listener paired with the RmListener call in OnDestroy.
        App.SocketMgr.AddListener(common.ResponseId.DEVICE_REG, OnRpDeviceReg);
    }

    public override void OnDestroy()
    {
        App.SocketMgr.RmListener(common.ResponseId.DEVICE_REG, OnRpDeviceReg);
    }

    public override void OnEnter(GStatusId lastStatusId, object param=null)
    {
        EnterStatus(FteStatusId.Start);
    }

    /// <summary>
    /// Sets mCurStatus before running the step, so events raised synchronously by the step already
    /// see the new state.
    /// </summary>
    void EnterStatus(FteStatusId statusId, object param = null)
    {
        mCurStatus = statusId;
        switch (mCurStatus)
        {
            case FteStatusId.Start:
                FTEUtils.FTEStart(App.ProxyMgr.LoginProxy.CurrentCreatingRealmId);
                break;
            case FteStatusId.ConnectServer:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteConnectServer, true);
                App.SocketMgr.Connect(App.ProxyMgr.ApplicationProxy.ServerIp, App.ProxyMgr.ApplicationProxy.ServerPort);
                break;

            case FteStatusId.ConnectServerError:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteConnectServerError, true);
                // The confirm callback picks another server with ChooseOneServer and re-enters
                // ConnectServer, so each confirmation loops back into a fresh connect attempt.
                App.ShowConnectServerErrorConfirm(LoadingLogProxy.RestartReason.ConnectServerError, () =>
                {
                    App.ProxyMgr.ApplicationProxy.ChooseOneServer();
                    EnterStatus(FteStatusId.ConnectServer);
                });
                break;

            case FteStatusId.RequestRandomKey:
                // The three log steps are passed in so that the login proxy records the request,
                // the return and the OK under FTE-specific steps.
                App.ProxyMgr.LoginProxy.RequestClientRandomKey(LoadingLogProxy.LoginLogStep.FteRequestRandomKey,
                    LoadingLogProxy.LoginLogStep.FteRandomKeyReturn, LoadingLogProxy.LoginLogStep.FteRandomKeyOK);
                break;

            case FteStatusId.SendDevice:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteSendDevice, true);
                // The delegate only posts the FteSendDeviceTimeOut log; the step advances when the
                // DEVICE_REG response reaches OnRpDeviceReg.
                App.ProxyMgr.LoginProxy.SendDevice(delegate()
                {
                    App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteSendDeviceTimeOut, true);
                });
                break;

            case FteStatusId.CreateUser:
                 string mobileCode = App.ProxyMgr.ApplicationProxy.mobileId;
                 uint realmId = App.ProxyMgr.LoginProxy.CurrentCreatingRealmId;
                 // The camp is chosen from ChooseCampMediator for this device id and the realm
                 // being created, then cast to CampType for the request.
                 int camp = ChooseCampMediator.GetCurrentSelectedCamp(mobileCode, realmId);
                 App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteCreaterUser, true);
                 // Both delegates only log, the first FteCreateComplete and the second
                 // FteCreaterUserTimeOut; the move to Playing waits for the LoginComplete event.
                 App.ProxyMgr.LoginProxy.SendRequestCreate((CampType)camp, 
                     realmId,
                     delegate()
                     {
                         App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteCreateComplete, true);
                     },
                     delegate()
                     {
                         App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteCreaterUserTimeOut, true);
                     }, ChooseCampMediator.GetRandomChooseFlag(mobileCode, FTEUtils.realmId));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Runs the callback only when the expected step is current; otherwise it logs an error and
    /// leaves the state unchanged.
    /// </summary>
    void AssertStatus(FteStatusId status, System.Action validCB, System.Action<string> errorKey = null)
    {
        if (mCurStatus == status)
        {
            validCB();
        }
        else
        {
            string error = string.Empty;
            if (errorKey != null)
            {
                errorKey(error);
            }
            DebugLogger.LogError("When " + status.ToString() + "  receive " + error);
        }
    }

    #region Event Listener
    void OnRandomKeyReceived(object rp)
    {
        AssertStatus(FteStatusId.RequestRandomKey, () =>
        {
            EnterStatus(FteStatusId.SendDevice);

        }, obj => obj = "RandomKey");
    }

    /// <summary>
    /// Only logs; the state stays at RequestRandomKey, so a later OnRandomKeyReceived can still
    /// advance it.
    /// </summary>
    void OnRandomKeyTimeOut(object rp)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteRandomKeyTimeOut, true);
    }

    void OnFteBeginConnectServer(object param)
    {
        EnterStatus(FteStatusId.ConnectServer);
    }

    void OnSocketConnectSuccess(object param)
    {
        AssertStatus(FteStatusId.ConnectServer, () =>
       {
            EnterStatus(FteStatusId.RequestRandomKey);
       }, obj =>obj =  " connect server success");
    }

    void OnConnectFailed(object param)
    {
        AssertStatus(FteStatusId.ConnectServer, () =>
        {
            EnterStatus(FteStatusId.ConnectServerError);

        }, obj => obj = " connect server failed");
    }

    void OnConnectLost(object param)
    {
        // Nothing is logged while still in Start; in any other state param is read as the socket
        // reason and message, joined with an underscore.
        if (mCurStatus != FteStatusId.Start)
        {
            Tupple<SocketReason, string> reason = param as Tupple<SocketReason, string>;
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteConnectLost, true, reason.Item1.ToString() + "_" + reason.Item2);
        }
        
        // A restart prompt is shown for ConnectServer, RequestRandomKey and SendDevice, and for
        // CreateUser only when AppEnv.IsFTE, in which case the FTE mask's UI check is cleared
        // before the prompt.
        switch (mCurStatus)
        {
            case FteStatusId.ConnectServerError:
            case FteStatusId.ConnectLost:
                break;

            case FteStatusId.ConnectServer:
                App.ShowRestartConfirm(DI18n.T("popup.poor_connection"), LoadingLogProxy.RestartReason.ConnectLost);
                break;

            case FteStatusId.Start:
                break;

            case FteStatusId.RequestRandomKey:
            case FteStatusId.SendDevice:
                App.ShowRestartConfirm(DI18n.T("popup.poor_connection"), LoadingLogProxy.RestartReason.ConnectLost);
                break;

            case FteStatusId.CreateUser:
                if (AppEnv.IsFTE)
                {
                    var fteMask = SingleInstanceComponent<FTEMask>.Get();
                    if (fteMask != null)
                    {
                        fteMask.ClearUIResponsbleCheck();
                    }
                    App.ShowRestartConfirm(DI18n.T("popup.poor_connection"), LoadingLogProxy.RestartReason.ConnectLost);

                }
                break;
        }
        // Runs whatever the prior state was, so a repeated ConnectionLost event falls into the
        // no-op ConnectLost case.
        EnterStatus(FteStatusId.ConnectLost);
    }

    void OnCreateSuccess(object rp)
    {
        AssertStatus(FteStatusId.CreateUser, () =>
        {
            mStatusMgr.EnterStatus(GStatusId.Playing);

        }, obj => obj = " create success");
    }

    /// <summary>
    /// The log is posted even when the state does not match; a response that is not an RpDeviceReg
    /// is ignored and leaves the state at SendDevice.
    /// </summary>
    void OnRpDeviceReg(object rp)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.FteDeviceReg, true);
        AssertStatus(FteStatusId.SendDevice, () =>
        {
            RpDeviceReg rpDeviceReg = rp as RpDeviceReg;
            if (rpDeviceReg != null)
            {
                App.ProxyMgr.LoginProxy.SeedLoginData(rpDeviceReg);
                EnterStatus(FteStatusId.CreateUser);
            }

        }, obj => obj = " receive device reg");
    }
#endregion
}
