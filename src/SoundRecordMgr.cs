/*
 * Runs one voice recording session at a time over App.VoiceMgr, through a single scene instance
 * reached by a static field. StartRecord pauses other audio and, when a microphone and permission
 * exist, arms a half-second delay. Update then starts the voice engine on a temp file and caps the
 * take at maxVoiceTime seconds. Ending a take stops the engine, stores the file path and the
 * rounded length in cacheFileInfo, and resets every session flag. Uploads register a per-path
 * callback that OnUploadFinish invokes once and then removes; Init must run first so that handler
 * is set.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using System;

public class SoundRecordMgr : MonoBehaviour
{
   private const int maxVoiceTime = 10;
   /// <summary>
   /// Set in Awake. GetInstance returns null before that, and returns the latest instance if more
   /// than one awakes.
   /// </summary>
   private static SoundRecordMgr instance;
   private string currRecordPath = string.Empty;
   private const int minVolume = 10;
   private int currRecordPosition;
   private bool isStartRecording;
   private bool canRecordData;
   private const float recordDelay = 0.5f;
   private bool isVoiceEngineStart;
   private Action noVoiceHandler;
   private Action voiceFullHandler;
   private string lastRecordFilePath;
   private RecordFileInfo cacheFileInfo;
   private Dictionary<string, Action<string, string>> upLoadCBDic = new Dictionary<string, Action<string, string>>();

   void Awake()
   {
      instance = this;
   }

   public static SoundRecordMgr GetInstance()
   {
      return instance;
   }

   float lenCheckDelta;
   float delayStartTime;
   /// <summary>
   /// Does nothing until a recording is armed. The countdown runs first, then the engine starts
   /// once and the length check runs every frame.
   /// </summary>
   void Update()
   {
      if (!isStartRecording)
      {
         return;
      }
      //开始录音延迟
      if (delayStartTime > 0)
      {
         delayStartTime -= Time.deltaTime;
         return;
      }
      if (!isVoiceEngineStart)
      {
         TryStartRecordModule();
      }
      CheckMaxVoiceLength();
   }

   private void TryStartRecordModule()
   {
      if (!isVoiceEngineStart)
      {
         currRecordPath = GetTempRecorFilePath();
         App.VoiceMgr.StartRecord(currRecordPath);
         isVoiceEngineStart = true;
         App.EventMgr.Post(EventId.StartRecording, null);
         App.EventMgr.Post(EventId.StartRecordVoiceData, null);
      }
   }

   public void Init()
   {
      //注册上传回调
      App.VoiceMgr.SetUploadHandler(OnUploadFinish);
   }

   public int RecordChaanels
   {
      get
      {
         return 1;
      }
   }

   public bool IsRecording
   {
      get
      {
         return isStartRecording;
      }
   }

   private void ResetStatus()
   {
      currRecordPosition = 0;
      isStartRecording = false;
      canRecordData = false;
      noVoiceHandler = null;
      voiceFullHandler = null;
      lenCheckDelta = 0;
      delayStartTime = 0;
      isVoiceEngineStart = false;
   }

   private void CheckMaxVoiceLength()
   {
      if (!canRecordData)
      {
         return;
      }

      lenCheckDelta += Time.deltaTime;
      // Whole seconds elapsed since the engine started, truncated: 9.99 counts as 9, so the limit
      // triggers once 10 full seconds pass.
      int currLen = (int)lenCheckDelta;

      if (currLen >= maxVoiceTime)
      {
         //log录音大于10秒
         if (voiceFullHandler != null)
            voiceFullHandler();

         //停止录音
         EndRecord();
         // EndRecord resets the status, so this check does not fire again until a new recording
         // begins.
         App.EventMgr.Post(EventId.EndRecord, null);
         App.EventMgr.Post(EventId.RecordMaxTime, null);
      }
   }

   public int Volume
   {
      get
      {
         int value = 0;
         
         System.Random rd = new System.Random();
         value = rd.Next(55, 72);
         
         return value;
      }
   }

   private void BeginRecord()
   {
      ChatProxy chatProxy = App.ProxyMgr.ChatProxy;
      if (!chatProxy.HasMicrophoneAuth || !chatProxy.HasMicrophone)
      {
         return;
      }

      // Starting again while a take is active ends that take first and stores its file info.
      if (isStartRecording)
      {
         EndRecord();
      }

      isStartRecording = true;
      canRecordData = true;
      isStartRecording = true;
      SetRecordDelay();
   }

   private void SetRecordDelay()
   {
      //如果开启录音引擎需要时间 。设置小延迟开启
      delayStartTime = 0.5f;
   }

   private void EndRecord()
   {
      if (IsRecording)
      {
         if (isVoiceEngineStart)
         {
            App.VoiceMgr.StopRecord();
            cacheFileInfo = new RecordFileInfo();
            cacheFileInfo.path = currRecordPath;
            int[] size = new int[] { 0 };
            float[] seconds = new float[] { 0 };
            App.VoiceMgr.GetRecordFileInfo(cacheFileInfo.path, size, seconds);
            int timeStr = 0;
            float time = seconds[0];
            // Lengths within 0.9 s of the limit count as the full 10 seconds; others are
            // truncated, so 9.2 gives 10 and 8.7 gives 8.
            if (time >= maxVoiceTime - 0.9f)
            {
               timeStr = 10;
            }
            else
            {
               timeStr = (int)time;
            }

            if (timeStr < 0)
               timeStr = 0;

            cacheFileInfo.seconds = timeStr;
            isStartRecording = false;
            lastRecordFilePath = currRecordPath;
            currRecordPath = string.Empty;
         }
         // This also runs when the engine never started, such as a stop during the delay, and in
         // that case no file info is stored.
         ResetStatus();
      }
   }

   private string GetTempRecorFilePath()
   {
      return App.VoiceMgr.GetTempRecordFilePath();
   }

   public RecordFileInfo GetMyRecordFileInfo()
   {
      return cacheFileInfo;
   }

   private void OnUploadFinish(gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
   {
      if (upLoadCBDic.ContainsKey(filepath))
      {
         if (upLoadCBDic[filepath] != null)
            upLoadCBDic[filepath](filepath, fileid);
         // The callback is removed after its first completion, and paths with no registered entry
         // are ignored.
         upLoadCBDic.Remove(filepath);
      }
   }

   public void StartRecord()
   {
      App.SoundMgr.Pause();
      App.VoiceTalkPlayMgr.StopAllPlay();
      BeginRecord();
   }

   public void StopRecord()
   {
      // Without a microphone or permission no session exists, so only the audio pause from
      // StartRecord is undone.
      if (!App.ProxyMgr.ChatProxy.HasMicrophone || !App.ProxyMgr.ChatProxy.HasMicrophoneAuth)
      {
         App.SoundMgr.CancelPause();
         return;
      }
      if (isStartRecording)
      {
         EndRecord();
         App.EventMgr.Post(EventId.EndRecord, null);
         App.SoundMgr.CancelPause();
      }
      else
      {
         App.SoundMgr.CancelPause();
      }
   }

   public void InterruputRecord()
   {
      if (App.ProxyMgr.ChatProxy == null)
      {
         App.SoundMgr.CancelPause();
         return;
      }

      if (!App.ProxyMgr.ChatProxy.HasMicrophone || !App.ProxyMgr.ChatProxy.HasMicrophoneAuth)
      {
         App.SoundMgr.CancelPause();
         return;
      }
      if (IsRecording)
      {
         EndRecord();
         App.SoundMgr.CancelPause();
         App.EventMgr.Post(EventId.RecordVoiceInterrupt, null);
      }
      else
      {
         App.SoundMgr.CancelPause();
      }
   }

   public void DoClear()
   {
      if (isStartRecording)
      {
         InterruputRecord();
      }
   }

   public void UpLoadFile(string path, Action<string, string> cb = null)
   {
      App.VoiceMgr.UploadFile(path);
      // Uploading the same path again replaces the earlier callback.
      upLoadCBDic[path] = cb;
   }
}
