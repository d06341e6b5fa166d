/*
 * Connects the game to a Google Play native layer on Android. Init stores the utils provider,
 * Start registers a UnityCallback with the native activity, and the other overrides forward
 * requests as named static calls through that provider. Login data arrives as JSON through
 * SavePlatformLoginData and is kept in mUserData, which customer service and the product list
 * depend on. GetProductList parses the native product JSON and caches the results so Purchase can
 * look up a product's title by its id. OnSwitchAccountRequest and OnGoogleplayLoginFailed show
 * dialogs in Chinese or English, chosen from the locale.
 */
using System;
using UnityEngine;
using proto_structs;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GamePlatform
{

    public class GPPlatformSDK : PlatformSDK
    {
        /// <summary>
        /// Set only by Init, and null if Init received a provider that is not GoogleplayUtils, so
        /// every native call below needs Init to have run first with the Google Play provider.
        /// </summary>
        private GoogleplayUtils mUtils = null;

        /// <summary>
        /// Login data, null until SavePlatformLoginData runs and null again after
        /// ClearPlatformLoginData.
        /// </summary>
        private GPPlatformData mUserData = null;

        /// <summary>
        /// Products from the last GetProductList call; Purchase can only find ids held here.
        /// </summary>
        private List<GPPlatformProductInfo> mProductList = new List<GPPlatformProductInfo>();

        public GPPlatformSDK()
        {
            
        }

        public override PlatformData UserData
        {
            get
            {
                return mUserData;
            }
        }

        /// <summary>
        /// Returns the same field as UserData, typed as GPPlatformData so callers can read the
        /// Google Play fields without a cast.
        /// </summary>
        public GPPlatformData mGPPlatformData
        {
            get
            {
                return mUserData;
            }
        }

        public override void Init(IUtilsProvider utils)
        {
            mUtils = utils as GoogleplayUtils;
        }

        public override void Start(Transform parentTrans)
        {
            // Hands the native activity a callback object wrapping this SDK and the utils, which
            // relies on Init having already set mUtils.
            UnityCallback callback = new UnityCallback(this, mUtils);
            mUtils.ActivityClassCaller.CallStatic("gaeaplatformSetUnityCaller", callback);
        }

        public override bool HasInited
        {
            get
            {
                // Reports ready unconditionally; no native handshake is checked.
                return true;
            }
        }

        public override string GetWeltevelDeviceId()
        {
            return mUtils.GetDeviceId();
        }

        public override string GetWeltevelDeviceId1()
        {
            return mUtils.GetMacAddress();
        }

        public override string GetWeltevelDeviceId2()
        {
            return mUtils.ActivityClassCaller.CallStatic<string>("GetAdvertisingId");
        }

        public override long GetFlag()
        {
            // Combines three capability bits with bitwise OR; callers test individual bits against
            // this value.
            return PlatformFlag.HasUserCenter | PlatformFlag.HasPurchaseLock | PlatformFlag.GetProductListFromSDK;
        }

        public override void OpenUserCenter(int realmId, string playerId)
        {
            mUtils.CallNativeWithArgs("gaeaplatformOpenUserCenter", realmId.ToString(), playerId);
        }

        public override void SetLauguage(Locale locale)
        {
            mUtils.CallNativeWithArgs("gaeaplatformSetLanguage", Utils.GetCompatibleLanguage(locale));
        }

        public override void CallCustomerService(string realmId, string userId, string playerName, string language, string createdAt, string totalCharge)
        {
            // Sends the platform user id from mUserData rather than the userId argument, in the
            // order weltevelId, createdAt, language, realmId, playerName, totalCharge, so
            // mUserData must already be set.
            mUtils.CallNativeWithArgs<bool>("gaeaplatformCallZendesk", mUserData.weltevelId, createdAt, language, realmId, playerName, totalCharge);
        }

        public override List<PlatformProductInfo> GetProductList()
        {
            Utils.AssertNotNull(mUserData);

            var json = mUtils.CallNative<string>("gaeaplatformGetPurchaseItemListJSON");

            // The JSON is an object of objects: outer keys are ignored, and each inner object must
            // hold Sku, PayAmount, PayCurrency, Description, Price, Type and Title as strings, or
            // the indexer throws KeyNotFoundException.
            var productDict = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(json);

            var list = new List<PlatformProductInfo>();

            // Cleared only after parsing succeeds and then refilled, so the cache mirrors the
            // newest list; if a key is missing partway, the cache keeps only the products read
            // before it.
            mProductList.Clear();

            foreach (var kvp in productDict)
            {
                var product = new GPPlatformProductInfo();

                product.productId = kvp.Value["Sku"];
                product.amount = kvp.Value["PayAmount"];
                product.currencyType = kvp.Value["PayCurrency"];
                product.description = kvp.Value["Description"];
                product.price = kvp.Value["Price"];
                product.productType = kvp.Value["Type"];
                product.title = kvp.Value["Title"];

                list.Add(product);
                mProductList.Add(product);
            }

            return list;
        }

        public override void Purchase(int realmId, string playerId, string productId)
        {
            // Example: after GetProductList returned a product with Sku gem_100 and Title 100
            // Gems, Purchase(5, "p1", "gem_100") sends gem_100, 100 Gems, "5", p1. An id not in
            // the cache, including any id asked for before GetProductList has run, returns without
            // calling native code.
            var info = mProductList.Find(obj => obj.productId == productId);
            if (info == null)
            {
                return;
            }

            mUtils.CallNativeWithArgs("gaeaplatformPurchase", info.productId, info.title, realmId.ToString(), playerId);
        }

        public void OnSwitchAccountRequest()
        {
            bool isChinese = ApplicationProxy.IsChineseLocale;
            string message = isChinese ? "已检测到新的Google账号，您确定要切换账号吗？" : "New Google Account detected. Are you sure you want to switch accounts?";
            string switchText = isChinese ? "好的" : "OK";
            string quitText = isChinese ? "取消" : "Cancel";

            // The first callback performs the switch and the second declines it.
            mUtils.AlertDialog(string.Empty, message, 2, switchText, () =>
            {
                // 切换账号前添加日志
                ClearPlatformLoginData();
                // Login data was dropped just above, so mUserData stays null until
                // SavePlatformLoginData stores the new account's data.
                App.ProxyMgr.LoadingLogProxy.PostLoginLog (LoadingLogProxy.LoginLogStep.SelectSwapAccount, true);

                // 切换账号
                mUtils.CallNative("gaeaplatformPerformSwitchAccount");

                // 准备重启游戏
                if (GStatusMgr.Instant.CurrentStatus >= GStatusId.Fte)
                {
                    // Restarts only once the game status has reached Fte or beyond; at earlier
                    // stages the switch goes ahead without a restart.
                    App.Restart(LoadingLogProxy.RestartReason.SwitchAccount);
                }
            },
            quitText, () => 
            {
                // 取消
                App.ProxyMgr.LoadingLogProxy.PostLoginLog (LoadingLogProxy.LoginLogStep.SelectNoSwapAccount, true);
                // Reports the refusal to the native side after logging it.
                mUtils.CallNative("gaeaplatformCancelSwitchAccount");
            });
        }

        public void SavePlatformLoginData(string userType, string jsonData)
        {
            // Each flag is true only for the exact string "1" and false for any other value. A
            // missing key throws KeyNotFoundException before mUserData is touched, which leaves
            // the previous data in place.
            var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonData);

            var data = new GPPlatformData();
            data.userType = userType;
            data.isActivated = dict["activated"].Equals("1") ? true : false;
            data.weltevelNickName = dict["expand_user_name"];
            data.isGoogleplay = dict["is_gs"].Equals("1") ? true : false;
            data.isNewUser = dict["is_newuser"].Equals("1") ? true : false;
            data.isNeedBind = dict["need_bind"].Equals("1") ? true : false;
            data.sign = dict["sign"];
            data.weltevelId = dict["user_id"];
            data.weltevelName = dict["user_name"];

            // Replaces the whole object at once, so readers never see a half-filled record.
            mUserData = data;
        }

        private void ClearPlatformLoginData()
        {
            mUserData = null;
        }

        public void OnGoogleplayLoginFailed(string reason)
        {
            // Matches exact reason strings from the native side: the four failure codes log the
            // retry step and show a notice that play continues as a guest, while Failed_Canceled
            // and unrecognised reasons do nothing.
            switch (reason)
            {
                case "Failed_Connection":
                case "Failed_GetPlayer":
                case "Failed_Excetpion":
                case "Failed_Others":
                    App.ProxyMgr.LoadingLogProxy.PostLoginLog (LoadingLogProxy.LoginLogStep.ShowGoogleRetryDialog, true);
                    bool isChinese = ApplicationProxy.IsChineseLocale;
                    string okText = isChinese ? "好的" : "OK";
                    string text = ApplicationProxy.IsChineseLocale ? "登录Google帐号失败，将以游客身份继续." : "Failed to log in to Google Account, continue as guest.";
                    // No callback is passed, so dismissing the notice triggers nothing further
                    // here.
                    mUtils.AlertDialog(string.Empty, text, 3, okText, null);
                    
                    break;
                case "Failed_Canceled":
                    break;
                default:
                    break;
            }
        }   
    }
}
