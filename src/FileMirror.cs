/*
 * Brings the local data files in line with the resource server. Init creates the local and server
 * directory of every category. CopyImplement hashes the GDS and locale files into localMD5.
 * PerformSyncRequest is a coroutine driven one frame at a time. It downloads every descriptor,
 * queues the files whose md5 differs from the local copy, and runs the DESCRIPTOR_GATHERED hook.
 * It then downloads and checks each queued file, writes it to its server directory, optionally
 * deletes unlisted server files, and runs the SYNC_FINISHED hook. localMD5 acts as a cache that
 * all of these steps read and update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using FSErrCode = FileMirrorDef.FileSyncErrorCode;

/// <summary>
/// Keeps the local data files (GDS tables, locale strings, asset bundles) a mirror of the files
/// the resource server lists. A remote descriptor is JSON:
/// {"files":[{"name":"city_building.csv","url":"...","md5":"hex","size":123}, ...]}.
/// A file whose local copy has another md5 is downloaded into the server directory of its
/// category (see DefaultPathResolver).
/// </summary>
public class FileMirror
{
    public enum SyncStage
    {
        /// <summary>
        /// Every descriptor is downloaded and the files to download are known.
        /// </summary>
        DESCRIPTOR_GATHERED,

        /// <summary>
        /// Every file is downloaded and the redundant ones are deleted.
        /// </summary>
        SYNC_FINISHED
    }

    public class StorageInfo
    {
        public string name;
        public string url;
        public string md5;
        public long size;
    }

    public class Descriptor
    {
        public List<StorageInfo> files = new List<StorageInfo>();
    }

    /// <summary>
    /// One HTTP GET running on the thread pool; poll IsDone once a frame.
    /// </summary>
    public class HttpDownload
    {
        /// <summary>
        /// A single client is shared by all downloads.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        private System.Threading.Tasks.Task<byte[]> task;
        private string error;

        public HttpDownload(string url)
        {
            try
            {
                // An exception thrown while starting the request leaves task null; IsDone then
                // reports done, and Error returns the stored message.
                task = client.GetByteArrayAsync(url);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public bool IsDone
        {
            get { return task == null || task.IsCompleted; }
        }

        public string Error
        {
            get
            {
                // The stored error is checked first because task is null in that case.
                if (error != null)
                    return error;
                // GetBaseException unwraps the AggregateException that a faulted task holds.
                if (task.IsFaulted)
                    return task.Exception.GetBaseException().Message;
                if (task.IsCanceled)
                    return "canceled";
                return null;
            }
        }

        public byte[] Bytes
        {
            // Read only after IsDone is true and Error is null, as each caller does.
            get { return task.Result; }
        }
    }

    private FileOperateMgr fileOperateMgr;
    private DefaultPathResolver pathResolver;

    /// <summary>
    /// md5 of the current local copy, per category directory and file name.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> localMD5 = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// Becomes true only after every descriptor has been downloaded and parsed.
    /// </summary>
    private bool hasDescriptorGathered = false;
    /// <summary>
    /// True when at least one listed file differs from its local copy.
    /// </summary>
    private bool isNeedDownLoad = false;
    /// <summary>
    /// Set from outside; the coroutine checks it on every frame it waits for a download.
    /// </summary>
    private bool isAborted = false;

    public FileMirror(FileOperateMgr fileOperateMgr, DefaultPathResolver pathResolver)
    {
        this.fileOperateMgr = fileOperateMgr;
        this.pathResolver = pathResolver;
    }

    public bool HasDescriptorGathered
    {
        get { return hasDescriptorGathered; }
    }

    public bool IsNeedDownLoad
    {
        get { return isNeedDownLoad; }
    }

    public void Init()
    {
        foreach (FileMirrorDef.FileCategory category in Enum.GetValues(typeof(FileMirrorDef.FileCategory)))
        {
            string dir = pathResolver.GetCategoryDir(category);
            fileOperateMgr.CreateDirIfNotExist(pathResolver.GetLocalDir(dir));
            fileOperateMgr.CreateDirIfNotExist(pathResolver.GetServerDir(dir));
        }
        App.EventMgr.Post(EventId.FileMirrorInitFinish, null);
    }

    /// <summary>
    /// After the packaged files are copied: indexes the md5 of the local GDS and locale files.
    /// </summary>
    public void CopyImplement()
    {
        localMD5.Clear();
        // Only GDS and LOCALE are hashed up front; other categories are hashed lazily by
        // GetLocalMD5 on their first lookup.
        IndexLocalFiles(pathResolver.GetCategoryDir(FileMirrorDef.FileCategory.GDS));
        IndexLocalFiles(pathResolver.GetCategoryDir(FileMirrorDef.FileCategory.LOCALE));
        App.EventMgr.Post(EventId.StreamingCopyFinish, null);
    }

    public void AbortCurrentRequest()
    {
        isAborted = true;
    }

    public IEnumerator PerformSyncRequest(FileSynchronizeRequest request)
    {
        // The flags and counters are reset so the same request object can be run again; any early
        // exit leaves isSuccess false.
        isAborted = false;
        hasDescriptorGathered = false;
        isNeedDownLoad = false;
        request.isSuccess = false;
        request.totalBytes = 0;
        request.downloadedBytes = 0;

        List<KeyValuePair<RemoteDescriptorInfo, Descriptor>> descriptors = new List<KeyValuePair<RemoteDescriptorInfo, Descriptor>>();
        List<KeyValuePair<RemoteDescriptorInfo, StorageInfo>> downloads = new List<KeyValuePair<RemoteDescriptorInfo, StorageInfo>>();

        foreach (RemoteDescriptorInfo info in request.remoteInfos)
        {
            string url = info.descriptorUrlPatcher != null ? info.descriptorUrlPatcher(info.descriptorUrl) : info.descriptorUrl;
            HttpDownload download = null;
            // Attempts count from 0, so a downloadRetryTimes of 2 allows up to three tries, each
            // with a new HttpDownload.
            for (int attempt = 0; ; attempt++)
            {
                download = new HttpDownload(url);
                while (!download.IsDone)
                {
                    // An abort ends the coroutine silently: no error hook runs and isSuccess stays
                    // false.
                    if (isAborted)
                        yield break;
                    yield return null;
                }
                if (download.Error == null || attempt >= request.downloadRetryTimes)
                    break;
            }
            // An abort set during the frame in which the download finished is caught here, because
            // the wait loop checks IsDone before isAborted.
            if (isAborted)
                yield break;
            if (download.Error != null)
            {
                Fail(request, FSErrCode.DOWNLOAD_DESCRIPTOR_FAILED, url + " " + download.Error);
                yield break;
            }
            Descriptor descriptor = ParseDescriptor(download.Bytes);
            if (descriptor == null)
            {
                Fail(request, FSErrCode.ILLEGAL_DESCRIPTOR_FORMAT, url);
                yield break;
            }
            descriptors.Add(new KeyValuePair<RemoteDescriptorInfo, Descriptor>(info, descriptor));

            string dir = pathResolver.GetCategoryDir(info.category);
            foreach (StorageInfo storage in descriptor.files)
            {
                // A file is queued when the descriptor gives no md5 or when the md5 differs from
                // the local one. For example, a local hash "a1…" against a listed "b2…" queues the
                // file and adds its size to totalBytes.
                if (string.IsNullOrEmpty(storage.md5) || storage.md5 != GetLocalMD5(dir, storage.name))
                {
                    downloads.Add(new KeyValuePair<RemoteDescriptorInfo, StorageInfo>(info, storage));
                    // totalBytes uses the descriptor sizes; downloadedBytes grows by the same
                    // sizes, so their ratio gives the progress.
                    request.totalBytes += storage.size;
                }
            }
        }

        hasDescriptorGathered = true;
        isNeedDownLoad = downloads.Count > 0;
        // A hook that returns false stops the sync here, before any file is written, without
        // calling an error hook.
        if (!RunWorkflowHook(request, SyncStage.DESCRIPTOR_GATHERED))
            yield break;

        foreach (KeyValuePair<RemoteDescriptorInfo, StorageInfo> item in downloads)
        {
            RemoteDescriptorInfo info = item.Key;
            StorageInfo storage = item.Value;
            string url = info.storageUrlPatcher != null ? info.storageUrlPatcher(storage.name, storage.url) : storage.url;
            HttpDownload download = null;
            FSErrCode errorCode = FSErrCode.FATAL_ERROR;
            string errorMsg = null;
            for (int attempt = 0; ; attempt++)
            {
                download = new HttpDownload(url);
                while (!download.IsDone)
                {
                    if (isAborted)
                        yield break;
                    yield return null;
                }
                // A size or md5 mismatch is retried just like a transport error.
                errorMsg = CheckStorage(download, storage, out errorCode);
                if (errorMsg == null || attempt >= request.downloadRetryTimes)
                    break;
            }
            if (isAborted)
                yield break;
            if (errorMsg != null)
            {
                Fail(request, errorCode, url + " " + errorMsg);
                yield break;
            }

            string dir = pathResolver.GetCategoryDir(info.category);
            // WriteStorage reports its own failure through Fail.
            if (!WriteStorage(request, dir, storage.name, download.Bytes))
                yield break;
            request.downloadedBytes += storage.size;
            // Waits one frame between files.
            yield return null;
        }

        // Unlisted files are deleted only after every queued download has been written.
        if (request.clearRedundant)
        {
            foreach (KeyValuePair<RemoteDescriptorInfo, Descriptor> item in descriptors)
            {
                ClearRedundant(pathResolver.GetCategoryDir(item.Key.category), item.Value);
            }
        }

        if (!RunWorkflowHook(request, SyncStage.SYNC_FINISHED))
            yield break;
        request.isSuccess = true;
    }

    public static string MD5Hex(byte[] data)
    {
        using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
        {
            byte[] hash = md5.ComputeHash(data);
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                // Lowercase hex, two characters per byte. The descriptor md5 is compared
                // case-sensitively, so it must be lowercase too.
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public static Descriptor ParseDescriptor(byte[] data)
    {
        try
        {
            Descriptor descriptor = JsonConvert.DeserializeObject<Descriptor>(Encoding.UTF8.GetString(data));
            if (descriptor == null || descriptor.files == null)
                return null;
            foreach (StorageInfo storage in descriptor.files)
            {
                // A name must be a bare file name. "gds/a.csv" fails because GetFileName returns
                // "a.csv", and then the whole descriptor is rejected.
                if (storage == null || string.IsNullOrEmpty(storage.name) || storage.name != Path.GetFileName(storage.name))
                    return null;
            }
            return descriptor;
        }
        catch (Exception)
        {
            // Any JSON or decoding error also yields null, which the sync reports as
            // ILLEGAL_DESCRIPTOR_FORMAT.
            return null;
        }
    }

    private void IndexLocalFiles(string dir)
    {
        Dictionary<string, string> index = new Dictionary<string, string>();
        // Replaces the category's whole index, dropping hashes cached earlier.
        localMD5[dir] = index;
        foreach (string folder in new string[] { pathResolver.GetLocalDir(dir), pathResolver.GetServerDir(dir) })
        {
            if (!Directory.Exists(folder))
                continue;
            foreach (string file in Directory.GetFiles(folder))
            {
                string name = Path.GetFileName(file);
                // The server copy, indexed second, wins as it does in DefaultPathResolver.
                index[name] = MD5Hex(File.ReadAllBytes(pathResolver.ResolvePath(dir, name)));
            }
        }
    }

    private string GetLocalMD5(string dir, string name)
    {
        Dictionary<string, string> index;
        if (!localMD5.TryGetValue(dir, out index))
        {
            index = new Dictionary<string, string>();
            localMD5[dir] = index;
        }
        string md5;
        if (!index.TryGetValue(name, out md5))
        {
            string path = pathResolver.ResolvePath(dir, name);
            // When ResolvePath finds no copy, the file gets no hash, so it never matches a listed
            // md5.
            md5 = string.IsNullOrEmpty(path) ? string.Empty : MD5Hex(File.ReadAllBytes(path));
            // Cached so each file is hashed once; WriteStorage and ClearRedundant keep the entry
            // current.
            index[name] = md5;
        }
        return md5;
    }

    private static string CheckStorage(HttpDownload download, StorageInfo storage, out FSErrCode errorCode)
    {
        errorCode = FSErrCode.DOWNLOAD_STORAGE_FAILED;
        if (download.Error != null)
            return download.Error;
        // Size is checked before md5, so a truncated download is reported as
        // INCONSISTENT_STORAGE_SIZE.
        if (download.Bytes.LongLength != storage.size)
        {
            errorCode = FSErrCode.INCONSISTENT_STORAGE_SIZE;
            return "size " + download.Bytes.LongLength + " != " + storage.size;
        }
        // The md5 is verified only when the descriptor gives one.
        if (!string.IsNullOrEmpty(storage.md5) && MD5Hex(download.Bytes) != storage.md5)
            return "md5 mismatch";
        return null;
    }

    private bool WriteStorage(FileSynchronizeRequest request, string dir, string name, byte[] data)
    {
        try
        {
            // Written to the server path only; the local copy is left in place.
            fileOperateMgr.WriteFile(pathResolver.GetServerPath(dir, name), data);
        }
        catch (UnauthorizedAccessException e)
        {
            Fail(request, FSErrCode.FILESYSTEM_NO_PERMISSION, e.Message);
            return false;
        }
        catch (IOException e)
        {
            // ERROR_DISK_FULL / ENOSPC
            bool noSpace = (e.HResult & 0xFFFF) == 112 || (e.HResult & 0xFFFF) == 28;
            Fail(request, noSpace ? FSErrCode.FILESYSTEM_NO_SPACE : FSErrCode.FILESYSTEM_UNKNOWN_ERROR, e.Message);
            return false;
        }
        // The index for dir exists here, because GetLocalMD5 created it while the descriptors were
        // compared.
        localMD5[dir][name] = MD5Hex(data);
        return true;
    }

    private void ClearRedundant(string dir, Descriptor descriptor)
    {
        HashSet<string> listed = new HashSet<string>();
        foreach (StorageInfo storage in descriptor.files)
        {
            listed.Add(storage.name);
        }
        // Only the server directory is cleared; files in the local directory are kept even if
        // unlisted.
        string serverDir = pathResolver.GetServerDir(dir);
        if (!Directory.Exists(serverDir))
            return;
        foreach (string file in Directory.GetFiles(serverDir))
        {
            string name = Path.GetFileName(file);
            if (!listed.Contains(name))
            {
                fileOperateMgr.DeleteFile(file);
                if (localMD5.ContainsKey(dir))
                    localMD5[dir].Remove(name);
            }
        }
    }

    private bool RunWorkflowHook(FileSynchronizeRequest request, SyncStage stage)
    {
        Func<bool> hook;
        // A missing or null hook lets the sync continue.
        if (request.workflowHooks.TryGetValue(stage, out hook) && hook != null && !hook())
        {
            Debug.LogWarning("File sync stopped at " + stage);
            return false;
        }
        return true;
    }

    private void Fail(FileSynchronizeRequest request, FSErrCode code, string message)
    {
        Debug.LogError("File sync error " + code + ": " + message);
        request.isSuccess = false;
        Action<object> hook;
        // The error hook is optional and receives the message string.
        if (request.errorHooks.TryGetValue(code, out hook) && hook != null)
        {
            hook(message);
        }
    }
}
