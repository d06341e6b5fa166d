/*
 * Receives callbacks from the HJ native SDK. The base constructor binds this proxy to a Java
 * interface, and Java calls the public methods by name with result strings such as success, failed
 * or cancel. Most branches queue their work with App.TaskMgr.AddMainThreadTasks, because
 * AndroidJavaProxy methods are invoked on a Java thread rather than Unity's main thread. Login and
 * switch results are handed to HJPlatformSDK to store; logout restarts the game, a switch restarts
 * it once past Fte, exit quits, and purchase results go to the payment proxy.
 */
using UnityEngine;

namespace GamePlatform
{
    public class HJPlatformCallBack : AndroidJavaProxy
    {
        /// <summary>
        /// Both references are set once by the constructor and used later from queued tasks.
        /// </summary>
        private HJPlatformSDK mPlatformSDK = null;

        private HJUtils mUtils = null;

        public HJPlatformCallBack(HJPlatformSDK platformSdk, HJUtils utils) : base("com.torralia.cn.qlzg.IUnityHJCallback")
        {
            mPlatformSDK = platformSdk;
            mUtils = utils;
        }

        /// <summary>
        /// 请求服务器响应，出现错误信息
        /// </summary>
        /// <param name="code">错误编码</param>
        /// <param name="message">错误信息</param>
        public void ErrorResponse(int code, string message)
        {
            // Only the message is logged; the code is not used.
            DebugLogger.LogError ("HJ ErrorResponse: " + message, DebuggerType.Common);
        }

        /// <summary>
        /// 登陆请求服务器响应
        /// </summary>
        /// <param name="responseType">响应类型：success、failed 或 cancel</param>
        /// <param name="message">响应消息</param>
        /// <param name="channel">商户渠道 HJ=HJ后台服务器</param>
        /// <param name="userId">用户ID</param>
        /// <param name="userToken">为玩家提供的用户会话标识</param>
        /// <param name="appId">游戏角色(服务器)</param>
        /// <param name="appExt">其它参数</param>
        public void LoginResponse(string responseType, string message, string channel, string userId, string userToken, string appId, string appExt)
        {
            // Matches the exact lowercase strings; any other value is ignored.
            switch(responseType){
                case "success":
                    App.TaskMgr.AddMainThreadTasks (() => {
                        App.ProxyMgr.LoadingLogProxy.PostLoginLog (LoadingLogProxy.LoginLogStep.PlatformDefaultLoginSuccess, true);
                        // The success step is logged before the session is stored, so it is
                        // recorded even if saving throws.
                        mPlatformSDK.SavePlatformLoginData (channel, userId, userToken, appId, appExt);
                    });
                    break;
                case "failed":
                    App.TaskMgr.AddMainThreadTasks (() => {
                        App.ProxyMgr.LoadingLogProxy.PostLoginLog (LoadingLogProxy.LoginLogStep.PlatformDefaultLoginFailed, true);
                        // Passes Login as the dialog's action for another login attempt.
                        App.ShowConfirm (() => mPlatformSDK.Login(), "登录失败");
                    });
                    break;
                case "cancel":
                    // Unlike the other branches this call is not queued, so Login runs on the
                    // thread that delivered the callback, and a cancelled login immediately starts
                    // a new one.
                    mPlatformSDK.Login();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 注销请求服务器响应
        /// </summary>
        /// <param name="responseType">响应类型：success、failed 或 cancel</param>
        /// <param name="message">响应消息</param>
        public void LogoutResponse(string responseType, string message)
        {
            switch(responseType){
                case "success":
                    App.TaskMgr.AddMainThreadTasks (() => {
                        // Records the logout while the old login data still exists, then clears
                        // that data and restarts.
                        PlatformManager.Instance.DataSDK.RecordPlayerLogout();
                        mPlatformSDK.CleanLoginData();
                        App.Restart(LoadingLogProxy.RestartReason.AccountLogout);
                    });
                    break;
                case "failed":
                    DebugLogger.LogError ("HJ LogoutResponse: " + message, DebuggerType.Common);
                    break;
                case "cancel":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 切换登录成功的响应
        /// </summary>
        /// <param name="responseType">响应类型：success、failed 或 cancel</param>
        /// <param name="message">响应消息</param>
        /// <param name="channel">商户渠道 HJ=HJ后台服务器</param>
        /// <param name="userId">用户ID</param>
        /// <param name="userToken">为玩家提供的用户会话标识</param>
        /// <param name="appId">游戏角色(服务器)</param>
        /// <param name="appExt">其它参数</param>
        public void SwitchAccountResponse(string responseType, string message,string channel, string userId, string userToken, string appId, string appExt)
        { 
            switch(responseType){
                case "success":
                    App.TaskMgr.AddMainThreadTasks (() => {
                        // The new login data is always saved. Before the game reaches Fte status
                        // it is kept without a restart; from Fte onward the logout is recorded and
                        // the game restarts.
                        mPlatformSDK.SavePlatformLoginData (channel, userId, userToken, appId, appExt);
                        // 如果进入游戏了，就重启
                        if (GStatusMgr.Instant.CurrentStatus >= GStatusId.Fte)
                        {
                            PlatformManager.Instance.DataSDK.RecordPlayerLogout();
                            App.Restart(LoadingLogProxy.RestartReason.SwitchAccount);
                        }
                    });
                    break;
                case "failed":
                    App.TaskMgr.AddMainThreadTasks (() => {
                        App.ShowConfirm (null, "切换账号失败");
                    });
                    break;
                case "cancel":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 退出游戏的响应
        /// </summary>
        /// <param name="responseType">响应类型：success、failed 或 cancel</param>
        /// <param name="message">响应消息</param>
        public void ExitGameResponse(string responseType, string message)
        {
            switch (responseType){
                case "success":
                    App.TaskMgr.AddMainThreadTasks (() => {
                        // Records the logout before quitting, in the same way as the logout path.
                        PlatformManager.Instance.DataSDK.RecordPlayerLogout();
                        App.Quit(LoadingLogProxy.QuitReason.PlayerQuit);
                    });
                    break;
                case "failed":
                case "cancel":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 购买的响应
        /// </summary>
        /// <param name="responseType">响应类型：success、failed 或 cancel</param>
        /// <param name="message">响应消息</param>
        public void PurchaseResponse(string responseType, string message, string productId, string orderId, string amount, string payway, string paywayName)
        {
            // The whole switch is queued, so the payment proxy is called on the main thread.
            // Failed and cancel share PurchaseCancelOrFail, and unknown types do nothing.
            App.TaskMgr.AddMainThreadTasks (() => {
                switch(responseType){
                    case "success":
                        App.ProxyMgr.PaymentProxy.PurchaseFinish(productId);
                        break;
                    case "failed":
		            case "cancel":
			            App.ProxyMgr.PaymentProxy.PurchaseCancelOrFail(productId);
                        break;
                    default:
                        break;
		        }
            });
        }
    }
}
