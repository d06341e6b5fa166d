/*
 * Declares the voice engine's error codes, modes and roles, and a static accessor that creates a
 * GCloudVoiceEngine on its first call and returns that same instance on every later call.
 */
using UnityEngine;

namespace gcloud_voice
{
	/// <summary>
	/// GCLOUD_VOICE_SUCC is 0, and the errors come in blocks starting at 4097, 8193, 12289, 20481,
	/// 24577 and 28673. Each unnumbered member is one more than the one before it, so
	/// GCLOUD_VOICE_JOIN_ERR is 8194.
	/// </summary>
	public enum GCloudVoiceErr
	{
		GCLOUD_VOICE_SUCC,
		GCLOUD_VOICE_PARAM_NULL = 4097,
		GCLOUD_VOICE_NEED_SETAPPINFO,
		GCLOUD_VOICE_INIT_ERR,
		GCLOUD_VOICE_RECORDING_ERR,
		GCLOUD_VOICE_POLL_BUFF_ERR,
		GCLOUD_VOICE_MODE_STATE_ERR,
		GCLOUD_VOICE_PARAM_INVALID,
		GCLOUD_VOICE_OPENFILE_ERR,
		GCLOUD_VOICE_NEED_INIT,
		GCLOUD_VOICE_ENGINE_ERR,
		GCLOUD_VOICE_POLL_MSG_PARSE_ERR,
		GCLOUD_VOICE_POLL_MSG_NO,
		GCLOUD_VOICE_REALTIME_STATE_ERR = 8193,
		GCLOUD_VOICE_JOIN_ERR,
		GCLOUD_VOICE_QUIT_ROOMNAME_ERR,
		GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR,
		GCLOUD_VOICE_AUTHKEY_ERR = 12289,
		GCLOUD_VOICE_PATH_ACCESS_ERR,
		GCLOUD_VOICE_PERMISSION_MIC_ERR,
		GCLOUD_VOICE_NEED_AUTHKEY,
		GCLOUD_VOICE_UPLOAD_ERR,
		GCLOUD_VOICE_HTTP_BUSY,
		GCLOUD_VOICE_DOWNLOAD_ERR,
		GCLOUD_VOICE_SPEAKER_ERR,
		GCLOUD_VOICE_TVE_PLAYSOUND_ERR,
		GCLOUD_VOICE_AUTHING,
		GCLOUD_VOICE_INTERNAL_TVE_ERR = 20481,
		GCLOUD_VOICE_INTERNAL_VISIT_ERR,
		GCLOUD_VOICE_INTERNAL_USED,
		GCLOUD_VOICE_BADSERVER = 24577,
		GCLOUD_VOICE_STTING = 28673
	}

	public enum GCloudVoiceMode
	{
		RealTime,
		Messages,
		Translation
	}

	public enum GCloudVoiceRole
	{
		/// <summary>
		/// Numbering starts at 1, so AUDIENCE is 2 and the default value 0 names no role.
		/// </summary>
		ANCHOR = 1,
		AUDIENCE
	}

	// Stand-in for the voice SDK's entry point: one engine per process, here the local GCloudVoiceEngine.
	public class GCloudVoice
	{
		private static IGCloudVoice instance;

		public static IGCloudVoice GetEngine()
		{
			if (instance == null)
			{
				instance = new GCloudVoiceEngine();
			}
			return instance;
		}
	}
}
