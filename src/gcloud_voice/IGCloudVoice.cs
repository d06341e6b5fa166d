// Stand-in for the GCloud voice SDK's IGCloudVoice: the engine surface the game calls (abstract class, so it can hold the SDK's nested types).
namespace gcloud_voice
{
	public abstract class IGCloudVoice
	{
		public enum GCloudVoiceCompleteCode
		{
			GV_ON_MESSAGE_KEY_APPLIED_SUCC,
			GV_ON_UPLOAD_RECORD_DONE,
			GV_ON_UPLOAD_RECORD_ERROR,
			GV_ON_DOWNLOAD_RECORD_DONE,
			GV_ON_DOWNLOAD_RECORD_ERROR,
			GV_ON_PLAYFILE_DONE
		}

		public delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
		public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
		public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
		public delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath);

		public abstract event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
		public abstract event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
		public abstract event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
		public abstract event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

		// Every method returns a GCloudVoiceErr value as int; 0 is success.
		public abstract int SetAppInfo(string appID, string appKey, string openID);
		public abstract int Init();
		public abstract int SetMode(GCloudVoiceMode mode);
		public abstract int ApplyMessageKey(int msTimeout);
		public abstract int SetMaxMessageLength(int msTime);
		public abstract int SetSpeakerVolume(int vol);
		// Results of the calls below arrive through the events, raised from Poll.
		public abstract int Poll();
		public abstract int Pause();
		public abstract int Resume();
		public abstract int StartRecording(string filePath);
		public abstract int StopRecording();
		public abstract int UploadRecordedFile(string filePath, int msTimeout);
		public abstract int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
		public abstract int PlayRecordedFile(string downloadFilePath);
		public abstract int StopPlayFile();
		public abstract int GetFileParam(string filepath, int[] bytes, float[] seconds);
	}
}
