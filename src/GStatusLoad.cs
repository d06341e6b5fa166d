/*
 * Carries the game through post-download loading in a fixed chain of sub-states. ResMgrReload
 * starts Lua init, LuaInitFinish leads to GUI init, GUI completion leads to GDS init, and GDS
 * completion leads to the locale reload, which falls straight into DepositLoad. GDS progress
 * drives the loading bar from 70 to 80 and deposit progress drives it from 80 to 100. Meanwhile a
 * repeating timer animates a dotted tip until DepositLoadFinish destroys it and moves the game to
 * Login.
 */
using UnityEngine;

public class GStatusLoad : GStatus
{
    enum LoadStatusId
    {
        ResMgrReload,
        GuiMgrReInit,
        GDSInit,
        DI18nReLoad,
        DepositLoad,
    }

    LoadStatusId mCurStatus;

    public override GStatusId StatusId
    {
        get
        {
            return GStatusId.Load;
        }
    }


    /// <summary>
    /// Rises by 2 per GDS progress callback, capped at 10; the bar reads 70 plus this value, so it
    /// holds at 80 from the fifth callback.
    /// </summary>
    int mGdsInitProgress;

    public override void OnInit()
    {
        this.AddListener(
        EventId.GuiMgrReInitFinish, OnGuiMgrReInitFinish);
        this.AddListener(
                EventId.GdsInitFinish, OnGdsInitFinish);

        this.AddListener(
                EventId.LuaInitFinish, (param) =>
                {
                    // This transition skips AssertStatus, so LuaInitFinish moves to GuiMgrReInit
                    // from any sub-state.
                    this.EnterStatus(LoadStatusId.GuiMgrReInit);
                }
                );

        this.AddListener(EventId.DepositLoadFinish, (param) =>
        {
            App.EventMgr.Post(EventId.GameLoadingProgress, 100);
            // nTimerId is the tip-animation timer started in OnEnter; stopping it and posting an
            // empty tip clears the dots before Login.
            TimerManager.Instance().DestroyTimer(nTimerId);
            App.EventMgr.Post(EventId.GameLoadingProgressTip, string.Empty);
            App.SocketMgr.OnGdsLoaded();
            App.ProxyMgr.MapProxy.OnDdsLoaded();
            mStatusMgr.EnterStatus(GStatusId.Login);
        });

        this.AddListener(EventId.DepositProgress, (param) =>
        {
            // Each event adds 2, capped at 20, so the bar goes 82, 84 and so on, and holds at 100
            // from the tenth event.
            mPreloadAndDepositLoadProgress += 2;
            if (mPreloadAndDepositLoadProgress > 20)
            {
                mPreloadAndDepositLoadProgress = 20;
            }
            App.EventMgr.Post(EventId.GameLoadingProgress, 80 + mPreloadAndDepositLoadProgress);
        });
    }

    int mPreloadAndDepositLoadProgress = 0;

    int nTimerId = -1;

    public override void OnEnter(GStatusId lastStatusId, object param)
    {
        this.EnterStatus(LoadStatusId.ResMgrReload);
        // frameCount / 10 % 8 is evaluated as (frameCount / 10) % 8, giving 0 to 7, so the tip
        // shows 1 to 8 dots and changes every 10 frames; for example, frame 125 gives 12 % 8 = 4,
        // which is five dots.
        nTimerId = TimerManager.Instance().RepeatCallFunc(delegate(float dt)
        {
            App.EventMgr.Post(EventId.GameLoadingProgressTip, DI18n.T("loading.progress_2") + "..........".Substring(0, 1 + Time.frameCount / 10 % 8));
        }, 0f, 0f);
    }

    void EnterStatus(LoadStatusId statusId, object param=null)
    {
        mCurStatus = statusId;
        switch (mCurStatus)
        {
            case LoadStatusId.ResMgrReload:
                App.ResMgr.OnResourceUpdated();
                LuaGameManager.instance().InitAllManager();
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ResMgrReInit, true);
                break;

            case LoadStatusId.GuiMgrReInit:
                //Deposit ui and init gui
                App.TaskMgr.Exec(new InitGUITask().Exec());
                break;

            case LoadStatusId.DI18nReLoad:
                App.DoAfterDownLoad();
                DI18n.LoadOperationLocale();
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DI18nLoadOperationLocale, true);
                // DI18nReLoad completes synchronously and moves on at once; DepositLoad then waits
                // for the DepositLoadFinish listener.
                this.EnterStatus(LoadStatusId.DepositLoad);
                break;

            case LoadStatusId.DepositLoad:
                App.DepositLoad();
                break;

            case LoadStatusId.GDSInit:
                // AdjointTask runs the GDS init coroutine with a progress delegate; the step ends
                // on the GdsInitFinish event.
                AdjointTask task = new AdjointTask(new InitGDSTask().Exec(), delegate()
			    {
				    mGdsInitProgress += 2;
				    if (mGdsInitProgress > 10)
				    {
					    mGdsInitProgress = 10;
				    }
                    App.EventMgr.Post(EventId.GameLoadingProgress, 70 + mGdsInitProgress);
			    });
                App.TaskMgr.Exec(task.Exec());
                break;
           
            default:
                throw new System.NotImplementedException();
        }
    }

    void AssertStatus(LoadStatusId status, System.Action validCB, System.Action<string> errorKey = null)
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


    void OnGuiMgrReInitFinish(object param)
    {
        AssertStatus(LoadStatusId.GuiMgrReInit, () =>
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GuiMgrInit, true);
            this.EnterStatus(LoadStatusId.GDSInit);

        }, obj => obj = " receive guiMgr init finish");
    }

    void OnGdsInitFinish(object param)
    {
        AssertStatus(LoadStatusId.GDSInit, () =>
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GDSInit, true);
            this.EnterStatus(LoadStatusId.DI18nReLoad);
        }, obj => obj = " receive gds init finish");
    }
}
