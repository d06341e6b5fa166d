// Stand-in for the GCloud voice SDK's engine and its message service: records silent WAV clips, "uploads" them to a folder under persistentDataPath under a new file id, "downloads" by copying back, and reports through Poll.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace gcloud_voice
{
	/// <summary>
	/// Implements IGCloudVoice over local files, with calls that must come in order: SetAppInfo,
	/// then Init, then SetMode(Messages), then ApplyMessageKey, then a Poll that applies the key.
	/// Only after that poll do recording, upload and download stop returning NEED_AUTHKEY. Every
	/// completion, whether key, upload, download or playback end, goes into one queue and is raised
	/// only inside Poll on the caller's thread. Recording and playback are tracked by timestamps
	/// from realtimeSinceStartup. The clip's length lives in its WAV header, which TryReadLength
	/// reads back.
	/// </summary>
	public class GCloudVoiceEngine : IGCloudVoice
	{
		// 16-bit mono PCM at 8 kHz: no microphone here, so a recording is silence of the recorded length.
		private const int SampleRate = 8000;
		/// <summary>
		/// Two bytes per 16-bit mono sample gives 8000 × 2 = 16000 bytes a second, the header's
		/// byte rate that TryReadLength divides by.
		/// </summary>
		private const int BytesPerSecond = SampleRate * 2;
		/// <summary>
		/// Audio data starts right after this 44-byte header, and TryReadLength rejects any shorter
		/// file.
		/// </summary>
		private const int WavHeaderSize = 44;
		// The service's store, where an uploaded clip is kept under its file id.
		private const string StoreFolderName = "gcloud_voice_service";

		public override event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
		public override event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
		public override event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
		public override event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

		/// <summary>
		/// Init checks only that this is non-null, and SetAppInfo alone sets it.
		/// </summary>
		private string appId;
		/// <summary>
		/// keyApplied turns true only when the queued ApplyMessageKey action runs in Poll, not when
		/// the key is requested.
		/// </summary>
		private bool inited, keyApplied, paused;
		/// <summary>
		/// Because the engine starts in RealTime mode, ApplyMessageKey refuses until
		/// SetMode(Messages) is called.
		/// </summary>
		private GCloudVoiceMode mode = GCloudVoiceMode.RealTime;
		/// <summary>
		/// This is the cap on a recording in milliseconds, so the default of 60000 allows 60
		/// seconds.
		/// </summary>
		private int maxMessageMs = 60000;

		/// <summary>
		/// Being non-null marks a recording in progress, so a second StartRecording fails until
		/// StopRecording.
		/// </summary>
		private string recordPath;
		private float recordStart;

		/// <summary>
		/// Being non-null marks a playing clip, and playEnd is the realtimeSinceStartup value at
		/// which Poll ends it.
		/// </summary>
		private string playPath;
		private float playEnd;

		// Results wait here until the game polls, as the SDK delivers them.
		private readonly Queue<Action> pending = new Queue<Action>();

		public override int SetAppInfo(string appID, string appKey, string openID)
		{
			// The key and open id are checked for null but not kept.
			if (appID == null || appKey == null || openID == null)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_NULL;
			}
			this.appId = appID;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int Init()
		{
			if (appId == null)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_SETAPPINFO;
			}
			// Upload copies into this folder, so it must exist.
			Directory.CreateDirectory(StoreFolder());
			inited = true;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int SetMode(GCloudVoiceMode mode)
		{
			if (!inited)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
			}
			this.mode = mode;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int ApplyMessageKey(int msTimeout)
		{
			if (!inited)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
			}
			if (mode != GCloudVoiceMode.Messages)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_MODE_STATE_ERR;
			}
			pending.Enqueue(() =>
			{
				keyApplied = true;
				if (OnApplyMessageKeyComplete != null)
				{
					OnApplyMessageKeyComplete(GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC);
				}
			});
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int SetMaxMessageLength(int msTime)
		{
			// For example, 30000 makes StopRecording cap clips at 30 seconds.
			if (msTime <= 0)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID;
			}
			maxMessageMs = msTime;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		// Nothing is heard here, so the volume has nothing to set.
		public override int SetSpeakerVolume(int vol)
		{
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int Poll()
		{
			if (!inited)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
			}
			// While paused, queued results and the play end wait, and they are delivered on the
			// first poll after Resume.
			if (paused)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
			}
			// Playback ends by clock, so a 2.5-second clip ends at the first poll at least 2.5
			// seconds after it started.
			if (playPath != null && Time.realtimeSinceStartup >= playEnd)
			{
				EndPlay();
			}
			// Only what was queued before this poll; handlers may queue more for the next one.
			for (int n = pending.Count; n > 0; n--)
			{
				pending.Dequeue()();
			}
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int Pause()
		{
			paused = true;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int Resume()
		{
			paused = false;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int StartRecording(string filePath)
		{
			if (!keyApplied)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_AUTHKEY;
			}
			if (string.IsNullOrEmpty(filePath))
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_NULL;
			}
			if (recordPath != null)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_RECORDING_ERR;
			}
			try
			{
				// Writing an empty clip first proves the path is writable, and on failure no
				// recording starts.
				WriteSilence(filePath, 0);
			}
			catch (Exception)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_PATH_ACCESS_ERR;
			}
			recordPath = filePath;
			recordStart = Time.realtimeSinceStartup;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int StopRecording()
		{
			if (recordPath == null)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_RECORDING_ERR;
			}
			// Suppose 3.5 seconds pass: that gives 28000 samples, or 56000 bytes. After 90 seconds
			// with the default cap, the time is cut to 60 seconds, or 960000 bytes. Rounding to
			// whole samples before doubling keeps the data size even.
			float seconds = Math.Min(Time.realtimeSinceStartup - recordStart, maxMessageMs / 1000f);
			WriteSilence(recordPath, (int)(seconds * SampleRate) * 2);
			recordPath = null;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int UploadRecordedFile(string filePath, int msTimeout)
		{
			if (!keyApplied)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_AUTHKEY;
			}
			if (!File.Exists(filePath))
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_PATH_ACCESS_ERR;
			}
			// The "N" format gives 32 hex digits without hyphens, and the event's file id is the
			// only way to fetch the copy back.
			string fileId = Guid.NewGuid().ToString("N");
			bool stored;
			try
			{
				// A copy failure shows only in the event, with an empty id, while the call itself
				// still returns success.
				File.Copy(filePath, StorePath(fileId), true);
				stored = true;
			}
			catch (IOException)
			{
				stored = false;
			}
			pending.Enqueue(() =>
			{
				if (OnUploadReccordFileComplete != null)
				{
					OnUploadReccordFileComplete(stored ? GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE : GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_ERROR,
						filePath, stored ? fileId : string.Empty);
				}
			});
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
		{
			if (!keyApplied)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_AUTHKEY;
			}
			if (string.IsNullOrEmpty(fileID) || string.IsNullOrEmpty(downloadFilePath))
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_NULL;
			}
			bool fetched;
			try
			{
				// An unknown id makes the copy throw FileNotFoundException, an IOException, which
				// turns into the DOWNLOAD_RECORD_ERROR event.
				File.Copy(StorePath(fileID), downloadFilePath, true);
				fetched = true;
			}
			catch (IOException)
			{
				fetched = false;
			}
			pending.Enqueue(() =>
			{
				if (OnDownloadRecordFileComplete != null)
				{
					OnDownloadRecordFileComplete(fetched ? GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE : GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_ERROR,
						downloadFilePath, fileID);
				}
			});
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int PlayRecordedFile(string downloadFilePath)
		{
			float seconds;
			// The length comes from the WAV header, so only files carrying that header can play.
			if (!TryReadLength(downloadFilePath, out seconds))
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_OPENFILE_ERR;
			}
			// Starting a clip ends the current one, so its done event is still queued.
			if (playPath != null)
			{
				EndPlay();
			}
			playPath = downloadFilePath;
			playEnd = Time.realtimeSinceStartup + seconds;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int StopPlayFile()
		{
			if (playPath != null)
			{
				EndPlay();
			}
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		public override int GetFileParam(string filepath, int[] bytes, float[] seconds)
		{
			float length;
			if (bytes == null || seconds == null || bytes.Length < 1 || seconds.Length < 1)
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID;
			}
			if (!TryReadLength(filepath, out length))
			{
				return (int)GCloudVoiceErr.GCLOUD_VOICE_OPENFILE_ERR;
			}
			// This counts the whole file, header included, while seconds counts only the audio
			// data.
			bytes[0] = (int)new FileInfo(filepath).Length;
			seconds[0] = length;
			return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
		}

		// A finished or stopped clip is reported on the next poll.
		private void EndPlay()
		{
			// The path is captured before clearing so that the queued event names this clip even
			// if another one starts first.
			string path = playPath;
			playPath = null;
			pending.Enqueue(() =>
			{
				if (OnPlayRecordFilComplete != null)
				{
					OnPlayRecordFilComplete(GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE, path);
				}
			});
		}

		private static string StoreFolder()
		{
			return Path.Combine(Application.persistentDataPath, StoreFolderName);
		}

		private static string StorePath(string fileId)
		{
			// A file id names one file in the store and nothing outside it.
			return Path.Combine(StoreFolder(), Path.GetFileName(fileId));
		}

		private static void WriteSilence(string path, int dataBytes)
		{
			string dir = Path.GetDirectoryName(path);
			// A bare file name has no directory part, so none is created.
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(new[] { 'R', 'I', 'F', 'F' });
				// The RIFF size counts everything after its first 8 bytes, so 56000 data bytes
				// give 56036.
				w.Write(WavHeaderSize - 8 + dataBytes);
				w.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
				// The fmt chunk holds size 16, format 1 (PCM), 1 channel, the sample rate, the
				// byte rate, a block align of 2 and 16 bits per sample.
				w.Write(16);
				w.Write((short)1);
				w.Write((short)1);
				w.Write(SampleRate);
				w.Write(BytesPerSecond);
				w.Write((short)2);
				w.Write((short)16);
				w.Write(new[] { 'd', 'a', 't', 'a' });
				w.Write(dataBytes);
				// Zero bytes are silence in 16-bit PCM.
				w.Write(new byte[dataBytes]);
			}
		}

		// Seconds of sound in a clip this engine wrote; false for a missing or foreign file.
		private static bool TryReadLength(string path, out float seconds)
		{
			seconds = 0f;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return false;
			}
			using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
			{
				if (r.BaseStream.Length < WavHeaderSize || new string(r.ReadChars(4)) != "RIFF")
				{
					return false;
				}
				// Offsets 28 and 40 are where WriteSilence puts the byte rate and the data size.
				r.BaseStream.Position = 28;
				int byteRate = r.ReadInt32();
				r.BaseStream.Position = 40;
				int dataBytes = r.ReadInt32();
				// A byte rate of zero or less would break the division below.
				if (byteRate <= 0)
				{
					return false;
				}
				// For example, 56000 data bytes at 16000 bytes a second give 3.5 seconds.
				seconds = (float)dataBytes / byteRate;
			}
			return true;
		}
	}
}
