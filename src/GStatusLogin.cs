using common;
using proto_structs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GStatusLogin : GStatus
{
    private enum LoginStatusId
    {
        //connect first
        ConnectServer = 0,
        //connect error
        ConnectServerError = 1,
        ConnectLost = 2,
        //get random key
        RequestRandomKey = 3,
        SendDevice = 4,
        RequestAnnouncement = 5,
        ShowAnnouncement = 6,
        RequestRealmList = 7,
        RealmValidate = 8,
        ShowDefaultRealm = 9,
        ShowRealmList = 10,
        RequestCampList = 11,
        ShowIntroVideo = 12,
        CreateUser = 13,
        CreateUserError = 14,

        UserLogin = 15,
        UserLoginError = 16,
    }

    private int mProgress;
    private String mLoadingProgressStr = String.Empty;
    private String mDots = "..........";

    private LoginStatusId mCurStatus;
    private LoginStatusId mLastStauts;
    private LoginStatusId mRealmDialogStatus = LoginStatusId.ShowDefaultRealm;

    public override GStatusId StatusId { get { return GStatusId.Login; } }

    public override void OnInit()
    {
        AddListener(EventId.OnAnnounceOkClick, OnAnnouncementOkClick);
        AddListener(EventId.OnDefaultRealmClickMore, OnDefaultRealmClickMore);
        AddListener(EventId.OnDefaultRealmClickPlay, OnDefaultRealmClickPlay);
        AddListener(EventId.OnRealmListClickCreate, OnRealmListClickCreate);
        AddListener(EventId.OnRealmListClickLogin, OnRealmlistClickLoign);
        AddListener(EventId.IntroVideoPreloadLoadScene, OnIntroVideoPreLoad);
        AddListener(EventId.SkipFTECreateUser, SkipFTECreateUser);
        AddListener(EventId.LoginComplete, OnLoginCompelete);
        AddListener(EventId.ConnectionLost, OnConnectLost);
        AddListener(EventId.ConnectSuccess, OnSocketConnectSuccess);
        AddListener(EventId.ConnectFailed, OnConnectFailed);
        AddListener(EventId.OnRandomKeyReceive, OnRandomKeyReceived);
        AddListener(EventId.OnRandomKeyTimeOut, OnRandomKeyTimeOut);
        AddSockListener();
    }

    public override void OnDestroy()
    {
        RmSockListener();
        switch (mLastStauts)
        {
            case LoginStatusId.ShowAnnouncement:
                App.GUIMgr.CloseDialog(GUIDialogId.Announcement, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
                break;
            case LoginStatusId.ShowDefaultRealm:
                App.GUIMgr.CloseDialog(GUIDialogId.DefaultRealm, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
                break;
            case LoginStatusId.ShowRealmList:
                App.GUIMgr.CloseDialog(GUIDialogId.RealmList, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
                break;
            case LoginStatusId.ShowIntroVideo:
                break;
            default:
                break;
        }
    }

    public override void OnEnter(GStatusId lastStatusId, object param = null)
    {
        EnterStatus(LoginStatusId.ConnectServer);
    }

    public override void Update()
    {
        App.EventMgr.Post(EventId.GameLoadingProgressTip,
                    mLoadingProgressStr + mDots.Substring(0, mDots.Length - 7 + Time.frameCount / 10 % 8));
    }

    private void AddSockListener()
    {
        App.SocketMgr.AddListener(ResponseId.ANNOUNCEMENT_LIST, OnAnnouncementReceived);
        App.SocketMgr.AddListener(ResponseId.DEVICE_REG, OnRpDeviceReg);
        App.SocketMgr.AddListener(ResponseId.REALM_LIST, OnRealmListReceived);
        App.SocketMgr.AddListener(ResponseId.REALM_VALIDATE_FAILED, OnRealmValidationReceived);
        App.SocketMgr.AddListener(ResponseId.CAMP_STATUS_LIST, OnCampListReceived);
    }

    private void RmSockListener()
    {
        App.SocketMgr.RmListener(ResponseId.ANNOUNCEMENT_LIST, OnAnnouncementReceived);
        App.SocketMgr.RmListener(ResponseId.DEVICE_REG, OnRpDeviceReg);
        App.SocketMgr.RmListener(ResponseId.REALM_LIST, OnRealmListReceived);
        App.SocketMgr.RmListener(ResponseId.REALM_VALIDATE_FAILED, OnRealmValidationReceived);
        App.SocketMgr.RmListener(ResponseId.CAMP_STATUS_LIST, OnCampListReceived);
    }

    private void AssertStatus(LoginStatusId status, Action validCB, Action<string> errorKey = null)
    {
        if (mCurStatus == status)
        {
            validCB();
        }
        else
        {
            string contentKey = string.Empty;
            if (errorKey != null)
                errorKey(contentKey);
            DebugLogger.LogError("When " + mCurStatus + "  " + status + "  " + contentKey, DebuggerType.Common);
        }
    }

    private void ChooseOneServerReconnect()
    {
        App.ProxyMgr.ApplicationProxy.ChooseOneServer();
        GStatusMgr.Instant.EnterStatus(GStatusId.Login, null);
    }

    #region statusId control

    private void EnterStatus(LoginStatusId statusId, object param = null)
    {
        mLastStauts = mCurStatus;
        mCurStatus = statusId;
        switch (mCurStatus)
        {
            case LoginStatusId.ConnectServer:
                ConnectServer();
                break;

            case LoginStatusId.ConnectServerError:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ConnectServerError, true);
                App.ShowConnectServerErrorConfirm(LoadingLogProxy.RestartReason.ConnectServerError, ChooseOneServerReconnect);
                break;

            case LoginStatusId.ConnectLost:
                Tupple<SocketReason, string> param1 = param as Tupple<SocketReason, string>;
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ConnectLost, true, param1.Item1 + "__" + param1.Item2);
                App.ShowConnectServerErrorConfirm(LoadingLogProxy.RestartReason.ConnectLost, ChooseOneServerReconnect);
                break;

            case LoginStatusId.RequestRandomKey:
                App.ProxyMgr.LoginProxy.RequestClientRandomKey(LoadingLogProxy.LoginLogStep.RequestRandomKey, LoadingLogProxy.LoginLogStep.RandomKeyReturn, LoadingLogProxy.LoginLogStep.RandomKeyOK);
                break;

            case LoginStatusId.SendDevice:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.SendDevice, true);
                App.ProxyMgr.LoginProxy.SendDevice(() => { App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.SendDeviceTimeOut, true); });
                break;

            case LoginStatusId.RequestAnnouncement:
                App.ProxyMgr.LoginProxy.GetAnnouncement();
                break;

            case LoginStatusId.ShowAnnouncement:
                App.EventMgr.Post(EventId.LoginSceneSwitchAllTip, false);
                App.EventMgr.Post(EventId.LoginSceneProgressBar, false);
                App.GUIMgr.OpenDialog(GUIDialogId.Announcement, param, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                break;

            case LoginStatusId.RequestRealmList:
                App.ProxyMgr.LoginProxy.GetRealmList();
                break;

            case LoginStatusId.RealmValidate:
                App.GUIMgr.OpenDialog(GUIDialogId.Announcement, param, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                break;

            case LoginStatusId.ShowDefaultRealm:
                mRealmDialogStatus = LoginStatusId.ShowDefaultRealm;
                App.EventMgr.Post(EventId.LoginSceneSwitchAllTip, false);
                App.EventMgr.Post(EventId.LoginSceneProgressBar, false);
                App.GUIMgr.OpenDialog(GUIDialogId.DefaultRealm, param, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                break;

            case LoginStatusId.ShowRealmList:
                mRealmDialogStatus = LoginStatusId.ShowRealmList;
                App.GUIMgr.OpenDialog(GUIDialogId.RealmList, App.ProxyMgr.LoginProxy.realmList, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                break;

            case LoginStatusId.RequestCampList:
                App.ProxyMgr.LoginProxy.GetCampStatusList(App.ProxyMgr.LoginProxy.CurrentCreatingRealmId);
                break;

            case LoginStatusId.ShowIntroVideo:
                App.EventMgr.Post(EventId.LoginSceneStatus, false);
                ShowIntroVideo();
                break;

            case LoginStatusId.CreateUser:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestCreateUser, true);
                App.ProxyMgr.LoginProxy.SendRequestCreate(App.ProxyMgr.LoginProxy.CurrentCampType,
                                                App.ProxyMgr.LoginProxy.CurrentCreatingRealmId,
                                                () => { App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestCreateComplete, true); },
                                                () => { App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestCreateTimeOut, true); },
                                                (bool)param);
                break;

            case LoginStatusId.CreateUserError:
                break;

            case LoginStatusId.UserLogin:
                proto_structs.Realm login_realm = param as proto_structs.Realm;
                App.ProxyMgr.LoginProxy.CurrentCreatingRealmId = login_realm.id;
                App.ProxyMgr.LoginProxy.SendRequestLogin(login_realm.id, login_realm.playerList[0].playerId);
                break;

            case LoginStatusId.UserLoginError:
                break;

            default:
                break;
        }
    }
    #endregion

    #region connect server

    private void ConnectServer()
    {
        App.ProxyMgr.LoginProxy.LoginSuccessful = false;
        AppEnv.ChoosingRealm = true;
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ConnectServer, true);
        App.SocketMgr.Connect(App.ProxyMgr.ApplicationProxy.ServerIp, App.ProxyMgr.ApplicationProxy.ServerPort);
        mLoadingProgressStr = DI18n.T("loading.progress_3");//连接游戏服务器
    }

    void OnSocketConnectSuccess(object param)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ConnectServerSuccess, true);
        EnterStatus(LoginStatusId.RequestRandomKey);
    }

    void OnConnectFailed(object param)
    {
        EnterStatus(LoginStatusId.ConnectServerError);
    }

    void OnConnectLost(object param)
    {
        EnterStatus(LoginStatusId.ConnectLost, param);
    }

    void OnRandomKeyReceived(object rp)
    {
        AssertStatus(LoginStatusId.RequestRandomKey,
                    () => { EnterStatus(LoginStatusId.SendDevice); },
                    (obj) => { obj = "RandomKey"; });
    }

    void OnRandomKeyTimeOut(object rp)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RandomKeyTimeOut, true);
    }

    #endregion

    #region Send Device

    void OnRpDeviceReg(object rp)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DeviceReg, true);
        AssertStatus(LoginStatusId.SendDevice,
            () =>
            {
                RpDeviceReg rpDevice = rp as RpDeviceReg;
                if (rpDevice != null)
                {
                    App.ProxyMgr.LoginProxy.SeedLoginData(rpDevice);
                    EnterStatus(LoginStatusId.RequestAnnouncement);
                }
            },
            (obj) => { obj = "DeviceReg"; });
    }

    #endregion

    #region Announcement

    void OnAnnouncementReceived(object rp)
    {
        AssertStatus(LoginStatusId.RequestAnnouncement,
                () =>
                {
                    RpAnnouncementList rpAnnouLst = rp as RpAnnouncementList;
                    App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestAnnounceReturn, true);
                    if (rpAnnouLst.announcementList.Count == 0)
                    {
                        EnterStatus(LoginStatusId.RequestRealmList);
                    }
                    else
                    {
                        EnterStatus(LoginStatusId.ShowAnnouncement, rpAnnouLst.announcementList[0]);
                    }
                });
    }

    void OnAnnouncementOkClick(object obj)
    {
        bool isLoginError = (bool)obj;
        if (mCurStatus == LoginStatusId.RealmValidate)
        {
            if (isLoginError == true)
            {
                if (mRealmDialogStatus == LoginStatusId.ShowDefaultRealm)
                {
                    EnterStatus(LoginStatusId.ShowDefaultRealm);
                }
                else if (mRealmDialogStatus == LoginStatusId.ShowRealmList)
                {
                    EnterStatus(LoginStatusId.ShowRealmList);
                }
            }
            else
            {
                EnterStatus(LoginStatusId.RequestRealmList);
            }
        }
        else
        {
            AssertStatus(LoginStatusId.ShowAnnouncement,
            () =>
            {
                if (isLoginError == true)
                {
                    if (mRealmDialogStatus == LoginStatusId.ShowDefaultRealm)
                    {
                        EnterStatus(LoginStatusId.ShowDefaultRealm);
                    }
                    else if (mRealmDialogStatus == LoginStatusId.ShowRealmList)
                    {
                        EnterStatus(LoginStatusId.ShowRealmList);
                    }
                }
                else
                {
                    EnterStatus(LoginStatusId.RequestRealmList);
                }
            },
                    (logKey) => { logKey = "Announcement click ok"; });
        }
    }

    #endregion

    #region realm validation

    void OnRealmValidationReceived(object rp)
    {
        EnterStatus(LoginStatusId.RealmValidate, rp);
    }

    #endregion

    #region realm list

    void OnRealmListReceived(object rp)
    {
        AssertStatus(LoginStatusId.RequestRealmList,
                () =>
                {
                    App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestRealmListReturn, true);
                    App.ProxyMgr.LoginProxy.realmList = (rp as RpRealmList).realmList;
                    AppEnv.realmNameDict.Clear();
                    foreach (var realm in App.ProxyMgr.LoginProxy.realmList)
                    {
                        AppEnv.realmNameDict.Add(realm.id, realm.name);
                    }
                    EnterStatus(LoginStatusId.ShowDefaultRealm);
                },
                (obj) => { obj = "RealmList receive"; });
    }

    void OnDefaultRealmClickMore(object rp)
    {
        AssertStatus(LoginStatusId.ShowDefaultRealm,
                    () => { EnterStatus(LoginStatusId.ShowRealmList); },
                    (obj) => { obj = "Default realm click more"; });
    }

    void OnDefaultRealmClickPlay(object rp)
    {
        AssertStatus(LoginStatusId.ShowDefaultRealm,
                    () =>
                    {
                        List<Realm> list = App.ProxyMgr.LoginProxy.realmList;
                        Utils.Assert(list.Count > 0, string.Empty);
                        if (list[0].hasPlayer)
                        {
                            EnterStatus(LoginStatusId.UserLogin, list[0]);
                        }
                        else
                        {
                            SelectRealm(list[0]);//this realm is for creating char
                        }
                    },
                    (obj) => { obj = "Default realm click play"; });
    }

    void OnRealmListClickCreate(object rp)
    {
        AssertStatus(LoginStatusId.ShowRealmList,
                    () =>
                    {
                        Realm realm = rp as Realm;
                        SelectRealm(realm);
                    },
                    (obj) => { obj = "realm list click play"; });
    }

    void OnRealmlistClickLoign(object param)
    {
        AssertStatus(LoginStatusId.ShowRealmList,
                    () => { EnterStatus(LoginStatusId.UserLogin, param); },
                    (obj) => { obj = "realm list click login"; });
    }

    protected void SelectRealm(Realm realm)
    {
        App.ProxyMgr.LoginProxy.CurrentCreatingRealmId = realm.id;
        //check whether to show choose camp dlg or directly create user
        int campInt = ChooseCampMediator.GetCurrentSelectedCamp(App.ProxyMgr.ApplicationProxy.mobileId, App.ProxyMgr.LoginProxy.CurrentCreatingRealmId);
        if (campInt >= 0 && campInt < 4)
        {
            App.ProxyMgr.LoginProxy.CurrentCampType = (CampType)campInt;
            if (App.ProxyMgr.LoginProxy.SkipFTE == true)
            {
                EnterStatus(LoginStatusId.CreateUser, true);//hide gui
            }
            else
            {
                mStatusMgr.EnterStatus(GStatusId.Fte);
            }
        }
        else
        {
            EnterStatus(LoginStatusId.RequestCampList);
        }

    }
    #endregion

    #region choose camp

    void OnCampListReceived(object rp)
    {
        AssertStatus(LoginStatusId.RequestCampList,
                () =>
                {
                    App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestCampListReturn, true);
                    App.ProxyMgr.LoginProxy.CampList = rp as RpCampStatusList;
                    if (App.ProxyMgr.LoginProxy.CurrentCreatingRealmId != 0)
                    {
                        if (App.ProxyMgr.LoginProxy.SkipFTE)
                        {
                            App.GUIMgr.OpenDialog(GUIDialogId.ChooseCamp, App.ProxyMgr.LoginProxy.CurrentCreatingRealmId, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                            if (!App.SoundMgr.IsSoundPlaying("bgm_login"))
                            {
                                App.SoundMgr.Play("bgm_login", true, true, 0, -1f);
                            }
                        }
                        else
                        {
                            mStatusMgr.EnterStatus(GStatusId.Fte);
                        }
                    }
                },
                (obj) => { obj = "receive camp list"; });
    }

    #endregion

    #region Create new char
    public void SkipFTECreateUser(object param)
    {
        EnterStatus(LoginStatusId.CreateUser, true);//hide gui    
    }
    #endregion

    #region intro video
    private void ShowIntroVideo()
    {
        bool skipIntroVideo = App.ProxyMgr.LoginProxy.SkipFTE;
#if DEBUG || DISTRIBUTION
        skipIntroVideo = true; 
#endif
        if (skipIntroVideo)
        {
            OnIntroVideoPreLoad(null);
        }
        else
        {
            App.SoundMgr.Stop("bgm_login");
        }
    }

    void OnIntroVideoPreLoad(object param)
    {
        AssertStatus(LoginStatusId.ShowIntroVideo,
                    () =>
                    {
                    },
                    (obj) => { obj = "intro video preload"; });
    }

    #endregion

    void OnLoginCompelete(object param)
    {
        if (mCurStatus != LoginStatusId.CreateUser && mCurStatus != LoginStatusId.UserLogin)
        {
            DebugLogger.LogError("When " + mCurStatus + " receive login compelete", DebuggerType.Common);
            return;
        }
        if (mCurStatus == LoginStatusId.CreateUser)
        {
            App.SceneMgr.SwitchToScene(SceneId.scn_city);
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.CreateEnterCity, true);
        }
        App.GUIMgr.ShowScreenLoading(false);
        mStatusMgr.EnterStatus(GStatusId.Playing);
    }
}
