/*
 * Adapts several platform back ends to the game's platform interfaces. Google Play and the HJ
 * Android SDK reach Java through lazily cached activity handles, and the HJ SDK and data recorder
 * send each request as a named native call with string arguments. Debug and editor classes return
 * fixed values or do nothing. On iOS, alerts are kept by tag id in a dictionary while the native
 * dialog is open, then removed when the native reply arrives. The reply's confirm or cancel
 * callback is queued to the main-thread task manager. Each SDK's Init must run before its other
 * members, because they use the utils that Init stores.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using System.Security.Cryptography;

namespace GamePlatform
{
	#region GPPlatformSDK
	#region GooglePlay

	/// <summary>
	/// Only productId and price reach the abstract base, so PriceStr is the raw price string and
	/// does not combine amount with currencyType.
	/// </summary>
	public class GPPlatformProductInfo : PlatformProductInfo
	{
		public string productId;
		public string currencyType; // USD
		public string amount;
		public string price;
		public string title;
		public string productType;
		public string description;

		public override string PriceStr
		{
			get { return price; }
		}

		public override string ProductId
		{
			get { return productId; }
		}
	}

	/// <summary>
	/// Token comes from sign and MobileId from weltevelId. Channel is the fixed text "Google"
	/// whatever isGoogleplay holds.
	/// </summary>
	public class GPPlatformData : PlatformData
	{
		public string userType;
		public bool isActivated;
		public string weltevelNickName;
		public bool isGoogleplay;
		public bool isNewUser;
		public bool isNeedBind;
		public string sign;
		public string weltevelId;
		public string weltevelName;

		public override string MobileId
		{
			get { return weltevelId; }
		}

		public override string Channel
		{
			get { return "Google"; }
		}

		public override string Token
		{
			get { return sign; }
		}
	}

	#region Android
	/// <summary>
	/// Reaches the Java activity class and its static "mInstance" field, creating each handle once
	/// on first use.
	/// </summary>
	public class GoogleplayUtils : AndroidUtils
    {
		private AndroidJavaObject mActivityInstnace;
		private AndroidJavaClass mActivityClass;

		private string mAppVersion = string.Empty;
		
		#region property

		public override AndroidJavaClass ActivityClassCaller {
			get {
				if (mActivityClass == null)
				{
					mActivityClass = new AndroidJavaClass("rnr.game.thrones.kingdoms.MainActivity");
				}
				return mActivityClass;
			}
		}

		/// <summary>
		/// A null read from the Java static field is not cached, so later accesses read the field
		/// again until it is set.
		/// </summary>
		public override AndroidJavaObject ActivityInstanceCaller {
			get {
				if (mActivityInstnace == null)
				{
					mActivityInstnace = ActivityClassCaller.GetStatic<AndroidJavaObject>("mInstance");
				}
				return mActivityInstnace;
			}
		}

		#endregion


		#region public method
		public override string CheckFileWithError()
		{
			return ActivityInstanceCaller.Call<string>("CheckObbWithError");
		}

		/// <summary>
		/// Caching is keyed on emptiness, so a null or empty reply from Java makes the next call
		/// ask Java again.
		/// </summary>
		public override string GetAppVersion()
		{
			if (string.IsNullOrEmpty(mAppVersion))
			{
				mAppVersion = ActivityInstanceCaller.Call<string>("GetClientVersionName");
			}
			return mAppVersion;
		}
		#endregion
	}
	#endregion
	#endregion

	#endregion

	#region HJPlatformSDK
	#region DataSDK
	/// <summary>
	/// Each Record method builds a string array whose first element names the event and forwards it
	/// to one native entry point. Init must supply an HJUtils first.
	/// </summary>
	public class HJDataSDK : IDataSDKProvider
	{
		private const string AndroidFuncName = "gaeasdk_Caller";

		private HJUtils mUtils;


		public HJDataSDK()
		{

		}

		public void Init(IUtilsProvider utils)
		{
			// The `as` cast yields null for any other utils type, and every Record call would then
			// throw NullReferenceException.
			mUtils = utils as HJUtils;
		}

		public void RecordPlatformLogin(string weltevelId, string channel)
		{
			mUtils.CallNativeWithArgs(AndroidFuncName, new[] {
				"platform_login",
				weltevelId,
				channel,
			});
		}

		/// <summary>
		/// After the event name, the native call receives only playerId and realmId.
		/// </summary>
		public void RecordPlayerCreate(string playerId, string playerName, int playerLevel, string realmId, string realmName)
		{
			mUtils.CallNativeWithArgs(AndroidFuncName, new[] {
				"player_create",
				playerId,
				realmId,
			});
		}

		public void RecordPlayerLogin(string playerId, string playerName, string realmId, int playerLevel, string realmName)
		{
			// The level is sent as text, so level 12 becomes "12" in the fourth slot.
			mUtils.CallNativeWithArgs(AndroidFuncName, new[] {
				"player_login",
				playerId,
				realmId,
				playerLevel.ToString(),
			});
		}

		public void RecordPlayerLogout()
		{
			mUtils.CallNativeWithArgs(AndroidFuncName, new[] {
				"player_logout",
			});
		}

		public void RecordPlayerSetLevel(string playerId, int playerLevel, string playerName, string realmId, string realmName)
		{
			// Only the level is sent after the event name, as text.
			mUtils.CallNativeWithArgs(AndroidFuncName, new[] {
				"set_level",
				playerLevel.ToString(),
			});
		}


		public void RecordRegisterRemoteNotificationId(string registeredId)
		{
		}

		public void RecordCustomEvent(string content)
		{
			mUtils.CallNativeWithArgs(AndroidFuncName, new[] {
				"custom_event",
				content,
			});
		}

	}

	#endregion


	#region platform

	/// <summary>
	/// Init stores the HJUtils, and Start registers a callback with the Java activity. Login,
	/// Logout and ExitGame send named native calls. Login results arrive as SavePlatformLoginData,
	/// and CleanLoginData clears them.
	/// </summary>
	public class HJPlatformSDK : PlatformSDK
	{
		private HJUtils mUtils;
		private HJPlatformData mUserData;

		#region GP配置

		public HJPlatformSDK()
		{
		}

		public override PlatformData UserData
		{
			get
			{
				// Null before any SavePlatformLoginData call and after CleanLoginData.
				return mUserData;
			}
		}

		#endregion


		#region provider


		public override void Init(IUtilsProvider utils)
		{
			mUtils = utils as HJUtils;
		}

		public override void Start(Transform parentTrans)
		{
			// The callback gets this SDK and the utils so native replies can reach both. Start
			// must come after Init, or mUtils is null here.
			var callback = new HJPlatformCallBack(this, mUtils);
			mUtils.ActivityClassCaller.CallStatic("hjsdk_SetCallback", callback);
		}

		public override bool HasInited
		{
			// Always true, with no check of native state.
			get { return true; }
		}

		public override string GetWeltevelDeviceId()
		{
			return mUtils.GetDeviceId();
		}

		/// <summary>
		/// The second id is the MAC address from utils.
		/// </summary>
		public override string GetWeltevelDeviceId1()
		{
            return mUtils.GetMacAddress();
		}

		public override string GetWeltevelDeviceId2()
		{
			return string.Empty;
		}

		public override void Login()
		{
			// The login step is logged as successful before the native login is started, so the
			// log does not reflect the login's outcome.
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformDefaultLogin, 
			                                          true);
			mUtils.CallNativeWithArgs("hjsdk_login");
		}

		public override long GetFlag()
		{
            // The flags are combined by bitwise OR: 16 | 256 | 65536 gives 65808.
            return PlatformFlag.HasLogoutBtn | PlatformFlag.NeedSdkExitGame | PlatformFlag.HasPurchaseLock;
		}

		public override void ExitGame()
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestQuitGame, 
			                                          true);
			mUtils.CallNativeWithArgs("hjsdk_exit_game");
		}

		public override void Logout()
		{
			mUtils.CallNativeWithArgs("hjsdk_logout");
		}

		public override void UploadPlayerData(string type, string playerId, string playerName, uint level, uint realmId, string realmName, long createAt, long levelChangeAt)
		{
			 // The native side reads eight strings by position. Numbers are converted with
			 // ToString, so realmId 3 becomes "3" in the fifth slot.
			 mUtils.CallNativeWithArgs("hjsdk_upload_player_data",
                                      new[]
			                          {
				                          type, playerId, playerName, level.ToString(), realmId.ToString(), realmName, createAt.ToString(), levelChangeAt.ToString(),
			                          });
		}

		public override void Purchase(int realmId, string playerId, uint playerLevel, string playerName, string productId, string productName, float money)
		{
			 // money.ToString() follows the current culture, so 4.99 can become "4,99" on some
			 // devices. The eighth slot is always an empty string.
			 mUtils.CallNativeWithArgs("hjsdk_purchase",
                                      new[]
			                          {
				                          realmId.ToString(), playerId, playerLevel.ToString(), playerName, productId, productName, money.ToString(), string.Empty,
			                          });
		}

		public override void CallCustomerService(string realmId, string userId, string playerName, string language, string createdAt, string totalCharge)
		{
			// No native call is made here. Utils.GenURL receives the arguments in its own order:
			// userId, createdAt, totalCharge, language, realmId, playerName.
			string url = Utils.GenURL(userId, createdAt, totalCharge, language, realmId, playerName);
			Application.OpenURL(url);
		}

		/// <summary>
		/// Each call replaces any earlier data with a new object, which UserData then returns.
		/// </summary>
		public void SavePlatformLoginData(string channel, string userId, string userToken, string appId, string appExt)
		{
			var data = new HJPlatformData
			{
				channel = channel,
				userId = userId,
				userToken = userToken,
				appId = appId,
				appExt = appExt,
			};
			mUserData = data;
		}

		public void CleanLoginData()
		{
			mUserData = null;
		}
		#endregion

	}

	/// <summary>
	/// Maps the SDK login fields onto the abstract members: userId for MobileId, userToken for
	/// Token and channel for Channel.
	/// </summary>
	public class HJPlatformData : PlatformData
	{
		public string channel;//渠道
		public string userId;
		public string userToken;
		public string appId;
		public string appExt;
		public override string MobileId
		{
			get
			{
				return userId;
			}
		}

		public override string Channel
		{
			get
			{
				return channel;
			}
		}

		public override string Token
		{
			get
			{
				return userToken;
			}
		}
		
	}

	#region AndroidUtils
	/// <summary>
	/// Follows the same lazy-handle pattern as GoogleplayUtils, but with another activity class and
	/// the static field "_instance".
	/// </summary>
	public class HJUtils : AndroidUtils
	{
		private AndroidJavaObject mActivityInstnace;
		private AndroidJavaClass mActivityClass;

		private string mAppVersion = string.Empty;
		
		#region property

		public override AndroidJavaClass ActivityClassCaller {
			get {
				if (mActivityClass == null)
				{
					mActivityClass = new AndroidJavaClass("com.gaeamobile.cn.qlzg.MainActivity");
				}
				return mActivityClass;
			}
		}

		public override AndroidJavaObject ActivityInstanceCaller {
			get {
				if (mActivityInstnace == null)
				{
					// A null read is not cached, so a later access reads "_instance" again.
					mActivityInstnace = ActivityClassCaller.GetStatic<AndroidJavaObject>("_instance");
				}
				return mActivityInstnace;
			}
		}

		#endregion


		#region public method
		public override string CheckFileWithError()
		{
            // Returns an empty string without calling Java.
            return string.Empty;
		}

		public override string GetAppVersion()
		{
			if (string.IsNullOrEmpty(mAppVersion))
			{
				mAppVersion = ActivityInstanceCaller.Call<string>("GetClientVersionName");
			}
			return mAppVersion;
		}
		#endregion
	}
	#endregion
	#endregion

	#region Debug Mode

	#region Android Data
	/// <summary>
	/// Every method has an empty body, so nothing is recorded and Init ignores its argument.
	/// </summary>
	public class DebugDataSDK : IDataSDKProvider
	{
		public DebugDataSDK()
		{
			
		}

		public void Init(IUtilsProvider utils)
		{
		}

		public void RecordPlatformLogin(string weltevelId, string channel)
		{
        }
		
		public void RecordPlayerCreate(string playerId, string playerName, int playerLevel, string realmId, string realmName)
		{
		}

		public void RecordPlayerLogin(string playerId, string playerName, string realmId, int playerLevel, string realmName)
		{
		}

		public void RecordPlayerLogout()
		{
		}

		public void RecordPlayerSetLevel(string playerId, int playerLevel, string playerName, string realmId, string realmName)
		{
		}

		public void RecordRegisterRemoteNotificationId(string registeredId)
		{
		}

		public void RecordCustomEvent(string content)
		{
			
        }

	}
	#endregion


	#region platform

	
	/// <summary>
	/// Init creates user data with the channel "DebugAndroid". Start requires the utils to be an
	/// AndroidDebugUtils.
	/// </summary>
	public class DebugPlatformSDK : PlatformSDK
	{
		private IUtilsProvider mUtils;
		private DebugPlatformData mUserData;

		public override PlatformData UserData
		{
			get
			{
				return mUserData;
			}
		}

		public override void Init(IUtilsProvider utils)
		{
            mUtils = utils;
            // UserData stays null until Init has run.
            mUserData = new DebugPlatformData();
            mUserData.channel = "DebugAndroid";
		}

		public override void Start(Transform parentTrans)
		{
            // If mUtils is not an AndroidDebugUtils, both casts yield null and the CallStatic line
            // throws NullReferenceException.
            var callback = new AndroidDebugCallBack(mUtils as AndroidDebugUtils);
            (mUtils as AndroidDebugUtils).ActivityClassCaller.CallStatic("gaeaplatformSetUnityCaller", callback);
		}


		public override string GetWeltevelDeviceId()
		{
			return mUtils.GetDeviceId();
		}

		public override bool HasInited
		{
			get { return true; }
		}
	}

	/// <summary>
	/// Only Channel can be read. MobileId and Token throw NotSupportedException, so callers must
	/// not read them in this mode.
	/// </summary>
	public class DebugPlatformData : PlatformData
	{
        public string channel = string.Empty;

		public override string MobileId
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public override string Channel
		{
			get
			{
				return channel;
			}
		}

		public override string Token
		{
			get
			{
				throw new NotSupportedException();
			}
		}

	}

	#endregion
	#endregion

	#region Edit Mode
	/// <summary>
	/// Init does nothing and the other two members throw NotSupportedException, so editor code must
	/// not ask for a registration id or set aliases.
	/// </summary>
	public class EditPN : IPNProvider
	{
		public EditPN()
		{

		}
		public void Init(IUtilsProvider utils)
		{

		}

		public string GetRegistrationId()
		{
			throw new System.NotSupportedException();
		}

        public void SetAliasWithTags(string alias, string[] tags)
        {
            throw new System.NotSupportedException();
        }
	}

	/// <summary>
	/// Returns fixed values. Both AlertDialog overloads do nothing, so their confirm and cancel
	/// callbacks never run.
	/// </summary>
	public class EditUtils : IUtilsProvider
	{

		public string GetAppVersion()
		{
			return "0.4.0";
		}

		public string CheckFileWithError()
		{
			return string.Empty;
		}

		public string GetDeviceId()
		{
			return "Editor";
		}

        public string GetDeviceLogId()
        {
            return "editor";
        }

		public string GetIpAddress()
		{
			return string.Empty;
		}

		public string GetDeviceInfo()
		{
			return string.Empty;
		}

        public void AlertDialog(string title, string message, int confirmType, string confirmStr, System.Action confirmCB)
        {
        }

        public void AlertDialog(string title, string message, int confirmType, string confirmStr, System.Action confirmCB, 
                                string cancelStr, System.Action cancelCB
        )
        {
        }
	}
	#endregion

	#region IOS
	/// <summary>
	/// Passes the native alert reply string to IOSUtils.OnIOSAlertView. Init must supply the utils
	/// before any reply arrives.
	/// </summary>
	public class IOSDebugCallBack : MonoBehaviour
	{
        private IOSUtils mUtils;

        public void Init(IOSUtils utils)
        {
            mUtils = utils;
        }

		public void OnIOSAlertView(string msg)
		{
			mUtils.OnIOSAlertView(msg);
		}
	}

    /// <summary>
    /// A null cancel callback, the default, makes NativeAlert show a confirm-only dialog.
    /// </summary>
    public class NativeAlertDlgParam
    {
        public string title;
        public string message;
        public int tagId;
        public string confirmStr;
        public string cancelStr;

        public Action confirmCallback;
        public Action cancelCallback;

        /// <summary>
        /// cancelStr defaults to "" and is only shown when a cancel callback is given.
        /// </summary>
        public NativeAlertDlgParam(string title, string message, int tagId, string confirmStr, Action confirmCB,
                                   string cancelStr = "", Action cancelCB = null
        )
        {
            this.title = title;
            this.message = message;
            this.tagId = tagId;
            this.confirmStr = confirmStr;
            this.confirmCallback = confirmCB;

            this.cancelStr = cancelStr;
            this.cancelCallback = cancelCB;
        }
    }

	/// <summary>
	/// The extern methods bind to natively linked code through "__Internal". Device values are
	/// cached after their first non-empty read.
	/// </summary>
	public class IOSUtils : IUtilsProvider
	{

		#region DLLImport

		[DllImport("__Internal", EntryPoint = "_MobileId")]
		private static extern string _MobileId();

		[DllImport("__Internal", EntryPoint = "_GetIDFA")]
        private static extern string _GetIDFA();
    
        [DllImport("__Internal", EntryPoint = "_GetIDFV")]
        private static extern string _GetIDFV();

        [DllImport("__Internal", EntryPoint = "_GetShortBundleVersion")]
        private static extern string _GetShortBundleVersion();

        [DllImport("__Internal", EntryPoint = "_AlertChoiceView")]
        private static extern void _AlertChoiceView(int tagId, string title, string content, string confirmBtnStr, string cancelBtnStr);

        [DllImport("__Internal", EntryPoint = "_AlertConfirmView")]
        private static extern void _AlertConfirmView(int tagId, string title, string content, string confirmBtnStr);

		#endregion
		private string mAppVersion = string.Empty;
		private string mDeviceId = string.Empty;
		
        private string mStrIDFA = string.Empty;
        private string mStrIDFV = string.Empty;

        /// <summary>
        /// Separates the tag id from the true/false result in the native reply, as in "7|-|true".
        /// </summary>
        public static string[] StrSeparator = new[] { "|-|" };
        /// <summary>
        /// Holds the alerts still awaiting a reply. An entry is added when its dialog is shown and
        /// removed when the reply arrives.
        /// </summary>
        private Dictionary<int, NativeAlertDlgParam> mNativeAlerts = new Dictionary<int, NativeAlertDlgParam>();

		public string GetAppVersion()
		{
			if (string.IsNullOrEmpty(mAppVersion))
			{
                mAppVersion = _GetShortBundleVersion();
            }
			return mAppVersion;
		}


		public string CheckFileWithError()
		{
			return string.Empty;
		}

		public string GetDeviceId()
		{
			if (string.IsNullOrEmpty(mDeviceId))
			{
                mDeviceId = _MobileId();
			}
			return mDeviceId;
		}

        public string GetDeviceLogId()
        {
            // The log id is the IDFA value, cached by GetIDFA.
            return GetIDFA();
        }

		public string GetIpAddress()
		{
			return string.Empty;
		}

		public string GetDeviceInfo()
		{
			// The device info is the same value as the device id.
			return GetDeviceId();
		}

        public void AlertDialog(string title, string message, int tagId, string confirmStr, Action confirmCB)
        {
            var arg = new NativeAlertDlgParam(title, message, tagId, confirmStr, confirmCB);
            NativeAlert(arg);
        }

        public void AlertDialog(string title, string message, int tagId, string confirmStr, Action confirmCB, 
                                string cancelStr, Action cancelCB
        )
        {
            var arg = new NativeAlertDlgParam(title, message, tagId, confirmStr, confirmCB, cancelStr, cancelCB);
            NativeAlert(arg);
        }
		#region IOSMethod
        public string GetIDFA()
        {
            if (string.IsNullOrEmpty(mStrIDFA))
            {
                mStrIDFA = _GetIDFA();
            }
            return mStrIDFA;
        }

        public string GetIDFV()
        {
            if (string.IsNullOrEmpty(mStrIDFV))
            {
                mStrIDFV = _GetIDFV();
            }
            return mStrIDFV;
        }

        /// <summary>
        /// While a tag id is still pending, a second request with that id is ignored. No dialog is
        /// shown and its callbacks are dropped.
        /// </summary>
        private void NativeAlert(NativeAlertDlgParam arg)
        {
            if (mNativeAlerts.ContainsKey(arg.tagId))
            {
                return;
            }

            mNativeAlerts.Add(arg.tagId, arg);

            // The choice dialog is picked by the presence of a cancel callback, not by cancelStr.
            if (arg.cancelCallback == null)
            {
                _AlertConfirmView(arg.tagId, arg.title, arg.message, arg.confirmStr);
            }
            else
            {
                _AlertChoiceView(arg.tagId, arg.title, arg.message, arg.confirmStr, arg.cancelStr);
            }
        }

		public void OnIOSAlertView(string msg)
		{
            // "7|-|true" splits into ["7", "true"], giving key 7 and result true. Malformed text
            // makes int.Parse or bool.Parse throw FormatException.
            var arr = msg.Split(StrSeparator, StringSplitOptions.None);
            Utils.Assert(arr.Length == 2);

            var key = int.Parse(arr[0]);
            var result = bool.Parse(arr[1]);

		    Utils.Assert(mNativeAlerts.ContainsKey(key));

		    var arg = mNativeAlerts[key];
            // Removing the entry lets the same tag id be shown again later.
            mNativeAlerts.Remove(key);

            // Callbacks are queued to the main-thread task manager rather than run here. A false
            // reply on a confirm-only dialog runs nothing.
            if (result)
            {
                if (arg.confirmCallback != null)
                {
                    App.TaskMgr.AddMainThreadTasks(arg.confirmCallback);
                }
            }
            else if (arg.cancelCallback != null)
            {
                App.TaskMgr.AddMainThreadTasks(arg.cancelCallback);
            }
		}

		#endregion
	}
	#endregion
	#endregion
}
