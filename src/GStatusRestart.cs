/*
 * Restarts the app when the Restart status is entered. It cleans up, reloads the loading scene,
 * prepares the app again and rebuilds the GUI manager, then hands over to StartUp once the GUI
 * reports it is ready.
 */
using Network;
using proto_structs;
using common;
using UnityEngine;

public class GStatusRestart : GStatus
{
    enum RestartStatusId
    {
        CleanUp,
        DoPrepare,
        InitGui,
    }

    private object mParam;
    private RestartStatusId mStatusId;

    public override GStatusId StatusId
    {
        get
        {
            return GStatusId.Restart;
        }
    }

    public override void OnInit()
    {
        InitListener();
    }

    private void InitListener()
    {
        AddListener(EventId.GuiMgrInitFinish, OnGuiMgrInitFinish);
    }


    public override void OnEnter(GStatusId lastStatusId, object param = null)
    {
        mParam = param;

        // The restart flag is set on LoadingLogProxy before cleanup starts.
        LoadingLogProxy.IsRestart = true;
        
        EnterStatus(RestartStatusId.CleanUp);
    }

    void EnterStatus(RestartStatusId statusId, object param = null)
    {
        mStatusId = statusId;

        switch (mStatusId)
        {
            case RestartStatusId.CleanUp:
                App.DoCleanUp();
                // ClearListener followed by InitListener leaves GuiMgrInitFinish registered, the
                // event that ends the restart.
                ClearListener();
                InitListener();

                Application.LoadLevel(SceneId.scn_loading.ToString());

                // CleanUp and DoPrepare chain synchronously; only InitGui waits, for the
                // GuiMgrInitFinish event.
                EnterStatus(RestartStatusId.DoPrepare);
                break;
            case RestartStatusId.DoPrepare:
                App.DoPrepare();

                EnterStatus(RestartStatusId.InitGui);
                break;
            case RestartStatusId.InitGui:
                InitGUITask task = new InitGUITask();
                App.TaskMgr.Exec(task.InitGUIMgr());
                break;
            default:
                break;
        }
    }

    void OnGuiMgrInitFinish(object param)
    {
        // StartUp sees Restart as the previous status, so it skips straight to SDK login.
        this.mStatusMgr.EnterStatus(GStatusId.StartUp);
    }
}
