/*
 * Drives the download phase of startup as a small state machine keyed by mCurStatus. On entry it
 * posts a form to the md5 server's get_resource endpoint. A failed request is logged and sends the
 * game back to StartUp. A successful response is queued to the main thread and parsed as JSON:
 * entries "0" and "1" become GDS and locale descriptors kept in mLoadList, and entry "3" starts
 * App.NewFileMgr downloading. Completion events then either run LoadingGameTask over mLoadList or
 * move the game to the Load status, and a download error is only logged.
 */
using UnityEngine;
using System.Collections;

public class GStatusDownLoad : GStatus
{

    enum DownLoadStatusId
    {
        GetResource,
        GetResourceError,
        BeginDownLoad,
        DownLoadError
    }

    /// <summary>
    /// Current sub-state; AssertStatus compares against it so that late or out-of-order responses
    /// cause no transition.
    /// </summary>
    DownLoadStatusId mCurStatus;

    /// <summary>
    /// Built in BeginDownLoad and read by OnNewDownloadFinish, so that event relies on a successful
    /// get_resource response having been processed first.
    /// </summary>
    System.Collections.Generic.List<RemoteDescriptorInfo> mLoadList;

    public override GStatusId StatusId
    {
        get
        {
            return GStatusId.DownLoad;
        }
    }

    public override void OnInit()
    {
        this.AddListener(EventId.DownLoadFinish, OnDownLoadFinish);
        this.AddListener(EventId.NewDownLoadFinish, OnNewDownloadFinish);
        this.AddListener(EventId.DownLoadError, OnDownLoadError);
    }

    public override void OnEnter(GStatusId lastStatusId, object param = null)
    {
        this.EnterStatus(DownLoadStatusId.GetResource);
    }

    #region StatusOwnMethods

    /// <summary>
    /// Records the new sub-state before acting. GetResourceError hands the game back to StartUp,
    /// while DownLoadError only logs and leaves this status in place.
    /// </summary>
    void EnterStatus(DownLoadStatusId status, object param = null)
    {
        mCurStatus = status;
        switch (mCurStatus)
        {
            case DownLoadStatusId.GetResource:
                GetResourceIndices();
                break;

            case DownLoadStatusId.GetResourceError:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetResourceSendError, true, param as string);
                mStatusMgr.EnterStatus(GStatusId.StartUp);
                break;

            case DownLoadStatusId.BeginDownLoad:
                BeginDownLoad(param);
                break;

            case DownLoadStatusId.DownLoadError:
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DownLoadError, true);
                break;

            default:
                throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Runs validCB only while the current sub-state equals the expected one; otherwise it logs
    /// both states and changes nothing, which drops responses that arrive after the machine has
    /// moved on.
    /// </summary>
    void AssertStatus(DownLoadStatusId status, System.Action validCB, System.Action<string> errorKey = null)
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
            DebugLogger.LogError("When " + mCurStatus.ToString() + "  " + status.ToString() + "  " + error);
        }
    }

    #endregion

    #region Pick Resource List
    public void GetResourceIndices()
    {
        // The URL is always plain http built from md5ServerAddress; every form field is fixed
        // except the app version.
        string resourceUrl = "http://" + App.ProxyMgr.ApplicationProxy.md5ServerAddress + "/get_resource";

        System.Collections.Generic.Dictionary<string, string> formData = new System.Collections.Generic.Dictionary<string, string>();
        formData.Add("version", PlatformManager.Instance.Utils.GetAppVersion());
        formData.Add("realmId", "1");
        formData.Add("platform", "Android");

        HttpWebUploadFormTask uploadTask = new HttpWebUploadFormTask(resourceUrl, formData, OnGetResourceResponse);
        // The coroutine only handles failure once Exec completes; success arrives separately
        // through OnGetResourceResponse.
        App.TaskMgr.Exec(GetResourceCo(uploadTask));
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.BeginGetResource, true);
    }
    System.Collections.IEnumerator GetResourceCo(HttpWebUploadFormTask uploadTask)
    {
        yield return uploadTask.Exec();
        if (uploadTask.State == HttpWebUploadFormTask.TaskState.Failed)
        {
            AssertStatus(DownLoadStatusId.GetResource, () =>
            {
                EnterStatus(DownLoadStatusId.GetResourceError, uploadTask.Error);
            }, obj => obj = "  receive get resource error");
        }
    }
    private void OnGetResourceResponse(byte[] rawBytes)
    {
        // The transition is queued through AddMainThreadTasks rather than run inside the response
        // callback, and it is re-checked against GetResource when it executes.
        App.TaskMgr.AddMainThreadTasks(() =>
        {
            AssertStatus(DownLoadStatusId.GetResource, () =>
            {
                App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GetResourceAddMain, true);
                EnterStatus(DownLoadStatusId.BeginDownLoad, rawBytes);
            }, obj => obj = "  receive get resource success");
           
        });
    }
    #endregion

    #region Download
    void BeginDownLoad(object param)
    {
        // param must be the raw UTF-8 JSON bytes of the response, whose root object is keyed by
        // strings such as "0"; a missing key makes the dictionary indexer throw
        // KeyNotFoundException.
        string rawText = System.Text.Encoding.UTF8.GetString(param as byte[]);

        System.Collections.Generic.Dictionary<string, ResourceResponseVO> jRootNode = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, ResourceResponseVO>>(rawText);

        RemoteDescriptorInfo syncGDSInfo, syncLocaleInfo;
        ResourceResponseVO resource;
        syncGDSInfo = this.CreateSyncGDSInfo(jRootNode[0.ToString()]);
        syncLocaleInfo = this.CreateSyncLocaleInfo(jRootNode[1.ToString()]);

        // A fresh list on each call, with GDS first and locale second.
        mLoadList = new System.Collections.Generic.List<RemoteDescriptorInfo>();
        mLoadList.Add(syncGDSInfo);
        mLoadList.Add(syncLocaleInfo);

        resource = jRootNode[3.ToString()];
        App.NewFileMgr.BeginDownload(resource);
    }

    RemoteDescriptorInfo CreateSyncGDSInfo(ResourceResponseVO vo)
    {
        // Example: path "/res/gds" and index "index.txt" give descriptorUrl "/res/gds/index.txt".
        string descriptorUrl = vo.path + "/"  + vo.index;
        string remoteDescriptorMD5 = vo.md5;

        RemoteDescriptorInfo syncGDSInfo = new RemoteDescriptorInfo(
                FileMirrorDef.FileCategory.GDS, descriptorUrl, remoteDescriptorMD5, "1");
        // Both patchers build absolute http URLs against ResourceServerIp; the md5 appended as the
        // t query value changes the URL whenever the descriptor's md5 changes.
        syncGDSInfo.descriptorUrlPatcher = delegate(string url)
        {
            return "http://" + App.ProxyMgr.ApplicationProxy.ResourceServerIp + url + "?t=" + remoteDescriptorMD5;
        };
        syncGDSInfo.storageUrlPatcher = (name, url) =>
        {
            return "http://" + App.ProxyMgr.ApplicationProxy.ResourceServerIp + vo.path + "/" + name + "/" + url;
        };

        return syncGDSInfo;
    }

    RemoteDescriptorInfo CreateSyncLocaleInfo(ResourceResponseVO vo)
    {
        string descriptorUrl = vo.path + "/" + vo.index;
        string remoteDescriptorMD5 = vo.md5;

        // Same shape as the GDS descriptor, but the patchers target md5ServerAddress and the
        // storage URL has no name segment.
        RemoteDescriptorInfo syncLocaleInfo = new RemoteDescriptorInfo(
                FileMirrorDef.FileCategory.LOCALE, descriptorUrl, remoteDescriptorMD5, "1");
        syncLocaleInfo.descriptorUrlPatcher = delegate(string url)
        {
            return "http://" + App.ProxyMgr.ApplicationProxy.md5ServerAddress + url + "?t=" + remoteDescriptorMD5;
        };
        syncLocaleInfo.storageUrlPatcher = (name, url) =>
        {
            return "http://" + App.ProxyMgr.ApplicationProxy.md5ServerAddress + vo.path + "/" + url;
        };

        return syncLocaleInfo;
    }
    #endregion

    #region Event Handler
    void OnDownLoadFinish(object param)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DownLoadSuccess, true);

        mStatusMgr.EnterStatus(GStatusId.Load);
    }

    void OnNewDownloadFinish(object param)
    {
        LoadingGameTask task = new LoadingGameTask(mLoadList);
        App.TaskMgr.Exec(task);
    }

    /// <summary>
    /// Only records the DownLoadError sub-state and logs it; no retry or status change follows from
    /// here.
    /// </summary>
    void OnDownLoadError(object param)
    {
        EnterStatus(DownLoadStatusId.DownLoadError);
    }
    #endregion

}
