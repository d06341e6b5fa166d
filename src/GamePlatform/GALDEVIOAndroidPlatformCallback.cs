/*
 * Receives results from the Android login SDK through a Java interface proxy and turns them into
 * game actions. Each response method switches on a responseType of success, failed or cancel, and
 * any other value does nothing. Work that touches game state is queued with AddMainThreadTasks so
 * it runs on Unity's main thread rather than on the thread the Java side calls from. A login or
 * account-switch success stores credentials in the platform SDK object, logout clears them and
 * restarts, exit quits, and purchase outcomes go to the payment proxy.
 */
using UnityEngine;

namespace GamePlatform
{
    /// <summary>
    /// Method names and parameter lists must match the Java interface given to the base
    /// constructor, since AndroidJavaProxy dispatches calls by method name and arguments.
    /// </summary>
    public class GALDEVIOAndroidPlatformCallback : AndroidJavaProxy
    {
        public GALDEVIOAndroidPlatformCallback(GALDEVIOAndroidPlatformSDK platformSdk, GALDEVIOAndroidUtils utils)
            : base("com.norbeno.throne.IUnityHJCallback")
        {
            mPlatformSDK = platformSdk;
            mUtils = utils;
        }

        // --------------------------  Android-Unity 接口方法 --------------------------
        /// <summary>
        /// 错误回调
        /// </summary>
        /// <param name="message">错误信息</param>
        public void ErrorResponse(int code, string message)
        {
            // Only logs the message; the code is not used and no dialog or retry follows.
            DebugLogger.LogError("HJ ErrorResponse: " + message, DebuggerType.Common);
        }

        // --------------------------  Android-Unity 回调方法 --------------------------

        public void LoginResponse(string responseType, string message, string channel, string userId, string userToken, string appId, string appExt)
        {
            switch (responseType)
            {
                case "success":
                {
                    App.TaskMgr.AddMainThreadTasks(
                        () =>
                        {
                            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformDefaultLoginSuccess);
                            // Stores channel, user id, token, appId and appExt on the platform
                            // SDK, where UserData and GetChannel later read them.
                            mPlatformSDK.SavePlatformLoginData(channel, userId, userToken, appId, appExt);
                        }
                    );
                }
                    break;
                case "failed":
                {
                    App.TaskMgr.AddMainThreadTasks(
                        () =>
                        {
                            App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.PlatformDefaultLoginFailed);
                            // The confirm action calls Login again, so a failure loops back to a
                            // fresh login attempt once the player confirms.
                            App.ShowConfirm(() => { mPlatformSDK.Login(); }, "登录失败");
                        }
                    );
                }
                    break;
                case "cancel":
                {
                    // Cancelling re-opens login at once. The player cannot dismiss sign-in, and
                    // this call is queued onto the main thread.
                    App.TaskMgr.AddMainThreadTasks(
                        () =>
                        {
                            mPlatformSDK.Login();
                        }
                    );
                }
                    break;
                default:
                    break;
            }
        }

        public void LogoutResponse(string responseType, string message)
        {
            switch (responseType)
            {
                case "success":
                {
                    App.TaskMgr.AddMainThreadTasks(
                        () =>
                        {
                            // Order matters: the logout event is recorded while the stored user
                            // data still exists, then CleanLoginData drops it, and only then does
                            // Restart reload the game.
                            PlatformManager.Instance.DataSDK.RecordPlayerLogout();
                            mPlatformSDK.CleanLoginData();
                            App.Restart(LoadingLogProxy.RestartReason.AccountLogout);
                        }
                    );
                }
                    break;
                case "failed":
                {
                    // A failed logout leaves the stored login data and the session unchanged; only
                    // an error is logged.
                    DebugLogger.LogError("HJ LogoutResponse: " + message, DebuggerType.Common);
                }
                    break;
                case "cancel":
                    break;
                default:
                    break;
            }
        }

        public void SwitchAccountResponse(string responseType, string message, string channel, string userId, string userToken, string appId, string appExt)
        {
            switch (responseType)
            {
                case "success":
                {
                    App.TaskMgr.AddMainThreadTasks(
						() =>
						{
							// Credentials are replaced on every success, but the restart happens
							// only once the game status has reached Fte or later, so an earlier
							// switch simply continues with the new account.
							mPlatformSDK.SavePlatformLoginData(channel, userId, userToken, appId, appExt);
							if (GStatusMgr.Instant.CurrentStatus >= GStatusId.Fte)
							{
								PlatformManager.Instance.DataSDK.RecordPlayerLogout();
								App.Restart(LoadingLogProxy.RestartReason.SwitchAccount);
							}
						}
					);                
                }
                    break;
                case "failed":
                {
                    App.TaskMgr.AddMainThreadTasks(
						() =>
						{
							// The confirm action is null, so the dialog only informs the player
							// and nothing retries.
							App.ShowConfirm(null, "切换账号失败");
						}
					);
                }
                    break;
                case "cancel":
                    break;
                default:
                    break;
            }
        }

		public void ExitGameResponse(string responseType, string message)
		{
			switch (responseType)
			{
				case "success":
				{
					App.TaskMgr.AddMainThreadTasks(
                        () =>
                        {
                            PlatformManager.Instance.DataSDK.RecordPlayerLogout();
                            // Records the logout first, so the data SDK sees the session end
                            // before Quit runs.
                            App.Quit(LoadingLogProxy.QuitReason.PlayerQuit);
                        }
                    );
				}
					break;
				case "failed":
				case "cancel":
					break;
			}
		}

        public void PurchaseResponse(string responseType, string message, string productId, string orderId, string amount, string payway, string paywayName)
        {
            // Unlike the other responses, the whole switch runs inside the main-thread task, so
            // both the success and the failure paths reach PaymentProxy on the main thread.
            App.TaskMgr.AddMainThreadTasks(
                () =>
                {
                    switch (responseType)
                    {
                        case "success":
                        {
                            App.ProxyMgr.PaymentProxy.PurchaseFinish(productId);
                        }
                            break;
                        case "failed":
                        // Failure and cancellation share one path, so the payment proxy cannot
                        // tell them apart. The message, orderId, amount and pay-way values are not
                        // used.
                        case "cancel":
                        {
                            App.ProxyMgr.PaymentProxy.PurchaseCancelOrFail(productId);
                        }
                            break;
                        default:
                            break;
                    }
                }
            );
        }

        // --------------------------  Android-Unity 参数 --------------------------

        private GALDEVIOAndroidPlatformSDK mPlatformSDK;
        private GALDEVIOAndroidUtils mUtils;
    }
}
