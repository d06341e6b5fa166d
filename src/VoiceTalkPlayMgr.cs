/*
 * Plays chat voice messages one at a time through App.VoiceMgr, downloading a file first when it
 * is neither in voiceDic nor on disk. A request sets currMsgId and isPlayState. PlayVoice then
 * starts the sound, sets isStartPlayVoice and fires the message's one-shot start callback.
 * OnPlayEnd resets everything and posts FinishPlayVoiceTalk. Init must be called so the SDK's
 * download and play-complete handlers reach this object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class VoiceTalkPlayMgr : MonoBehaviour
{
	private static VoiceTalkPlayMgr _instance = null;

	private bool isPlayState;

	private bool isStartPlayVoice;

	private string currMsgId = string.Empty;

	private Dictionary<string, string> voiceDic = new Dictionary<string, string>();

	private int currChatIdx = -1;

	private string currPlayFilePath = string.Empty;

	/// <summary>
	/// Paths whose playback was stopped by hand. One entry is consumed per matching completion or
	/// download callback, so a late callback cannot end whatever plays next.
	/// </summary>
	private List<string> stopPlayList = new List<string>();

	/// <summary>
	/// Start callbacks keyed by message id, each removed after its first success or failure.
	/// </summary>
	private Dictionary<string, Action> callBackDic = new Dictionary<string, Action>();

	public VoiceTalkPlayMgr()
	{
	}

	public void Init()
	{
		this.AddCallBack();
	}

	public void PlayVoice(string path)
	{
		this.currPlayFilePath = path;
		if (this.isStartPlayVoice)
		{
			App.VoiceMgr.StopPlaySound();
		}
		// Background sound stays paused until OnPlayEnd cancels the pause.
		App.SoundMgr.Pause();
		int num = App.VoiceMgr.PlaySound(path);
		// A nonzero result from PlaySound counts as failure: the pending callback is dropped and
		// the request ends.
		if (num != 0)
		{
			if (this.callBackDic.ContainsKey(this.currMsgId))
			{
				this.callBackDic.Remove(this.currMsgId);
			}
			this.OnPlayEnd();
		}
		else
		{
			this.isStartPlayVoice = true;
			if (this.callBackDic.ContainsKey(this.currMsgId))
			{
				if (this.callBackDic[this.currMsgId] != null)
				{
					this.callBackDic[this.currMsgId]();
				}
				this.callBackDic.Remove(this.currMsgId);
			}
			App.EventMgr.Post(EventId.StartPlayVoiceTalk, null);
		}
	}

	public void PlayVoiceTalk(string fileId, Action sucessStartPlayCb = null)
	{
		if (this.isPlayState)
		{
			// StopPlayVoice resets state without posting FinishPlayVoiceTalk or resuming
			// background sound.
			this.StopPlayVoice();
		}
		this.isPlayState = true;
		this.currMsgId = fileId;
		this.callBackDic[fileId] = sucessStartPlayCb;
		if (this.CheckHasDownloadFile(fileId))
		{
			string path = this.voiceDic[fileId];
			this.PlayVoice(path);
		}
		else
		{
			// Playback continues in DownLoadVoiceFinish once the SDK reports the download.
			App.VoiceMgr.DownLoadFile(fileId, this.GetFileStroePath(fileId));
		}
	}

	public void PlayVoiceTalk(int msgIdx, Action sucessStartPlayCb = null)
	{
		SimpleVoiceData voiceData = App.ProxyMgr.ChatProxy.GetVoiceData(msgIdx);
		if (voiceData != null)
		{
			this.currChatIdx = msgIdx;
			this.currMsgId = voiceData.serverId;
			this.callBackDic[this.currMsgId] = sucessStartPlayCb;
			this.isPlayState = true;
			if (this.CheckHasDownloadFile(this.currMsgId))
			{
				string path = this.voiceDic[this.currMsgId];
				this.PlayVoice(path);
			}
			else
			{
				App.VoiceMgr.DownLoadFile(this.currMsgId, this.GetFileStroePath(this.currMsgId));
			}
		}
	}

	/// <summary>
	/// Unlike StopPlayVoice, this ends through OnPlayEnd, but only when a request was active, so
	/// listeners get FinishPlayVoiceTalk and background sound resumes.
	/// </summary>
	public void StopAllPlay()
	{
		if (this.isStartPlayVoice)
		{
			App.VoiceMgr.StopPlaySound();
		}
		if (!string.IsNullOrEmpty(this.currPlayFilePath))
		{
			this.stopPlayList.Add(this.currPlayFilePath);
		}
		if (this.isPlayState)
		{
			this.OnPlayEnd();
		}
	}

	public void StopPlayVoice()
	{
		if (!string.IsNullOrEmpty(this.currPlayFilePath))
		{
			this.stopPlayList.Add(this.currPlayFilePath);
		}
		App.VoiceMgr.StopPlaySound();
		this.currMsgId = string.Empty;
		this.currChatIdx = -1;
		this.isPlayState = false;
		this.isStartPlayVoice = false;
	}

	private void AddCallBack()
	{
		App.VoiceMgr.SetDownLoadHandler(new Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode, string, string>(this.DownLoadVoiceFinish));
		App.VoiceMgr.SetPlayCompleteHandler(new Action<gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode, string>(this.PlayFileComplete));
	}

	private bool CheckHasDownloadFile(string fileId)
	{
		bool result;
		if (this.voiceDic.ContainsKey(fileId))
		{
			result = true;
		}
		else
		{
			string fileStroePath = this.GetFileStroePath(fileId);
			if (File.Exists(fileStroePath))
			{
				this.voiceDic[fileId] = fileStroePath;
				result = true;
			}
			else
			{
				result = false;
			}
		}
		return result;
	}

	private string GetFileStroePath(string fileId)
	{
		return App.VoiceMgr.GetDownLoadFloder() + "/" + fileId + ".rdat";
	}

	public bool IsPlayVoiceData(string voiceMsgId)
	{
		return this.isPlayState && this.currMsgId.Equals(voiceMsgId);
	}

	public bool IsPlayingVoice
	{
		get
		{
			return this.isStartPlayVoice;
		}
	}

	public bool IsPlaying
	{
		get
		{
			return this.isPlayState;
		}
	}

	private void DownLoadVoiceFinish(gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
	{
		if (code != gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE)
		{
			// A failed download drops the callback only if it belongs to the current request, yet
			// it still ends the current state.
			if (this.currMsgId.Equals(fileid) && this.callBackDic.ContainsKey(fileid))
			{
				this.callBackDic.Remove(this.currMsgId);
			}
			this.OnPlayEnd();
		}
		else
		{
			this.voiceDic[fileid] = filepath;
			int stopIndex = -1;
			if (this.CheckInStopList(filepath, ref stopIndex))
			{
				this.stopPlayList.RemoveAt(stopIndex);
				// The stopped file's entry is consumed, and the state is ended only if no path or
				// request is current.
				if (string.IsNullOrEmpty(this.currPlayFilePath) && !this.isPlayState)
				{
					this.OnPlayEnd();
				}
			}
			else if (!string.IsNullOrEmpty(this.currMsgId) && this.currMsgId.Equals(fileid))
			{
				// Only the current message plays; a finished download for an older request is only
				// cached.
				this.PlayVoice(filepath);
			}
		}
	}

	private void PlayFileComplete(gcloud_voice.IGCloudVoice.GCloudVoiceCompleteCode code, string path)
	{
		int stopIndex = -1;
		if (this.CheckInStopList(path, ref stopIndex))
		{
			this.stopPlayList.RemoveAt(stopIndex);
			if (string.IsNullOrEmpty(this.currPlayFilePath) && !this.isPlayState)
			{
				this.OnPlayEnd();
			}
		}
		else if (path.Equals(this.currPlayFilePath) && this.isPlayState)
		{
			// A completion for a path that is neither stopped nor current is ignored.
			this.OnPlayEnd();
		}
	}

	public void DoClear()
	{
	}

	private void OnPlayEnd()
	{
		this.currChatIdx = -1;
		this.currMsgId = string.Empty;
		this.isStartPlayVoice = false;
		this.isPlayState = false;
		this.currPlayFilePath = string.Empty;
		App.SoundMgr.CancelPause();
		App.EventMgr.Post(EventId.FinishPlayVoiceTalk, null);
	}

	/// <summary>
	/// Linear search for the first entry equal to path; index is written only on a match.
	/// </summary>
	private bool CheckInStopList(string path, ref int index)
	{
		bool result = false;
		for (int i = 0; i < this.stopPlayList.Count; i++)
		{
			if (this.stopPlayList[i].Equals(path))
			{
				result = true;
				index = i;
				break;
			}
		}
		return result;
	}
}
