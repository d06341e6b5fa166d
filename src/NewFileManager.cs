using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The packaged data files and the asset bundles. The packaged file list
/// (streamingAssetsPath/NewFileSystem/filelist.json, {"GDS":[names],"Locale":[names],"Bundle":[names]})
/// names the files under streamingAssetsPath/NewFileSystem/Data/&lt;dir&gt;; the streaming copy puts
/// each one, when missing or changed, under persistentDataPath/NewFileSystem/Data/&lt;dir&gt;, a few per
/// frame. The asset bundles are synced from the resource server through the FileMirror.
/// </summary>
public class NewFileManager
{
    private const int COPY_FILES_PER_FRAME = 10;

    private static readonly string[] COPY_DIRS = new string[]
    {
        DefaultPathResolver.GDS_DIR,
        DefaultPathResolver.LOCALE_DIR,
        DefaultPathResolver.BUNDLE_DIR
    };

    private DefaultPathResolver pathResolver = new DefaultPathResolver();
    private Dictionary<string, List<string>> fileList;
    private Queue<KeyValuePair<string, string>> copyQueue;

    public void Init()
    {
        foreach (string dir in COPY_DIRS)
        {
            Directory.CreateDirectory(pathResolver.GetLocalDir(dir));
            Directory.CreateDirectory(pathResolver.GetServerDir(dir));
        }
    }

    /// <summary>
    /// Reads the packaged file list.
    /// </summary>
    public void CopyImplement()
    {
        fileList = new Dictionary<string, List<string>>();
        string listPath = pathResolver.GetStreamingFileListPath();
        if (File.Exists(listPath))
        {
            fileList = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(File.ReadAllText(listPath));
        }
        else
        {
            Debug.LogWarning("No packaged file list at " + listPath);
        }

        App.total_copy_file_count = 0;
        App.current_copied_file_count = 0;
        foreach (string dir in COPY_DIRS)
        {
            if (fileList.ContainsKey(dir))
            {
                App.total_copy_file_count += fileList[dir].Count;
            }
        }
        App.EventMgr.Post(EventId.GdsAndLocaleFileListInitEnd, null);
    }

    /// <summary>
    /// Starts copying the listed files; BundleFileListInitEnd is posted when all are copied.
    /// </summary>
    public void BeginStreamingCopy()
    {
        copyQueue = new Queue<KeyValuePair<string, string>>();
        if (fileList != null)
        {
            foreach (string dir in COPY_DIRS)
            {
                if (!fileList.ContainsKey(dir))
                    continue;
                foreach (string name in fileList[dir])
                {
                    copyQueue.Enqueue(new KeyValuePair<string, string>(dir, name));
                }
            }
        }
    }

    /// <summary>
    /// Syncs the asset bundles listed by the resource server's bundle descriptor
    /// (http://&lt;ResourceServerIp&gt;&lt;path&gt;/&lt;index&gt;?t=&lt;md5&gt;, files at
    /// http://&lt;ResourceServerIp&gt;&lt;path&gt;/&lt;url&gt;), then posts NewDownLoadFinish.
    /// </summary>
    public void BeginDownload(ResourceResponseVO vo)
    {
        RemoteDescriptorInfo info = new RemoteDescriptorInfo(
            FileMirrorDef.FileCategory.OTHER, vo.path + "/" + vo.index, vo.md5, "1");
        info.descriptorUrlPatcher = delegate (string url)
        {
            return "http://" + App.ProxyMgr.ApplicationProxy.ResourceServerIp + url + "?t=" + vo.md5;
        };
        info.storageUrlPatcher = (name, url) =>
        {
            return "http://" + App.ProxyMgr.ApplicationProxy.ResourceServerIp + vo.path + "/" + url;
        };

        FileSynchronizeRequest request = new FileSynchronizeRequest();
        request.remoteInfos.Add(info);
        request.clearRedundant = true;
        request.downloadRetryTimes = 3;
        App.TaskMgr.Exec(DownloadBundles(request));
    }

    private IEnumerator DownloadBundles(FileSynchronizeRequest request)
    {
        yield return App.FileMirror.PerformSyncRequest(request);
        if (request.isSuccess)
        {
            App.EventMgr.Post(EventId.NewDownLoadFinish, null);
        }
        else
        {
            App.EventMgr.Post(EventId.DownLoadError, null);
        }
    }

    /// <summary>
    /// The bundle file to load: the server copy, else the copy of the packaged one, else the
    /// packaged one; "" if there is none.
    /// </summary>
    public string GetFileAbsPathPriorityServer(string name)
    {
        string path = pathResolver.ResolvePath(DefaultPathResolver.BUNDLE_DIR, name);
        if (string.IsNullOrEmpty(path))
        {
            return string.Empty;
        }
        return Path.GetFullPath(path);
    }

    public void Update()
    {
        if (copyQueue != null)
        {
            for (int i = 0; i < COPY_FILES_PER_FRAME && copyQueue.Count > 0; i++)
            {
                KeyValuePair<string, string> item = copyQueue.Dequeue();
                CopyFile(item.Key, item.Value);
                App.current_copied_file_count++;
            }
            if (copyQueue.Count == 0)
            {
                copyQueue = null;
                App.EventMgr.Post(EventId.BundleFileListInitEnd, null);
            }
        }
    }

    public void CleanUp()
    {
        copyQueue = null;
        if (App.FileMirror != null)
        {
            App.FileMirror.AbortCurrentRequest();
        }
    }

    private void CopyFile(string dir, string name)
    {
        string source = pathResolver.GetStreamingPath(dir, name);
        string target = pathResolver.GetLocalPath(dir, name);
        if (!File.Exists(source))
        {
            Debug.LogWarning("Packaged file missing: " + source);
            return;
        }
        byte[] data = File.ReadAllBytes(source);
        if (File.Exists(target) && SameBytes(File.ReadAllBytes(target), data))
        {
            return;
        }
        File.WriteAllBytes(target, data);
    }

    private static bool SameBytes(byte[] a, byte[] b)
    {
        if (a.Length != b.Length)
            return false;
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
                return false;
        }
        return true;
    }
}
