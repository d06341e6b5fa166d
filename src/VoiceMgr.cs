/*
 * Wraps the GCloud voice engine for recorded voice messages: setup, recording, upload, download,
 * playback and the local folders for those files. InitGVoice puts the engine in messages mode,
 * requests a message key and subscribes to the engine's completion events. Those events go to the
 * single handler registered for each kind through the Set methods. Update polls the engine every
 * frame once setup has finished, and each public action does nothing before that. A failed
 * message-key result resets the state through DoClear, after which InitGVoice can run again.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.InteropServices;
using gcloud_voice;

public class VoiceMgr : MonoBehaviour
{
    private IGCloudVoice mVoiceEngine;
    private bool mInit = false;
    Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode> applyMessageCompleteHandler;
    Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode, string, string> downLoadCompleteHandler;
    Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode, string, string> uploadHandler;
    Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode, string> playSoundCompleteHandler;
    /// <summary>
    /// Set by StartRecord so that a running recording is stopped before a new one starts.
    /// </summary>
    bool isRecoding = false;

    /// <summary>
    /// Both folder paths are filled lazily by their getters and then cached.
    /// </summary>
    private string downLoadFlodername = string.Empty;
    private string recordFloder = string.Empty;

    void Awake()
    {
        // CheckFilePath must run first. It fills recordFloder through the getter and creates the
        // folders that ClearCacheFile then lists, and listing a missing directory throws.
        CheckFilePath();
        ClearCacheFile();
    }

    public void InitGVoice(string openID)
    {
        // A call after a successful setup is ignored.
        if (mInit)
        {
            return;
        }
        mVoiceEngine = GCloudVoice.GetEngine();
        int iResult = mVoiceEngine.SetAppInfo(VoiceConfig.gVoice_GameID, VoiceConfig.gVoice_GameKey, openID);
        // Any non-zero result from these setup steps returns early with mInit still false. The
        // engine calls stay disabled, and a later InitGVoice call starts over.
        if (iResult != 0)
        {
            return;
        }

        iResult = mVoiceEngine.Init();
        if (iResult != 0)
        {
            return;
        }

        iResult = mVoiceEngine.SetMode(GCloudVoiceMode.Messages);
        if (iResult != 0)
        {
            return;
        }

        // The handler is attached before ApplyMessageKey so that the result of that request
        // reaches OnApplyMessageKeyComplete.
        mVoiceEngine.OnApplyMessageKeyComplete += new gcloud_voice.IGCloudVoice.ApplyMessageKeyCompleteHandler(OnApplyMessageKeyComplete);
        iResult = mVoiceEngine.ApplyMessageKey(VoiceConfig.timeOutMs);
        if (iResult != 0)
        {
            return;
        }

        // The results of these two settings are not checked; setup completes either way.
        iResult = mVoiceEngine.SetMaxMessageLength(VoiceConfig.maxVoiceLen);

        iResult = mVoiceEngine.SetSpeakerVolume(VoiceConfig.speakVolum);

        mVoiceEngine.OnUploadReccordFileComplete += new IGCloudVoice.UploadReccordFileCompleteHandler(OnUploadVoiceComplete);
        mVoiceEngine.OnDownloadRecordFileComplete += new IGCloudVoice.DownloadRecordFileCompleteHandler(OnDownLoadComplete);
        mVoiceEngine.OnPlayRecordFilComplete += new IGCloudVoice.PlayRecordFilCompleteHandler(OnPlayVoiceComplete);

        // mInit turns true only after every event has been attached.
        mInit = true; 
    }

    public void DoClear()
    {
        // Unsubscribes only after a full setup, since these three events are attached at the end
        // of InitGVoice.
        if (mVoiceEngine != null && mInit == true)
        {
            mVoiceEngine.OnUploadReccordFileComplete -= OnUploadVoiceComplete;
            mVoiceEngine.OnDownloadRecordFileComplete -= OnDownLoadComplete;
            mVoiceEngine.OnPlayRecordFilComplete  -= OnPlayVoiceComplete;
        }
        mVoiceEngine = null;
        mInit = false;
    }

    void ClearCacheFile()
    {
        string recordtFilePah = GetFileRecordFloder();
        string downLoadFilePath = GetDownLoadFloder();

        // Deletes the files directly inside the record folder; subdirectory entries fail
        // File.Exists and are kept.
        string[] Files = System.IO.Directory.GetFileSystemEntries(recordFloder);
        if (Files != null )
        {
            for (int i = 0; i < Files.Length; i++)
            {
                var file = Files[i];
                if (System.IO.File.Exists(file))
                {
                    File.Delete(file);
                }
            }
        }
        Files = System.IO.Directory.GetFileSystemEntries(downLoadFilePath);
    }
    void CheckFilePath()
    {
        string recordtFilePah = GetFileRecordFloder();
        string downLoadFilePath = GetDownLoadFloder();
        if (!System.IO.Directory.Exists(recordtFilePah))
        {
            System.IO.Directory.CreateDirectory(recordtFilePah);
        }
        if (!System.IO.Directory.Exists(downLoadFilePath))
        {
            System.IO.Directory.CreateDirectory(downLoadFilePath);
        }
    }

    /// <summary>
    /// The registered handler sees the code first. On any code other than success, the manager then
    /// clears itself, so later calls are no-ops until InitGVoice succeeds again.
    /// </summary>
    void OnApplyMessageKeyComplete(gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode code)
    {
        if(null != applyMessageCompleteHandler)
        {
            applyMessageCompleteHandler(code);
        }

        if(code != gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC)
        {
            DoClear();
        }
    }

    /// <summary>
    /// Each Set method keeps one handler and replaces any earlier one; passing null stops the
    /// forwarding.
    /// </summary>
    public void SetVoiceMessageApplyKeyCompleteHandler(Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode> handler)
    {
        applyMessageCompleteHandler = handler;
    }

    void OnDownLoadComplete(gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        if(null != downLoadCompleteHandler)
        {
            downLoadCompleteHandler(code, filepath, fileid);
        }
    }

    public void SetDownLoadHandler(Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode, string, string> downloadFinishHandler)
    {
        downLoadCompleteHandler = downloadFinishHandler;
    }
    void OnUploadVoiceComplete(gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        if (null != uploadHandler)
        {
            uploadHandler(code, filepath, fileid);
        }
    }

    public void SetUploadHandler(Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode, string, string> handler)
    {
        uploadHandler = handler;
    }

    void OnPlayVoiceComplete(gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode code, string filepath)
    {
        if (null != playSoundCompleteHandler)
        {
            playSoundCompleteHandler(code, filepath);
        }
    }

    public void SetPlayCompleteHandler(Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode,string> playCompleteHandler)
    {
        playSoundCompleteHandler = playCompleteHandler;
    }

    // 移除消息鉴权消息
    public void RemoveMessageKeyHandler()
    {
        applyMessageCompleteHandler = null; 
    }
    private void ClearAllHandler()
    {
        mVoiceEngine.OnUploadReccordFileComplete -= OnUploadVoiceComplete;
        mVoiceEngine.OnDownloadRecordFileComplete -= OnDownLoadComplete;
        mVoiceEngine.OnPlayRecordFilComplete -= OnPlayVoiceComplete;
        mVoiceEngine.OnApplyMessageKeyComplete -= OnApplyMessageKeyComplete;
    }

    void Update()
    {
        if(mInit && null != mVoiceEngine)
        {
            mVoiceEngine.Poll();
        }
    }

    /// <summary>
    /// Unity sends this on pause and on resume, and the engine is paused or resumed to match.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            if(mInit && null != mVoiceEngine)
            {
                mVoiceEngine.Pause();
            }
        }
        else
        {
            if (mInit && null != mVoiceEngine)
            {
                mVoiceEngine.Resume();
            }
        }
    }

    /// <summary>
    /// A running recording is stopped before a new one starts to filePath.
    /// </summary>
    public void StartRecord(string filePath)
    {
        if(mInit && null != mVoiceEngine)
        {
            if(isRecoding)
            {
                mVoiceEngine.StopRecording();
            }
            mVoiceEngine.StartRecording(filePath);
            isRecoding = true;
        }
    }

    public void StopRecord()
    {
        if(mInit && null != mVoiceEngine && isRecoding)
        {
            mVoiceEngine.StopRecording();
        }
    }

    public bool HasInit()
    {
        return mInit;
    }

    public int PlaySound(string path)
    {
        // This value is returned as is when the engine is not ready; otherwise the engine's own
        // result is returned.
        int iResult = 4105;
        if(mInit && null != mVoiceEngine)
        {
            iResult = mVoiceEngine.PlayRecordedFile(path);
        }
        return iResult;
    }

    public void StopPlaySound()
    {
        if(mInit && null != mVoiceEngine)
        {
            mVoiceEngine.StopPlayFile();
            // Polls once right after stopping, on top of the per-frame poll in Update.
            mVoiceEngine.Poll();
        }
    }

    public void UploadFile(string path)
    {
        if(mInit && mVoiceEngine != null)
        {
            mVoiceEngine.UploadRecordedFile(path, VoiceConfig.timeOutMs);
        }
    }

    public void DownLoadFile(string fileid, string path)
    {
        if(mInit && null != mVoiceEngine)
        {
            int iResult = mVoiceEngine.DownloadRecordedFile(fileid, path, VoiceConfig.timeOutMs);
        }
    }

    /// <summary>
    /// The arrays are handed to GetFileParam; before setup they are left unchanged.
    /// </summary>
    public void GetRecordFileInfo(string path,int[] bytes,float[] senconds)
    {
        if(mInit && null != mVoiceEngine)
        {
            mVoiceEngine.GetFileParam(path, bytes, senconds);
        }
    }

    public string GetTempRecordFilePath()
    {
        // The "N" format gives 32 hex digits without hyphens, so each call names a new file in the
        // temp folder that Awake empties.
        string randomName = System.Guid.NewGuid().ToString("N");
        return Application.persistentDataPath + "/" + VoiceConfig.voiceTempFloderName + "/"+ randomName + VoiceConfig.tempRecordFileName;
    }

    public string GetDownLoadFloder()
    {
        if (string.IsNullOrEmpty(downLoadFlodername))
        {
            downLoadFlodername = Application.persistentDataPath + "/" + VoiceConfig.voiceStoreFloderName;
        }

        return downLoadFlodername;
    }

    public string GetFileRecordFloder()
    {
        if (string.IsNullOrEmpty(recordFloder))
        {
            recordFloder = Application.persistentDataPath + "/" + VoiceConfig.voiceTempFloderName;
        }
        return recordFloder;
    }
}
