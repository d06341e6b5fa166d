using System;
using System.Collections.Generic;

/// <summary>
/// What FileMirror.PerformSyncRequest syncs, how, and how it went.
/// </summary>
public class FileSynchronizeRequest
{
    public List<RemoteDescriptorInfo> remoteInfos = new List<RemoteDescriptorInfo>();

    /// <summary>
    /// Delete the synced files that the remote descriptors no longer list.
    /// </summary>
    public bool clearRedundant = false;

    public int downloadRetryTimes = 0;

    /// <summary>
    /// Called with a message when the sync stops on that error.
    /// </summary>
    public Dictionary<FileMirrorDef.FileSyncErrorCode, Action<object>> errorHooks
        = new Dictionary<FileMirrorDef.FileSyncErrorCode, Action<object>>();

    /// <summary>
    /// Called when the sync reaches that stage; false stops the sync.
    /// </summary>
    public Dictionary<FileMirror.SyncStage, Func<bool>> workflowHooks
        = new Dictionary<FileMirror.SyncStage, Func<bool>>();

    public bool isSuccess = false;

    public long totalBytes = 0;
    public long downloadedBytes = 0;

    /// <summary>
    /// Downloaded share of the bytes to download, 0..1.
    /// </summary>
    public float GetProgress()
    {
        if (totalBytes <= 0)
        {
            return 1f;
        }
        return Math.Min(1f, (float)downloadedBytes / totalBytes);
    }
}
