/*
 * Receives Android-side events for a Google Play based platform SDK through a Java interface proxy
 * and maps them onto loading-log steps, dialogs and calls into GPPlatformSDK and GoogleplayUtils.
 * Initialization and login failures show a dialog whose confirm action quits the app, while
 * progress and success events only post log steps. Login data arrives as a user type plus a JSON
 * string. The first data is stored, and a later manual login with a different user_id triggers an
 * account-switch request. Purchase, OBB download, confirmation and log events are forwarded to the
 * payment proxy, event manager, utils and loading log.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace GamePlatform
{
	/// <summary>
	/// Method names must match the Java interface given to the base constructor, because
	/// AndroidJavaProxy routes calls by name. Handlers here call game code directly, with no
	/// main-thread queue.
	/// </summary>
	public class UnityCallback : AndroidJavaProxy
	{
	    public UnityCallback(GPPlatformSDK platformSdk, GoogleplayUtils utils) 
            : base("drarinor.game.thrones.kingdoms.IUnityCaller")
		{
			mPlatformSDK = platformSdk;
		    mUtils = utils;
		}

	    #region new

		/// <summary>
		/// Platform SDK 初始化失败
		/// </summary>
		public void OnPlatformSDKInitFailed(string reason)
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformSDKInit, true, "Failed");
			DebugLogger.LogError("OnPlatformSDKInitFailed : " + reason);
		    // The message text and button label are chosen by locale; the title stays empty.
		    var isChinese = ApplicationProxy.IsChineseLocale;
		    var title = string.Empty;
		    var content = isChinese ? "网络错误，请稍后重试" : "Connection failed, please try again later.";
		    var confirmLabel = isChinese ? "好的" : "Ok";
			// This dialog passes 4 to AlertDialog, while the login-failure dialog passes 5.
			// Confirming quits with SdkInitError.
			mUtils.AlertDialog(title, content, 4, confirmLabel, () => { App.Quit(LoadingLogProxy.QuitReason.SdkInitError); });
		}

		/// <summary>
		/// Platform SDK 初始化成功
		/// </summary>
		public void OnPlatformSDKInitSuccess()
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformSDKInit, true, "Success");
		}

		/// <summary>
		/// 平台SDK开始静默登录
		/// </summary>
		public void OnPlatformSDKDefaultLogin()
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformDefaultLogin);
		}

		/// <summary>
		/// 平台SDK开始显示手动登录
		/// </summary>
		public void OnPlatformSDKManualLogin()
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.BeginPlatformManualLogin);
		}

		/// <summary>
		/// Platform SDK 登录失败
		/// </summary>
		public void OnPlatformSDKLoginFailed(string loginType, string reason)
		{
			// An unknown loginType posts no log step, but the error log, dialog and quit below
			// still run.
			switch (loginType)
			{
				case "autologin":
					App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformDefaultLoginFailed, true, reason);
					break;
				case "manuallogin":
					App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformmanualLoginFailed, true, reason);
					break;
				case "remedylogin":
					App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformRemedyLoginFailed, true, reason);
					break;
			}
			DebugLogger.LogError("OnPlatformSDKLoginFailed : " + reason);
            var isChinese = ApplicationProxy.IsChineseLocale;
            var title = string.Empty;
            var confirmLabel = isChinese ? "好的" : "Ok";
            var content = ApplicationProxy.IsChineseLocale ? "网络错误，请稍后重试" : "Connection failed, please try again later.";
			// Every login failure ends the app once the player confirms; there is no retry path.
			mUtils.AlertDialog(title, content, 5, confirmLabel, () => { App.Quit(LoadingLogProxy.QuitReason.SdkLoginError); });
		}

		/// <summary>
		/// 开始显示google play登录
		/// </summary>
		public void OnBeginGooglePlayLogin()
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.BeginGoogleLogin);
		}

		/// <summary>
		/// 开始连接google服务
		/// </summary>
		public void OnBeginGooglePlayConnect()
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.BeginGoogleConnect);
		}

		/// <summary>
		/// 获取Google Play登录账户失败
		/// </summary>
		/// <param name="reason">失败原因</param>
		public void OnGoogleplayLoginFailed(string reason, string desc)
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GoogleFailed, true, reason + " " + desc);
			// Only reason is forwarded to the platform SDK; desc appears only in the log text.
			mPlatformSDK.OnGoogleplayLoginFailed(reason);
		}

	    /// <summary>
	    /// 已完成google play登录
	    /// </summary>
	    /// <param name="googleplayId">登录账户</param>
	    public void OnGooglePlayFinish(string googleplayId)
	    {
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.GoogleFinish);
	    }

	    /// <summary>
	    /// Platform SDK 静默登录返回数据
	    /// </summary>
	    public void OnPlatformSDKDefaultLoginData(string userType, string jsonData)
	    {
            // Default-login data is saved unconditionally, before the success step is logged.
            mPlatformSDK.SavePlatformLoginData(userType, jsonData);
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformDefaultLoginSuccess);
	    }

		/// <summary>
		/// Platform SDK 手动登录返回数据
		/// </summary>
		/// <param name="userType">返回数据的账户类型</param>
		/// <param name="jsonData">返回的数据</param>
		public void OnPlatformSDKManualLoginData(string userType, string jsonData)
		{
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformmanualLoginSuccess);
			// The first manual login stores the data. If data already exists, the JSON is parsed
			// only to compare user ids.
			if (null == mPlatformSDK.UserData)
			{
				mPlatformSDK.SavePlatformLoginData(userType, jsonData);
			}
            else
            {
                // The JSON must be a flat object of string values that contains user_id; otherwise
                // deserialization fails or the indexer throws KeyNotFoundException.
                var jsonDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonData);
                string userIdStr = jsonDict["user_id"];

                // The same user does nothing. A different user, such as stored "A" and incoming
                // "B", posts a swap-account log step and asks the SDK to switch accounts.
                if (!userIdStr.Equals(mPlatformSDK.mGPPlatformData.weltevelId))
			    {
			        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ShowSwapAccount);
                    mPlatformSDK.OnSwitchAccountRequest();
			    }
            }
		}

		/// <summary>
		/// Google Play 支付成功回调
		/// </summary>
		/// <param name="googleItemId">商品id</param>
		public void OnPlatformSDKPurchaseSuccess(string googleItemId)
		{
			App.ProxyMgr.PaymentProxy.PurchaseFinish(googleItemId);
		}

		/// <summary>
		/// Google Play 支付失败回调
		/// </summary>
		/// <param name="googleItemId">商品id</param>
		public void OnPlatformSDKPurchaseFailed(string googleItemId, string reason)
		{
			// The failure reason is ignored; the payment proxy gets only the item id.
			App.ProxyMgr.PaymentProxy.PurchaseCancelOrFail(googleItemId);
		}

        /// <summary>
        /// Obb包下载完毕
        /// </summary>
	    public void OnObbDownloadFinish()
	    {
	        App.EventMgr.Post(EventId.OnObbDownloadFinish, null);
	    }

		/// <summary>
		/// 确认对话框Ok按钮点击后回调
		/// </summary>
		public void OnConfirmationResult(string confirmType, string confirmResult)
		{
		    // Forwards both values unchanged to the utils object.
		    mUtils.OnConfirmationResult(confirmType, confirmResult);
		}

		/// <summary>
		/// 通用日志回传
		/// </summary>
		/// <param name="logTag">标签</param>
		/// <param name="logType">日志类型</param>
		/// <param name="logContent">日志内容</param>
		public void SendAndroidLog(string logTag, string logType, string logContent)
		{
			// Only the Obb tag is handled; logs with any other tag are dropped.
			switch (logTag)
			{
				case "Obb":
					ObbLog(logType, logContent);
					break;
			}
		}

		#endregion

		#region 日志 - private 
		private void ObbLog(string logType, string logContent)
		{
			// Returns silently when the proxy manager or loading-log proxy is missing, so a log
			// arriving then is dropped instead of throwing.
			if (App.ProxyMgr == null || App.ProxyMgr.LoadingLogProxy == null)
			{
				return;
			}
			// Type and content are joined with no separator, so "Error" and "timeout" give
			// "Errortimeout".
			App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.ObbDownload, true, logType + logContent);
		}

		#endregion

		#region member 
		private GPPlatformSDK mPlatformSDK;
	    private GoogleplayUtils mUtils;
	    #endregion
	}
}
