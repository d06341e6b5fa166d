/*
 * Adapts the game's PlatformSDK interface to an Android native SDK. Commands such as login,
 * logout, exit, player-data upload and purchase go through the utils object as a native function
 * name followed by string arguments, so numbers are converted with ToString first. Start registers
 * a callback proxy with the Java activity. Results arrive there and come back through
 * SavePlatformLoginData and CleanLoginData, which own the cached user data. Init must run before
 * Start, since Start uses the utils stored by Init.
 */
using UnityEngine;

namespace GamePlatform
{
    public class GALDEVIOAndroidPlatformSDK : PlatformSDK
    {
        private GALDEVIOAndroidUtils mUtils;
        /// <summary>
        /// Null until a login or account-switch success is saved, and reset to null on logout;
        /// UserData and GetChannel read it.
        /// </summary>
        private GALDEVIOAndroidPlatformData mUserData;

        #region IPlatformSDK

        public override PlatformData UserData
        {
            get { return mUserData; }
        }

        public override void Init(IUtilsProvider utils)
        {
            mUtils = utils as GALDEVIOAndroidUtils;
        }

        public override void Start(Transform parentTrans)
        {
            var callback = new GALDEVIOAndroidPlatformCallback(this, mUtils);
            // Passes the callback object to the Java side's static setter. Without this call, no
            // login, purchase or exit result reaches the game.
            mUtils.ActivityClassCaller.CallStatic("hjsdk_SetCallback", callback);
        }

        /// <summary>
        /// Reports ready unconditionally; no initialization state is tracked.
        /// </summary>
        public override bool HasInited { get { return true; } }

        public override string GetWeltevelDeviceId()
        {
            return mUtils.GetDeviceId();
        }

	    /// <summary>
	    /// Returns the MAC address from the utils, while the next variant always returns an empty
	    /// string.
	    /// </summary>
	    public override string GetWeltevelDeviceId1()
	    {
			return mUtils.GetMacAddress();
	    }

	    public override string GetWeltevelDeviceId2()
	    {
			return string.Empty;
	    }

	    public override string GetChannel()
        {
            // Prefers the channel from the last saved login. Before login, or after logout clears
            // the data, it asks the Java activity through a static GetChannel call.
            if (mUserData != null)
            {
                return mUserData.channel;
            }
			return mUtils.ActivityClassCaller.CallStatic<string>("GetChannel");
        }

        public override void Login()
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformDefaultLogin);
            mUtils.CallNativeWithArgs("hjsdk_login");
        }

        public override long GetFlag()
        {
            // The flags are combined with bitwise OR into one long, so callers test each
            // capability with a mask.
            return PlatformFlag.HasLogoutBtn |
                   PlatformFlag.NeedSdkExitGame |
                   PlatformFlag.HasPurchaseLock;
        }

        public override void ExitGame()
        {
            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RequestQuitGame);
            mUtils.CallNativeWithArgs("hjsdk_exit_game");
        }

        public override void Logout()
        {
            mUtils.CallNativeWithArgs("hjsdk_logout");
        }

        /// <summary>
        /// Every argument is sent as a string: level, realmId, createAt and levelChangeAt are
        /// formatted with ToString, so a level of 12 becomes "12".
        /// </summary>
        public override void UploadPlayerData(
            string type, string playerId, string playerName, uint level, uint realmId, string realmName,
            long createAt, long levelChangeAt
            )
        {
            mUtils.CallNativeWithArgs(
                    "hjsdk_upload_player_data",
                    type,
                    playerId,
                    playerName,
                    level.ToString(),
                    realmId.ToString(),
                    realmName,
                    createAt.ToString(),
                    levelChangeAt.ToString()
            );
        }

        public override void Purchase(
            string appProductId, int propCount, 
            string productId, string productName,
            string productDesc, int realmId, string realmName,
            string playerId, string playerName, uint playerLevel,
            string price, string extension
            )
        {
            mUtils.CallNativeWithArgs(
                "hjsdk_purchase",
                appProductId, propCount.ToString(),
                productId, productName, 
                productDesc, realmId.ToString(), realmName,
                playerId, playerName, playerLevel.ToString(),
                price, extension
            );
        }

        /// <summary>
        /// All the parameters are ignored; only the native openCustomerService call is made, with
        /// no arguments.
        /// </summary>
        public override void CallCustomerService(
            string realmId, string userId, string playerName, 
            string language, string createdAt, string totalCharge
            )
        {
            mUtils.CallNative("openCustomerService");
        }

        #endregion

        #region modify

        public void SavePlatformLoginData(
            string channel, string userId, string userToken,
            string appId, string appExt)
        {
            Debug.Log("channel: " + channel + "userid: " + userId);
            // A new object is built on each call instead of updating the old one, so an account
            // switch replaces all five fields together.
            var data = new GALDEVIOAndroidPlatformData();
            data.channel = channel;
            data.userId = userId;
            data.userToken = userToken;
            data.appId = appId;
            data.appExt = appExt;
            mUserData = data;
        }

        public void CleanLoginData()
        {
            mUserData = null;
        }

        #endregion
    }
}
