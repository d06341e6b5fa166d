/*
 * Syncs the game's remote files before loading, as a task that yields until the file mirror's sync
 * request is done. It builds a request with clearRedundant set and three download retries,
 * attaches a confirm popup for each error code, and wraps the sync in an AdjointTask whose step
 * callback posts progress events. The error popups either queue a new task with the same
 * descriptor list or abort the request and quit. At the end it posts DownLoadError or
 * DownLoadFinish, depending on the request's isSuccess.
 */
using System.Collections;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using FMDef = FileMirrorDef;
using FSErrCode = FileMirrorDef.FileSyncErrorCode;

public class LoadingGameTask : Task
{
    private List<RemoteDescriptorInfo> infos;

    public LoadingGameTask(List<RemoteDescriptorInfo> infos)
    {
        // The list must not be null; RestartSelf hands the same list to the new task.
        Utils.AssertNotNull(infos);
        this.infos = infos;
    }

    public override IEnumerator Exec()
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DownLoadStart);

        FileSynchronizeRequest syncRequest = new FileSynchronizeRequest();
        syncRequest.remoteInfos.AddRange(infos);
        syncRequest.clearRedundant = true;
        syncRequest.downloadRetryTimes = 3;
        RegisterErrorHooks(syncRequest);
        RegisterWorkflowHooks(syncRequest);

        // Loading-bar progress from the step callback: it grows by 2 on each step up to 30, so the
        // posted values run 12, 14 and so on up to 40, then stay at 40.
        var cache_progress = 0;
        var syncFileTask = new AdjointTask(App.FileMirror.PerformSyncRequest(syncRequest),
            () => //step
            {
                // The percentage tip appears only once descriptors are gathered and a download is
                // needed; a progress of 0.456 is shown as 45 after truncation.
                if (App.FileMirror.HasDescriptorGathered && App.FileMirror.IsNeedDownLoad)
                {
                    var p = syncRequest.GetProgress();
                    var param = new Dictionary<string, object>();
                    param.Add("download_percentage", (int)(p * 100));
                    App.EventMgr.Post(EventId.GameLoadingProgressTip, DI18n.T("loading.progress_4", param));
                }

                cache_progress = cache_progress + 2;
                if (cache_progress >= 30)
                {
                    cache_progress = 30;
                }
                App.EventMgr.Post(EventId.GameLoadingProgress, 10 + cache_progress);
            });

        yield return syncFileTask.Exec();

        // On failure only DownLoadError is posted here; restarting or quitting is left to the
        // popups that the error hooks open.
        if (!syncRequest.isSuccess)
        {
            App.EventMgr.Post(EventId.DownLoadError, null);
            yield break;
        }
        else
        {
            App.EventMgr.Post(EventId.DownLoadFinish, null);
        }

    }

    private void RestartSelf()
    {
        // A fresh task with the same infos is queued rather than running this instance again.
        LoadingGameTask LoadingGameTask = new LoadingGameTask(infos);
        App.TaskMgr.Exec(LoadingGameTask);
    }

    private void AbortAndQuit()
    {
        // Aborts the running sync before quitting with the download-error reason.
        App.FileMirror.AbortCurrentRequest();
        App.Quit(LoadingLogProxy.QuitReason.DownLoadError);
    }

    /// <summary>
    /// Descriptor download failures and storage download failures confirm into RestartSelf; every
    /// other code here confirms into AbortAndQuit.
    /// </summary>
    private void RegisterErrorHooks(FileSynchronizeRequest syncRequest)
    {
        syncRequest.errorHooks.Add(FSErrCode.FATAL_ERROR,
            delegate (object param)
            {
                App.GUIMgr.OpenStreamConfirm(DI18n.T("popup.loading.fatal_error"), AbortAndQuit);
            });

        syncRequest.errorHooks.Add(FSErrCode.DOWNLOAD_DESCRIPTOR_FAILED,
            delegate (object param)
            {
                // The + binds tighter than as, so the newline and param are joined first; a null
                // param leaves just the newline.
                var msg = "\n" + param as string;
                App.GUIMgr.OpenStreamConfirm(DI18n.T("popup.loading.download_descriptor_failed") + msg, RestartSelf);
            });

        syncRequest.errorHooks.Add(FSErrCode.ILLEGAL_DESCRIPTOR_FORMAT,
            delegate (object param)
            {
                var msg = "\n" + param as string;
                App.GUIMgr.OpenStreamConfirm(DI18n.T("popup.loading.fatal_illegal_descriptor_format") + msg, AbortAndQuit);
            });

        syncRequest.errorHooks.Add(FSErrCode.DOWNLOAD_STORAGE_FAILED,
            delegate (object param)
            {
                var msg = "\n" + param as string;
                App.GUIMgr.OpenStreamConfirm(DI18n.T("popup.loading.fatal_download_storage_failed") + msg, RestartSelf);
            });

        syncRequest.errorHooks.Add(FSErrCode.FILESYSTEM_NO_PERMISSION,
            delegate (object param)
            {
                // These hooks call param.ToString(), so they need a non-null param, unlike the
                // hooks that join param as a string.
                App.GUIMgr.OpenStreamConfirm(DI18n.T("popup.loading.fatal_filesystem_no_permission") + "\n" + param.ToString(), AbortAndQuit);
            });

        syncRequest.errorHooks.Add(FSErrCode.FILESYSTEM_NO_SPACE,
            delegate (object param)
            {
                App.GUIMgr.OpenStreamConfirm(DI18n.T("popup.loading.fatal_filesystem_no_space") + "\n" + param.ToString(), AbortAndQuit);
            });

        syncRequest.errorHooks.Add(FSErrCode.FILESYSTEM_UNKNOWN_ERROR,
            delegate (object param)
            {
                App.GUIMgr.OpenStreamConfirm(DI18n.T("popup.loading.fatal_filesystem_unknown_error") + "\n" + param.ToString(), AbortAndQuit);
            });

        syncRequest.errorHooks.Add(FSErrCode.INCONSISTENT_STORAGE_SIZE,
            delegate (object param)
            {
                App.GUIMgr.OpenStreamConfirm(DI18n.T("popup.loading.fatal_inconsistent_storage_size") + "\n" + (param as string), AbortAndQuit);
            });
    }

    private void RegisterWorkflowHooks(FileSynchronizeRequest syncRequest)
    {
        syncRequest.workflowHooks.Add(FileMirror.SyncStage.DESCRIPTOR_GATHERED,
            delegate ()
            {
                return true;
            });
    }
}
