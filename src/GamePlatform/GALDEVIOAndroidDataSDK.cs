/*
 * Forwards player lifecycle events to the Android native side. Player creation, login and level
 * change each become one native call through the utils object, made with the same JNI function
 * name, an event tag and six string arguments that end with the player's creation time. Init must
 * run first to hand in the utils. The platform-login, logout, notification-id and custom-event
 * records do nothing here.
 */
namespace GamePlatform
{
    public class GALDEVIOAndroidDataSDK : IDataSDKProvider
	{
		// jni 方法名
		private const string AndroidFuncName = "gaeasdk_Caller";

        private GALDEVIOAndroidUtils mUtils;

	    /// <summary>
	    /// Reads the current player's createAt through the proxy chain. It returns an empty string
	    /// when the proxy manager, player proxy or player is missing, so the native call still
	    /// receives six arguments before a player is loaded.
	    /// </summary>
	    private string getCreateRoleTime()
	    {
	        string createTime = string.Empty;
			if (App.ProxyMgr != null && App.ProxyMgr.PlayerProxy != null && App.ProxyMgr.PlayerProxy.player != null)
			{
				createTime = App.ProxyMgr.PlayerProxy.player.createAt.ToString();
			}

	        return createTime;
	    }

        #region IDataProvider

        /// <summary>
        /// Precondition for the Record methods that call native code: utils must be a
        /// GALDEVIOAndroidUtils, since the as-cast yields null for any other type.
        /// </summary>
        public void Init(IUtilsProvider utils)
        {
            mUtils = utils as GALDEVIOAndroidUtils;
        }

        #region Method

        /// <summary>
		/// 记录用户平台登陆账号
		/// </summary>
		/// <param name="weltevelId">平台账号</param>
		/// <param name="channel">平台channel</param>
		public void RecordPlatformLogin(string weltevelId, string channel)
		{
		}

		public void RecordPlayerCreate(string playerId, string playerName,
			int playerLevel, string realmId, string realmName)
		{
            mUtils.CallNativeWithArgs(AndroidFuncName,
				"player_create",
				playerId, playerName, playerLevel.ToString(),
				realmId, realmName, getCreateRoleTime());
		}

		/// <summary>
		/// The argument order differs from the parameter list: the level is sent third, before
		/// realmId, in the same order player_create uses.
		/// </summary>
		public void RecordPlayerLogin(string playerId, string playerName,
			string realmId, int playerLevel, string realmName)
		{
		    mUtils.CallNativeWithArgs(AndroidFuncName,
				"player_login",
				playerId, playerName, playerLevel.ToString(),
				realmId, realmName, getCreateRoleTime());
		}

		public void RecordPlayerLogout()
		{
		}

		public void RecordPlayerSetLevel(string playerId, int playerLevel, string playerName, string realmId, string realmName)
		{
            mUtils.CallNativeWithArgs(AndroidFuncName,
			"set_level",
				playerId, playerName, playerLevel.ToString(), realmId, realmName, getCreateRoleTime());
		}

		public void RecordRegisterRemoteNotificationId(string registeredId)
		{
		}

		public void RecordCustomEvent(string content)
		{
		}

        #endregion

        #endregion
    }
}
